using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	/// <summary>
	/// The player's deck: leader, total power and four cards. Tapping an unused card while cards
	/// are being chosen picks it for the turn; a played card is greyed with a win or lose badge.
	/// </summary>
	public class BattlePlayerDeckController : MonoBehaviour
	{
		private const string POP_WIN = "object_battle_win_small";
		private const string POP_LOSE = "object_battle_lose_small";

		[SerializeField]
		private UITexture leaderTexture;

		[SerializeField]
		private List<UIButton> cardButtonList;

		[SerializeField]
		private List<UISprite> cardStatusWinLoseList;

		[SerializeField]
		private UILabel teamTotalStatusLabel;

		[SerializeField]
		private UILabel teamTotalStatusAddLabel;

		/// <summary>Set once a card is picked for the turn; the main controller clears it.</summary>
		public bool CardSelectExecuteFlag;

		private Dictionary<string, MissionBattleMemberData> memberDataList;

		private int totalPower;

		private readonly List<int> usedCardList = new List<int>();

		private int selectedCardNo;

		public void SetData(MissionBattleMainDto dto)
		{
			this.memberDataList = dto.own_member_data_list;
			this.totalPower = dto.deck_info.own_total_power;
			this.teamTotalStatusLabel.text = "[000000]" + this.totalPower;
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.leaderTexture, SrcServer.Player + dto.own_leader_data.icon_image_file_name);
			for (int i = 0; i < this.cardButtonList.Count && i < this.memberDataList.Count; i++)
			{
				var member = this.memberDataList[(i + 1).ToString()];
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, this.cardButtonList[i].GetComponent<UITexture>(), member.card_id, member.evolved);
				int cardNo = i;
				EventDelegate.Set(this.cardButtonList[i].onClick, () => this.OnClickDeckCard(cardNo));
			}
		}

		/// <summary>Counts the total up by the members' team skill boosts, over about a second.</summary>
		public IEnumerator DrawTeamSkillValueAnimation()
		{
			int teamSkillSum = 0;
			foreach (var member in this.memberDataList.Values)
			{
				teamSkillSum += member.passion_team_skill_boost + member.cool_team_skill_boost + member.pure_team_skill_boost;
			}
			if (teamSkillSum > 0)
			{
				this.teamTotalStatusAddLabel.text = "[777777](+" + teamSkillSum + ")";
				const int animeFrames = 50;
				for (int i = 0; i < animeFrames; i++)
				{
					this.teamTotalStatusLabel.text = "[d0001f]" + (this.totalPower + teamSkillSum * i / animeFrames);
					yield return new WaitForSeconds(0.02f);
				}
				this.teamTotalStatusLabel.text = "[d0001f]" + (this.totalPower + teamSkillSum);
			}
		}

		private void OnClickDeckCard(int cardNo)
		{
			var mainController = GetComponentInParent<BattlePhaseMainController>();
			if (this.CardSelectExecuteFlag || mainController.BattlePhase != BattlePhase.CARD_SELECT || this.usedCardList.Contains(cardNo))
			{
				return;
			}
			this.usedCardList.Add(cardNo);
			this.selectedCardNo = cardNo;
			mainController.SetSelectCardNo(cardNo);
			this.CardSelectExecuteFlag = true;
		}

		/// <summary>The last one left is picked for the player after a short pause.</summary>
		public IEnumerator AutoClickDeckCard(int cardNo)
		{
			yield return new WaitForSeconds(0.5f);
			this.OnClickDeckCard(cardNo);
		}

		public void EraseDeckCard(bool isPlayerWin)
		{
			var badge = this.cardStatusWinLoseList[this.selectedCardNo];
			badge.gameObject.SetActive(true);
			badge.spriteName = isPlayerWin ? POP_WIN : POP_LOSE;
			this.cardButtonList[this.selectedCardNo].isEnabled = false;
			this.cardButtonList[this.selectedCardNo].GetComponent<UITexture>().color = new Color(0.3f, 0.3f, 0.3f);
		}
	}
}
