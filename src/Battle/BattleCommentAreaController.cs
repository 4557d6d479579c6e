using System.Collections;
using System.Collections.Generic;
using MissionBattleEffect;
using UnityEngine;

namespace Battle
{
	/// <summary>
	/// The comment of the coming clash's judge, and the skip button, which ends the battle at once
	/// while the player is choosing a card.
	/// </summary>
	public class BattleCommentAreaController : MonoBehaviour
	{
		[SerializeField]
		private UILabel commentLabel;

		[SerializeField]
		private UIButton skipButton;

		private Dictionary<string, MissionBattleEffectJudgeData> judgeData;

		private int turn;

		public void SetData(MissionBattleMainDto dto)
		{
			this.judgeData = dto.judge_data;
			this.turn = 0;
			this.SetView();
			this.skipButton.gameObject.SetActive(false);
			EventDelegate.Set(this.skipButton.onClick, this.OnClickSkip);
		}

		/// <summary>Moves on to the next turn's comment.</summary>
		public void SetView()
		{
			this.turn++;
			MissionBattleEffectJudgeData judge;
			this.commentLabel.text = this.judgeData != null && this.judgeData.TryGetValue(this.turn.ToString(), out judge) ? judge.comment : string.Empty;
		}

		public IEnumerator SetViewSkipButton(bool flag, float delay)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}
			this.skipButton.gameObject.SetActive(flag);
		}

		private void OnClickSkip()
		{
			var mainController = GetComponentInParent<BattlePhaseMainController>();
			if (mainController.BattlePhase != BattlePhase.CARD_SELECT)
			{
				return;
			}
			this.skipButton.gameObject.SetActive(false);
			mainController.SkipButtonFlag = true;
			mainController.BattlePhase = BattlePhase.BATTLE_END;
		}
	}
}
