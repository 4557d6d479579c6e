using System.Collections.Generic;
using UnityEngine;

namespace MissionBattleEffect
{
	/// <summary>
	/// One side's values in a clash: passion, cool and pure, and the total they are added into as
	/// the clip runs. Skill boosts show on the values once their skill has played.
	/// </summary>
	public class MissionBattleCardParamView : MonoBehaviour
	{
		[SerializeField]
		private UILabel[] paramLabels;

		[SerializeField]
		private UILabel totalLabel;

		private MissionBattleEffectCardData cardData;

		private bool ownSkillShown;

		private bool enemySkillShown;

		private int total;

		public void Initialize(MissionBattleEffectCardData cardData)
		{
			this.cardData = cardData;
			this.ClearAnimation();
		}

		public void ClearAnimation()
		{
			this.ownSkillShown = false;
			this.enemySkillShown = false;
			this.total = 0;
			this.totalLabel.text = string.Empty;
			this.SetParamLabels();
		}

		/// <summary>This card's own skill adds to its values.</summary>
		public void AddOwnSkillParam()
		{
			this.ownSkillShown = true;
			this.SetParamLabels();
		}

		/// <summary>The opponent's skill acts on this card's values.</summary>
		public void AddEnemySkillParam()
		{
			this.enemySkillShown = true;
			this.SetParamLabels();
		}

		/// <summary>For a total summed before the opponent's skill played: adds what that skill did.</summary>
		public void AddEnemySkillToTotal()
		{
			for (int i = 0; i < 3; i++)
			{
				this.total += this.cardData.GetParam(i, true) - this.cardData.GetParam(i, false);
			}
			this.SetTotal();
		}

		public void AddCardParamToTotal(int paramIndex, bool withEnemySkill)
		{
			this.total += this.cardData.GetParam(paramIndex, withEnemySkill);
			this.SetTotal();
		}

		/// <summary>Leader clash: the score so far and the winner boost of each clash this side won.</summary>
		public void AddHelpCardToTotal(List<MissionBattleEffectCardData> helpCardList, int prevTotalScore)
		{
			this.total += prevTotalScore;
			if (helpCardList != null)
			{
				foreach (var helpCard in helpCardList)
				{
					this.total += helpCard.winner_boost;
				}
			}
			this.SetTotal();
		}

		private void SetParamLabels()
		{
			if (this.cardData == null)
			{
				return;
			}
			for (int i = 0; i < this.paramLabels.Length && i < 3; i++)
			{
				int value = this.cardData.GetParam(i, this.enemySkillShown);
				if (!this.ownSkillShown)
				{
					value -= this.cardData.GetOwnSkillBoost(i);
				}
				this.paramLabels[i].text = value.ToString();
			}
		}

		private void SetTotal()
		{
			this.totalLabel.text = this.total.ToString();
		}
	}
}
