using UnityEngine;

namespace Battle
{
	/// <summary>Steps of a mission battle, run by BattlePhaseMainController's Update.</summary>
	public enum BattlePhase
	{
		NONE,
		WAITING,
		BATTLE_START,
		TEAM_SKILL_WAIT,
		CARD_SELECT,
		ENEMY_CARD_SELECT,
		PLAY_MEMBER_BATTLE_WAIT,
		FIGHT_EFFECT,
		BATTLE_END,
		BATTLE_END_WAIT,
	}

	/// <summary>
	/// Root of the mission battle screen. It switches from the battle to its result.
	/// </summary>
	public class MissionBattleUnit : MonoBehaviour
	{
		private const string RESULT_WIN = "object_battle_win";
		private const string RESULT_LOSE = "object_battle_lose";

		[SerializeField]
		private BattlePhaseMainController mainController;

		[Header("Result")]
		[SerializeField]
		private GameObject resultContainer;

		[SerializeField]
		private UISprite resultSprite;

		[SerializeField]
		private UITexture ownLeaderTexture;

		[SerializeField]
		private UITexture enemyLeaderTexture;

		public void SetMainActive(bool flag)
		{
			this.mainController.gameObject.SetActive(flag);
		}

		/// <summary>Shows who won, with both leaders' pictures.</summary>
		public void GoToBattleResult(MissionBattleResultDto dto)
		{
			this.SetMainActive(false);
			this.resultContainer.SetActive(true);
			this.resultSprite.spriteName = dto.is_team_win ? RESULT_WIN : RESULT_LOSE;
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.ownLeaderTexture, SrcServer.Player + dto.own_leader_data.still_image_file_name);
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.enemyLeaderTexture, SrcServer.Battle + dto.enemy_leader_data.still_image_file_name);
		}
	}
}
