/*
 * Runs one mission battle as a per-frame phase machine. Initialize stores the battle data, builds
 * the enemy pick order and sets up the deck, VS and comment sub-controllers. It can play a
 * team-skill effect before card selection opens. Update then runs four member duels: the player
 * deck raises a selection flag, the enemy deck shows its set pick, and the duel is scored here and
 * passed to the play-effect controller, whose callbacks move the phase on. The fourth duel also
 * carries the leader battle; after it, or after a skip, the result request is sent and the battle
 * unit moves to the result screen. SelectCardNo, BattleTurn and the win lists are shared by
 * Update, SetSelectCardNo and those callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MissionBattleEffect;

namespace Battle
{
	public class BattlePhaseMainController : MonoBehaviour 
	{
		[SerializeField]
		private MissionBattleUnit battleUnit;
		[SerializeField]
		private BattlePlayerDeckController battlePlayerDeckController;
		[SerializeField]
		private BattleEnemyDeckController battleEnemyDeckController;
		[SerializeField]
		private BattleVSAreaController battleVSAreaController;
		[SerializeField]
		private BattleCommentAreaController battleCommentAreaController;

		[SerializeField]
		private UITexture BackgroundTexture;

		/// <summary>
		/// Created on the first enemy selection and reused by later duels; destroyed after the duel
		/// that includes the leader battle, and created again at BATTLE_END if a skip needs it.
		/// </summary>
		private MissionBattlePlayEffectController bossBattleEffectController;

		public MissionBattleMainDto MissionBattleMainData;
		/// <summary>
		/// One entry per finished duel, in play order; the leader judge adds the winner boosts it
		/// holds.
		/// </summary>
		public List<MissionBattleEffectMemberBattleData> effectMemberBattleDataList = new List<MissionBattleEffectMemberBattleData>();

		/// <summary>
		/// Enemy card number for each turn, indexed by BattleTurn, 1-based like the
		/// enemy_member_data_list keys.
		/// </summary>
		public List<int> EnemyChooseIndexList = new List<int>();
		/// <summary>
		/// Only its length and the -1 marks matter: slot i becomes -1 once the player uses card i
		/// (0-based), so after three duels the one slot left unmarked is the player's last card.
		/// </summary>
		private List<int> RemainCardList = new List<int>();

		/// <summary>
		/// One player win flag per duel, appended in order; the newest entry is passed to both
		/// decks when they erase the used cards.
		/// </summary>
		public List<bool> IsMemberWinList = new List<bool>();

		public BattlePhase BattlePhase;
		/// <summary>
		/// 0-based duel index: 0 to 2 are plain duels, 3 adds the leader battle, and reaching 4
		/// ends the battle.
		/// </summary>
		public int BattleTurn;
		/// <summary>
		/// 0-based player card number, -1 before any pick; add 1 to get the member data key.
		/// </summary>
		public int SelectCardNo;

		/// <summary>
		/// Set by the effect's skip callback so BATTLE_END plays the skipped-result animation
		/// before the result screen.
		/// </summary>
		public bool SkipButtonFlag;

		public IEnumerator Initialize(MissionBattleMainDto dto)
		{
			this.MissionBattleMainData = dto;

			this.BattlePhase = BattlePhase.WAITING;
			this.BattleTurn = 0;
			this.SkipButtonFlag = false;
			// Reset so that SetSelectCardNo records only the picks of this battle.
			SessionManager.MissionBattle.PlayerSelectCardList = new List<int> ();

			this.SelectCardNo = -1;

			//敵の選択カードと除外カードの設定
			for(int i = 1; i <= MissionBattleMainData.enemy_choose_index_list.Count; i++)
			{
				// The source is read with string keys "1" to Count, so the picks land in turn
				// order; a gap in those keys fails the lookup.
				EnemyChooseIndexList.Add(MissionBattleMainData.enemy_choose_index_list[i.ToString()]);
			}

			// Copy of the pick list so it has the same length; its values are only tested against
			// -1.
			RemainCardList = new List<int>(EnemyChooseIndexList);

			ImageLoader.Instance.LoadGeneralImage(BackgroundTexture, SrcServer.Battle + this.MissionBattleMainData.battle_info.battle_bg_image_file_name);

			//共通パーツの処理
			this.battlePlayerDeckController.SetData(MissionBattleMainData);
			this.battleEnemyDeckController.SetData(MissionBattleMainData);
			this.battleVSAreaController.SetData(MissionBattleMainData);
			this.battleVSAreaController.SetActiveSelectMemberLabel(false);
			this.battleCommentAreaController.SetData(MissionBattleMainData);

			effectMemberBattleDataList = new List<MissionBattleEffectMemberBattleData>();


			// チームスキルのエフェクト
			// チームスキル発動の演出を差し込む
			MissionBattleEffectDeckData teamSkillEffectData = CreateTeamSkillEffectData(MissionBattleMainData);

			if (teamSkillEffectData != null)
			{
				// During this delay Update moves WAITING through BATTLE_START to TEAM_SKILL_WAIT.
				// That phase idles until the animation callback below opens card selection.
				yield return new WaitForSeconds(0.8f);

				var teamSkillEffect = MissionBattleTeamSkillEffectController.Create();
				teamSkillEffect.PlayAnimation(teamSkillEffectData, () => {
					Destroy(teamSkillEffect.gameObject);
					this.BattlePhase = BattlePhase.CARD_SELECT;
					Debug.Log("battle phase = " + this.BattlePhase.ToString());

					StartCoroutine(battlePlayerDeckController.DrawTeamSkillValueAnimation());
					StartCoroutine(battleEnemyDeckController.DrawTeamSkillValueAnimation());

					if (SessionManager.Common.reg_step == UStatusRegStep.TUTORIAL_MISSION_BATTLE)
					{
						MissionBattleTutorialHelper.Create();
						MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle2Popup1);
					}
					this.battleVSAreaController.SetActiveSelectMemberLabel(true);
				});
			}
			else
			{
				// With no team skill there is no yield, so card selection opens at once.
				this.BattlePhase = BattlePhase.CARD_SELECT;

				if (SessionManager.Common.reg_step == UStatusRegStep.TUTORIAL_MISSION_BATTLE)
				{
					MissionBattleTutorialHelper.Create();
					MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle2Popup1);
				}
				this.battleVSAreaController.SetActiveSelectMemberLabel(true);
			}

			// In the tutorial the skip button stays hidden here; the turn-2 tutorial callback
			// shows it later.
			if (SessionManager.Common.reg_step != UStatusRegStep.TUTORIAL_MISSION_BATTLE)
			{
				StartCoroutine(this.battleCommentAreaController.SetViewSkipButton(true, 0f));
			}
		}


		/// <summary>
		/// Polled each frame; phases with no transition here idle until a coroutine or an effect
		/// callback writes BattlePhase.
		/// </summary>
		void Update()
		{
			switch(this.BattlePhase)
			{
			case BattlePhase.NONE:
				break;
			case BattlePhase.WAITING:
				// WAITING and BATTLE_START each last a single frame.
				this.BattlePhase = BattlePhase.BATTLE_START;
				Debug.Log("battle phase = " + this.BattlePhase.ToString());
				break;
			case BattlePhase.BATTLE_START:
				this.BattlePhase = BattlePhase.TEAM_SKILL_WAIT;

				Debug.Log("battle phase = " + this.BattlePhase.ToString());

				break;
			case BattlePhase.TEAM_SKILL_WAIT:
				break;
			case BattlePhase.CARD_SELECT:

				// SelectCardNo must already hold the chosen card when the player deck raises this
				// flag.
				if(battlePlayerDeckController.CardSelectExecuteFlag)
				{
					RemainCardList[SelectCardNo] = -1;
					// Shows the enemy card set for this turn; the enemy deck raises
					// CardSelectedFlag when it is done.
					battleEnemyDeckController.SetEnemyDeck(EnemyChooseIndexList[BattleTurn]);
					this.BattlePhase = BattlePhase.ENEMY_CARD_SELECT;
					Debug.Log("battle phase = " + this.BattlePhase.ToString());
				}
				break;
			case BattlePhase.ENEMY_CARD_SELECT:
				if(battleEnemyDeckController.CardSelectedFlag)
				{
					
					if (this.bossBattleEffectController == null)
					{
						this.bossBattleEffectController = MissionBattleEffect.MissionBattlePlayEffectController.Create();
					}

					// The skip button is hidden while a duel plays; FIGHT_EFFECT shows it again
					// outside the tutorial.
					StartCoroutine(this.battleCommentAreaController.SetViewSkipButton(false, 0f));

					MissionBattleEffectMemberBattleData playMemberBattleEffectArgument = new MissionBattleEffectMemberBattleData();


					// Member maps use 1-based string keys. Each side is built against the other's
					// 1-based number: for example, player card 0 against enemy pick 3 reads own
					// key "1" with opponent "3", and enemy key "3" with opponent "1".
					MissionBattleMemberData oriOwnMissionBattleCardData =  MissionBattleMainData.own_member_data_list[(SelectCardNo + 1).ToString()];
					MissionBattleEffectCardData ownMissionBattleCardData = CreateEffectMemberData(oriOwnMissionBattleCardData,
						BattleTurn, EnemyChooseIndexList[BattleTurn]);
					playMemberBattleEffectArgument.ownCardData = ownMissionBattleCardData;

					MissionBattleMemberData oriEnemyMissionBattleCardData = MissionBattleMainData.enemy_member_data_list[EnemyChooseIndexList[BattleTurn].ToString()];
					MissionBattleEffectCardData enemyMissionBattleCardData = CreateEffectMemberData(oriEnemyMissionBattleCardData,
						BattleTurn, SelectCardNo + 1);
					playMemberBattleEffectArgument.enemyCardData = enemyMissionBattleCardData;

					MissionBattleEffectJudgeData ownJudgeData = new MissionBattleEffectJudgeData();
					// Judge entries are keyed by turn + 1; the entry at key Count is used for the
					// leader battle.
					MissionBattleEffectJudgeData oriJudgeData = MissionBattleMainData.judge_data[(BattleTurn + 1).ToString()];
					ownJudgeData.attribute = oriJudgeData.attribute;
					ownJudgeData.comment = oriJudgeData.comment;
					ownJudgeData.judge_id = oriJudgeData.judge_id;
					playMemberBattleEffectArgument.judgeData = ownJudgeData;

					var playerParamTotal = ownMissionBattleCardData.paramTotal; 
					var enemyParamTotal = enemyMissionBattleCardData.paramTotal;

					// A tie goes to the player. battleResult 1 means a player win and 2 an enemy
					// win, and the leader judge reads the same codes.
					if (playerParamTotal >= enemyParamTotal)
					{
						playMemberBattleEffectArgument.battleResult = 1;
						this.IsMemberWinList.Add (true);
					} else 
					{
						playMemberBattleEffectArgument.battleResult = 2;
						this.IsMemberWinList.Add (false);
					}

					this.effectMemberBattleDataList.Add (playMemberBattleEffectArgument);

					MissionBattleEffectLeaderBattleData leaderBattleEffectData = null;
					// Only the fourth duel (BattleTurn 3) adds the leader battle to its effect.
					if (BattleTurn == 3)
					{
						leaderBattleEffectData = new MissionBattleEffectLeaderBattleData();
						leaderBattleEffectData.ownCardData = CreateEffectLeaderData(MissionBattleMainData.own_leader_data, true);
						leaderBattleEffectData.enemyCardData = CreateEffectLeaderData(MissionBattleMainData.enemy_leader_data, false);

						MissionBattleEffectJudgeData ownLeaderJudgeData = new MissionBattleEffectJudgeData();
						MissionBattleEffectJudgeData oriLeaderJudgeData = MissionBattleMainData.judge_data[MissionBattleMainData.judge_data.Count.ToString()];
						ownLeaderJudgeData.attribute = oriLeaderJudgeData.attribute;
						ownLeaderJudgeData.comment = oriLeaderJudgeData.comment;
						ownLeaderJudgeData.judge_id = oriLeaderJudgeData.judge_id;
						leaderBattleEffectData.judgeData = ownLeaderJudgeData;

						// The player side also gets the running battle score, and each side adds
						// the winner_boost of the duels it won. Example: own leader 500, score 100
						// and won-duel boosts 30 + 20 give 650; enemy leader 600 plus a boost of
						// 40 gives 640, so the player wins.
						var judgeTotal1 = leaderBattleEffectData.ownCardData.paramTotal + MissionBattleMainData.battle_total_score;
						var judgeTotal2 = leaderBattleEffectData.enemyCardData.paramTotal;

						foreach (var memberBattleResultData in this.effectMemberBattleDataList)
						{
							if (memberBattleResultData.battleResult == 1)
							{
								judgeTotal1 += memberBattleResultData.ownCardData.winner_boost;
							} else if (memberBattleResultData.battleResult == 2)
							{
								judgeTotal2 += memberBattleResultData.enemyCardData.winner_boost;
							}
						}
						if (judgeTotal1 >= judgeTotal2)
						{
							leaderBattleEffectData.battleResult = 1;
						}
						else
						{
							leaderBattleEffectData.battleResult = 2;
						}
						// 途中経過スコア、今何点
						leaderBattleEffectData.prevTotalScore = MissionBattleMainData.battle_total_score;
					}

					// The tutorial popups are handed to the effect controller, which runs them
					// during the animation.
					if (SessionManager.Common.reg_step == UStatusRegStep.TUTORIAL_MISSION_BATTLE)
					{
						this.bossBattleEffectController.InitTutorialProcess(
							() => {
								MissionBattleTutorialHelper.Create();
								MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle2Popup2, this.bossBattleEffectController);
							},
							() => {
								MissionBattleTutorialHelper.Create();
								MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle4Popup1, this.bossBattleEffectController);
							},
							() => {
								MissionBattleTutorialHelper.Create();
								MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle4Popup2, this.bossBattleEffectController);
							}
						);
					}

					this.bossBattleEffectController.gameObject.SetActive(true);
					// Callbacks in order: the duel result is shown (go to FIGHT_EFFECT), the
					// animation closes, and skip (end at once). The last argument tells the effect
					// whether it runs in tutorial mode.
					this.bossBattleEffectController.PlayBattleAnimation(
						playMemberBattleEffectArgument,
						leaderBattleEffectData,
						() => {
							Debug.Log("PlayMemberBattleAnimationコールバック");
							this.BattlePhase = BattlePhase.FIGHT_EFFECT;
							Debug.Log("battle phase = " + this.BattlePhase.ToString());
						},
						() => {

							this.bossBattleEffectController.gameObject.SetActive(false);

							// A non-null leader data means this was the final duel, so the
							// controller is destroyed instead of kept for the next one.
							if (leaderBattleEffectData != null)
							{
								Destroy(this.bossBattleEffectController.gameObject);
								this.bossBattleEffectController = null;
							}

							Debug.Log("Turn = " + BattleTurn);
							if (SessionManager.Common.reg_step == UStatusRegStep.TUTORIAL_MISSION_BATTLE)
							{
								MissionBattleTutorialHelper.Create();
								// BattleTurn is read when the close callback fires, so the popup
								// shown depends on how far Update has moved it by then.
								if (BattleTurn == 1)
								{
									MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle3Popup1);
								}
								else if (BattleTurn == 2)
								{
									MissionBattleTutorialHelper.SetTutorialNumber(MissionBattleTutorialHelper.TutorialMissionBattle.Battle3Popup2);

									if (SessionManager.Common.reg_step == UStatusRegStep.TUTORIAL_MISSION_BATTLE)
									{
										StartCoroutine(this.battleCommentAreaController.SetViewSkipButton(true, 0f));
									}
								}
							}

						},
						() => {
							// Skip jumps straight to the result request, and the flag makes that
							// request play the skipped-result animation.
							this.SkipButtonFlag = true;
							this.BattlePhase = BattlePhase.BATTLE_END;
						},
						SessionManager.Common.reg_step == UStatusRegStep.TUTORIAL_MISSION_BATTLE
						);
					// Set right after the animation starts; the phase idles until one of the
					// callbacks above replaces it.
					this.BattlePhase = BattlePhase.PLAY_MEMBER_BATTLE_WAIT;
					Debug.Log("battle phase = " + this.BattlePhase.ToString());
				}
				break;
			case BattlePhase.PLAY_MEMBER_BATTLE_WAIT:
				break;
			case BattlePhase.FIGHT_EFFECT:
				if (SessionManager.Common.reg_step != UStatusRegStep.TUTORIAL_MISSION_BATTLE)
				{
					// The skip button comes back after a 1.5-second delay, when not in the
					// tutorial.
					StartCoroutine(this.battleCommentAreaController.SetViewSkipButton(true, 1.5f));
				}

				// One duel has finished; the new value picks the next step below.
				BattleTurn++;
				if(BattleTurn == 1 || BattleTurn == 2)
				{
					this.BattlePhase = BattlePhase.CARD_SELECT;

					this.battlePlayerDeckController.CardSelectExecuteFlag = false;
					// Both decks erase the used cards using the latest duel result.
					this.battlePlayerDeckController.EraseDeckCard(this.IsMemberWinList[this.IsMemberWinList.Count - 1]);
					this.battleEnemyDeckController.CardSelectedFlag = false;
					this.battleEnemyDeckController.EraseDeckCard(this.IsMemberWinList[this.IsMemberWinList.Count - 1]);
					this.battleCommentAreaController.SetView();
					this.battleVSAreaController.SetActiveSelectMemberLabel(true);
				}
				else if(BattleTurn == 3)
				{
					this.BattlePhase = BattlePhase.CARD_SELECT;

					// Finds the one unused card. Example: with picks 2, 0 and 3, the list reads
					// -1, x, -1, -1, so SelectCardNo becomes 1.
					for(int index = 0; index < RemainCardList.Count; index++)
					{
						if(RemainCardList[index] != -1)
						{
							SelectCardNo = index;
							Debug.Log("余ったカード番号 selectCardNo = " + SelectCardNo );	
							break;
						}
					}

					this.battleVSAreaController.SetActiveSelectMemberLabel(false);
					this.battlePlayerDeckController.CardSelectExecuteFlag = false;
					this.battlePlayerDeckController.EraseDeckCard(this.IsMemberWinList[this.IsMemberWinList.Count - 1]);
					this.battleEnemyDeckController.CardSelectedFlag = false;
					this.battleEnemyDeckController.EraseDeckCard(this.IsMemberWinList[this.IsMemberWinList.Count - 1]);
					this.battleCommentAreaController.SetView();
					// The last card is clicked automatically, so the player makes no choice on the
					// final turn; the select label was hidden above for that reason.
					StartCoroutine(this.battlePlayerDeckController.AutoClickDeckCard(SelectCardNo));
				}
				else
				{
					// BattleTurn 4: all four duels have been played.
					this.BattlePhase = BattlePhase.BATTLE_END;	
				}

				Debug.Log("battle phase = " + this.BattlePhase.ToString());
				break;
			case BattlePhase.BATTLE_END:
				// The result request runs at most once because the phase moves to BATTLE_END_WAIT
				// straight after Execute. The callback turns the reply into effect data, adding
				// the player or battle image server prefix to each leader image.
				new MissionBattleResultDao(dto => {
					var battleResultData = new MissionBattleEffectResultData();
					battleResultData.is_team_win = dto.is_team_win;
					battleResultData.own_leader_data = new MissionBattleEffectResultCardData();
					battleResultData.own_leader_data.still_image_file_name = SrcServer.Player + dto.own_leader_data.still_image_file_name;
					battleResultData.enemy_leader_data = new MissionBattleEffectResultCardData();
					battleResultData.enemy_leader_data.still_image_file_name = SrcServer.Battle + dto.enemy_leader_data.still_image_file_name;

					battleResultData.own_member_list = new List<MissionBattleEffectResultCardData>();
					foreach (var cardData in dto.own_member_list)
					{
						var memberData = new MissionBattleEffectResultCardData();
						memberData.card_id = cardData.card_id;
						memberData.evolved = cardData.evolved;
						// Only the player's members carry a win flag; enemy entries copy just the
						// card id and evolved state.
						memberData.is_win = cardData.is_win;
						battleResultData.own_member_list.Add(memberData);
					}

					battleResultData.enemy_member_list = new List<MissionBattleEffectResultCardData>();
					foreach (var cardData in dto.enemy_member_list)
					{
						var memberData = new MissionBattleEffectResultCardData();
						memberData.card_id = cardData.card_id;
						memberData.evolved = cardData.evolved;
						battleResultData.enemy_member_list.Add(memberData);
					}

					// After a skip, the summary animation plays over a hidden main view before the
					// result screen; otherwise the result screen opens directly.
					if (this.SkipButtonFlag)
					{
						if (this.bossBattleEffectController == null)
						{
							this.bossBattleEffectController = MissionBattlePlayEffectController.Create();
						}

						this.bossBattleEffectController.gameObject.SetActive(true);
						this.battleUnit.SetMainActive(false);
						this.bossBattleEffectController.PlaySkippedResultAnimation(
							battleResultData,
							null,
							() =>
						{
							this.battleUnit.GoToBattleResult(dto);
						});
					}
					else
					{
						this.battleUnit.GoToBattleResult(dto);
					}
				}, null).Execute();
				// Without this step Update would send a new result request every frame.
				this.BattlePhase = BattlePhase.BATTLE_END_WAIT;

				Debug.Log("battle phase = " + this.BattlePhase.ToString());
				break;
			case BattlePhase.BATTLE_END_WAIT:
				break;
			}
		}

		/// <summary>
		/// Sets a given phase after a delay, when run as a coroutine.
		/// </summary>
		public IEnumerator Wait(float wait, BattlePhase phase)
		{
			yield return new WaitForSeconds(wait);

			this.BattlePhase = phase;
			Debug.Log("battle phase = " + this.BattlePhase.ToString());
		}


		/// <summary>
		/// Keeps the 0-based number for Update and records the 1-based number in the session list,
		/// one entry per pick.
		/// </summary>
		public void SetSelectCardNo(int cardNo)
		{
			this.SelectCardNo = cardNo;
			SessionManager.MissionBattle.PlayerSelectCardList.Add (cardNo + 1);
		}


		/// <summary>
		/// チームスキルのエフェクト
		/// </summary>
		/// <returns>The team skill effect data.</returns>
		/// <param name="battleDao">Battle dao.</param>
		MissionBattleEffectDeckData CreateTeamSkillEffectData(MissionBattleMainDto battleDao)
		{
			// A null result makes Initialize skip the team-skill effect and open card selection at
			// once.
			if (battleDao == null)
			{
				return null;
			}
			if (battleDao.team_skill_data == null || battleDao.team_skill_data.Count == 0)
			{
				return null;
			}
			var d = new MissionBattleEffectDeckData();

			// チームスキル情報
			d.skill_list = new List<MissionBattleEffectTeamSkillData>();
			// Skill entries are copied field by field in their original order; the effect lists
			// are passed on as they are.
			for (int i = 0; i < battleDao.team_skill_data.Count; i++)
			{
				var td = new MissionBattleEffectTeamSkillData();
				var tds = battleDao.team_skill_data[i];
				td.team_skill_name = tds.team_skill_name;
				td.about_team_skill = tds.about_team_skill;
				td.is_own_invoke = tds.is_own_invoke;
				td.own_effect_list = tds.own_effect_list;
				td.enemy_effect_list = tds.enemy_effect_list;
				d.skill_list.Add(td);
			}

			// 自分の情報
			d.own_deck = new List<MissionBattleEffectTeamSkillCardData>();
			if (battleDao.own_member_data_list != null)
			{
				// Member maps are read by keys "1" to Count, so the deck order follows card
				// numbers; a gap in those keys fails the lookup.
				for (int i = 0; i < battleDao.own_member_data_list.Count; i++)
				{
					var cd = new MissionBattleEffectTeamSkillCardData();
					var mmbd = battleDao.own_member_data_list[(i + 1).ToString()];
					cd.card_id = mmbd.card_id;
					cd.evolved = mmbd.evolved;
					d.own_deck.Add(cd);
				}
			}

			// 敵の情報
			d.enemy_deck = new List<MissionBattleEffectTeamSkillCardData>();
			if (battleDao.enemy_member_data_list != null)
			{
				for (int i = 0; i < battleDao.enemy_member_data_list.Count; i++)
				{
					var cd = new MissionBattleEffectTeamSkillCardData();
					var mmbd = battleDao.enemy_member_data_list[(i + 1).ToString()];
					cd.card_id = mmbd.card_id;
					cd.evolved = mmbd.evolved;
					d.enemy_deck.Add(cd);
				}
			}
			return d;
		}

		/// <summary>
		/// 対戦メンバーエフェクトの情報生成
		/// </summary>
		/// <returns>The effect member data.</returns>
		/// <param name="original">Original.</param>
		/// <param name="battleTurn">Battle turn.</param>
		/// <param name="opponentIndex">Opponent index.</param>
		private MissionBattleEffectCardData CreateEffectMemberData(MissionBattleMemberData original, int battleTurn, int opponentIndex)
		{
			var result = new MissionBattleEffectCardData();

			result.card_id = original.card_id;
			result.evolved = original.evolved;
			result.card_name = original.card_name;

			result.passion = original.passion;
			result.cool = original.cool;
			result.pure = original.pure;

			result.passion_team_skill_boost = original.passion_team_skill_boost;
			result.cool_team_skill_boost = original.cool_team_skill_boost;
			result.pure_team_skill_boost = original.pure_team_skill_boost;

			// Boost tables are read first by turn (battleTurn + 1), then by the opponent's 1-based
			// card number. For example, turn 0 against card 3 reads ["1"]["3"].
			result.passion_attribute_boost = original.passion_attribute_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.cool_attribute_boost = original.cool_attribute_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.pure_attribute_boost = original.pure_attribute_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];

			result.passion_own_skill_boost = original.passion_own_card_skill_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.cool_own_skill_boost = original.cool_own_card_skill_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.pure_own_skill_boost = original.pure_own_card_skill_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.passion_enemy_skill_boost = original.passion_enemy_card_skill_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.cool_enemy_skill_boost = original.cool_enemy_card_skill_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];
			result.pure_enemy_skill_boost = original.pure_enemy_card_skill_boost_list[(battleTurn + 1).ToString()][opponentIndex.ToString()];

			// The leader judge adds this boost for the side that won this duel.
			result.winner_boost = original.winner_boost[(battleTurn + 1).ToString()][opponentIndex.ToString()];

			result.skill_name = original.card_skill_name;
			result.about_skill = original.about_card_skill;
			result.execute_skill = original.execute_card_skill;

			return result;
		}

		/// <summary>
		/// Leaders have single boost values instead of per-turn tables, and no skill or winner
		/// boost. The image path gets the player server prefix for the player's leader and the
		/// battle server prefix for the enemy's.
		/// </summary>
		public MissionBattleEffectCardData CreateEffectLeaderData(MissionBattleLeaderData original, bool isPlayerData)
		{
			var result = new MissionBattleEffectCardData();

			result.card_name = original.card_name;
			if (isPlayerData)
			{
				result.still_image_file_name = SrcServer.Player + original.still_image_file_name;
			}
			else
			{
				result.still_image_file_name = SrcServer.Battle + original.still_image_file_name;
			}

			result.passion = original.passion;
			result.cool = original.cool;
			result.pure = original.pure;

			result.passion_team_skill_boost = original.passion_team_skill_boost;
			result.cool_team_skill_boost = original.cool_team_skill_boost;
			result.pure_team_skill_boost = original.pure_team_skill_boost;

			result.passion_attribute_boost = original.passion_attribute_boost;
			result.cool_attribute_boost = original.cool_attribute_boost;
			result.pure_attribute_boost = original.pure_attribute_boost;

			return result;
		}
	}
}
