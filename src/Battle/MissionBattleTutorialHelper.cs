/*
 * Opens the mission battle tutorial's OK popups, one text for each step. Create caches the
 * ExternalTextController that GetMessage needs, so it must run first. SetTutorialNumber resolves
 * the step's text and opens the popup, and on OK it resumes the given effect controller's
 * animation.
 */
using LANNEZO.Core;
using MissionBattleEffect;

namespace Battle
{
	/// <summary>
	/// The mission battle tutorial's popups. A step shown during a clash pauses it; its OK goes on
	/// with the clash.
	/// </summary>
	public static class MissionBattleTutorialHelper
	{
		public enum TutorialMissionBattle
		{
			Battle2Popup1,
			Battle2Popup2,
			Battle3Popup1,
			Battle3Popup2,
			Battle4Popup1,
			Battle4Popup2,
		}

		/// <summary>
		/// Null until Create runs; GetMessage reads it without a check.
		/// </summary>
		private static ExternalTextController Texts;

		public static void Create()
		{
			Texts = SingletonBehaviour<ExternalTextController>.Instance;
		}

		public static void SetTutorialNumber(TutorialMissionBattle tutorialNumber)
		{
			// No effect controller is passed, so OK only closes the popup.
			SetTutorialNumber(tutorialNumber, null);
		}

		public static void SetTutorialNumber(TutorialMissionBattle tutorialNumber, MissionBattlePlayEffectController effectController)
		{
			TutorialPopupBuildHelper.CreateTutorialOKPopup(null, 0, new VFMessage(GetMessage(tutorialNumber)), 20, () =>
			{
				if (effectController != null)
				{
					effectController.ResumeAnimation();
				}
			}, 0, null);
		}

		private static string GetMessage(TutorialMissionBattle tutorialNumber)
		{
			switch (tutorialNumber)
			{
				case TutorialMissionBattle.Battle2Popup1: return Texts.GetText("mission_battle_tutorial_select_card");
				case TutorialMissionBattle.Battle2Popup2: return Texts.GetText("mission_battle_tutorial_skill");
				case TutorialMissionBattle.Battle3Popup1: return Texts.GetText("mission_battle_tutorial_win_boost");
				case TutorialMissionBattle.Battle3Popup2: return Texts.GetText("mission_battle_tutorial_skip");
				case TutorialMissionBattle.Battle4Popup1: return Texts.GetText("mission_battle_tutorial_leader");
				// Battle4Popup2 and any value outside the enum get this text.
				default: return Texts.GetText("mission_battle_tutorial_help_member");
			}
		}
	}
}
