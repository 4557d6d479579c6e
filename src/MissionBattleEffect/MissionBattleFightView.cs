/*
 * Plays a timed face-off between the player's card and an opposing card. Callers run
 * InitMemberBattle or InitLeaderBattle, optionally InitTutorialProcess, and then PlayAnimation.
 * Each clip's completion hook picks the next clip: appear, own skill, own params, optional help
 * list, swap, enemy skill, enemy params, optional enemy help list, finish, and then
 * completeCallback. Tutorial runs can pause this chain at three points, recorded in
 * tutorialPhaseNum and tutorialPauseFlag. ResumeAnimation is the one way out of a pause, and how
 * it resumes depends on the phase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MissionBattleEffect
{
	//=========================================
	//・自分カードとNPCカードの対決表示
	//==========================================
	public class MissionBattleFightView : MonoBehaviour
	{
		// アニメーションクリップのindex
		private enum AnimationIndex
		{
			/// <summary>
			/// The values index into the clip names in the order the Animation component enumerates
			/// its states, so RESET (10) needs at least eleven states in that order.
			/// </summary>
			APPEAR = 0,
			OWN_SKILL = 1,
			OWN_PARAM = 2,
			OWN_ADD_HELP = 3,
			SWAP_POSITION = 4,
			ENEMY_SKILL = 5,
			ENEMY_PARAM = 6,
			ENEMY_ADD_HELP = 7,
			FINISH_MEMBER = 8,
			FINISH_LEADER = 9,
			RESET = 10,
		}

		//========================================
		//サムネ画像
		[SerializeField]
		private UITexture ownCharaImage;

		[SerializeField]
		private UITexture enemyCharaImage;
		//========================================
		//パラメータエリア
		[SerializeField]
		private MissionBattleCardParamView ownParamView;

		[SerializeField]
		private MissionBattleCardParamView enemyParamView;
		//========================================
		//スキルカットイン
		[SerializeField]
		private MissionBattleSkillCutinView ownSkillCutinView;

		[SerializeField]
		private MissionBattleSkillCutinView enemySkillCutinView;
		//========================================
		//ヘルプメンバー一覧
		[SerializeField]
		private MissionBattleHelpMemberListView helpMemberListView;
		//========================================
		//属性ジャッジ
		[SerializeField]
		private MissionBattleJudgeInfoView judgeInfoView;
		//========================================
		//合計スコア
		[SerializeField]
		private UILabel ownTotalLabel;

		[SerializeField]
		private UILabel enemyTotalLabel;
		//========================================
		//アニメーション
		[SerializeField]
		private Animation thisAnimation;
		/// <summary>
		/// Built on first use from the Animation's states and reused after that.
		/// </summary>
		private List<string> animationNameList;
		//==========================================
		//カラーチェンジフラグ
		private bool changingColorFlag;

		private MissionBattleEffectCardData ownCardData;

		private MissionBattleEffectCardData enemyCardData;

		private MissionBattleEffectJudgeData judgeData;

		/// <summary>
		/// Score carried in from earlier member battles. In a leader battle, a value above zero
		/// adds a total row to the help list.
		/// </summary>
		private int prevMyTotalScore;

		private Texture2D ownCharaTex;

		private Texture2D enemyCharaTex;

		/// <summary>
		/// Own cards from member battles whose result was 1. Filled only by InitLeaderBattle.
		/// </summary>
		private List<MissionBattleEffectCardData> ownWinnerCardList;

		private List<MissionBattleEffectCardData> enemyWinnerCardList;

		/// <summary>
		/// Chooses the help-list steps and FINISH_LEADER instead of FINISH_MEMBER, and gates
		/// tutorial phase 2.
		/// </summary>
		private bool isLeaderBattle;
		//==========================================
		//チュートリアル用変数
		private bool tutorialFlag;

		//戦闘回数
		private int battleCount;

		/// <summary>
		/// Called once, after the finish clip's completion hook.
		/// </summary>
		private Action completeCallback;

		private Action battleEffectTutorial1Callback;

		private Action battleEffectTutorial2Callback;

		private Action battleEffectTutorial3Callback;

		//チュートリアルのフェイズ数
		//フェイズ数がゼロの場合は未発生
		private int tutorialPhaseNum;

		/// <summary>
		/// True from the moment a tutorial phase pauses until ResumeAnimation runs, so repeated or
		/// early resume calls do nothing.
		/// </summary>
		private bool tutorialPauseFlag;

		/// <summary>
		/// Phase 1 froze the clips by setting speed to zero, so resuming restores speed 1. Phase 2
		/// stopped before the next clip was chosen, so resuming picks it now. Phase 3 is waiting
		/// inside the help list, so resuming releases that list's wait.
		/// </summary>
		public void ResumeAnimation()
		{
			if (!this.tutorialPauseFlag)
			{
				return;
			}
			this.tutorialPauseFlag = false;
			if (this.tutorialPhaseNum == 1)
			{
				// Covers every state, matching how OnCheckOwnSkillTutorial set every state's speed
				// to zero.
				foreach (AnimationState animationState in this.thisAnimation)
				{
					animationState.speed = 1f;
				}
			}
			else if (this.tutorialPhaseNum == 2)
			{
				this.ProcCompleteAppearAnimation();
			}
			else if (this.tutorialPhaseNum == 3)
			{
				this.helpMemberListView.ResumeAnimation();
			}
		}

		/// <summary>
		/// Returns the stage to the RESET pose and clears both parameter panels' own animations.
		/// </summary>
		public void ClearAnimation()
		{
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.RESET);
			this.ownParamView.ClearAnimation();
			this.enemyParamView.ClearAnimation();
		}

		/// <summary>
		/// Maps the enum to a state by position. For example, OWN_PARAM (2) selects the third
		/// enumerated state and plays its clip.
		/// </summary>
		private void PlayAnimationByIndex(MissionBattleFightView.AnimationIndex index)
		{
			if (this.animationNameList == null || this.animationNameList.Count == 0)
			{
				this.animationNameList = new List<string>();
				foreach (object obj in this.thisAnimation)
				{
					AnimationState animationState = (AnimationState)obj;
					this.animationNameList.Add(animationState.name);
				}
			}
			string text = this.animationNameList[(int)index];
			// Rewinds so a clip that was played before starts again from its first frame.
			this.thisAnimation.Rewind();
			this.thisAnimation.Play(this.thisAnimation[text].clip.name);
		}

		private void ResetParamView()
		{
			this.ownParamView.ClearAnimation();
			this.enemyParamView.ClearAnimation();
		}

		/// <summary>
		/// Reached when the appear clip ends; nothing in this class calls it directly. In a
		/// tutorial leader battle it pauses as phase 2 and hands control to the tutorial callback.
		/// If no callback is set, it resumes at once, which goes on through
		/// ProcCompleteAppearAnimation.
		/// </summary>
		private void OnCompleteAppearAnimation()
		{
			if (this.tutorialFlag && this.isLeaderBattle)
			{
				this.tutorialPhaseNum = 2;
				this.tutorialPauseFlag = true;
				if (this.battleEffectTutorial2Callback != null)
				{
					this.battleEffectTutorial2Callback();
					return;
				}
				this.ResumeAnimation();
				return;
			}
			else
			{
				this.ProcCompleteAppearAnimation();
			}
		}

		/// <summary>
		/// Shows the skill cut-in only when the own card's skill fires, then moves straight to the
		/// parameters either way.
		/// </summary>
		private void ProcCompleteAppearAnimation()
		{
			if (this.ownCardData.execute_skill)
			{
				this.ownSkillCutinView.SetData(this.ownCharaTex, this.ownCardData);
				this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.OWN_SKILL);
			}
			else
			{
				this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.OWN_PARAM);
			}
		}

		/// <summary>
		/// Pauses only in a tutorial when battleCount is 1. battleCount is set only by
		/// InitMemberBattle. The freeze is done through speed rather than stopping, so resuming
		/// carries on from the same frame.
		/// </summary>
		private void OnCheckOwnSkillTutorial()
		{
			if (this.tutorialFlag && this.battleCount == 1)
			{
				this.tutorialPhaseNum = 1;
				this.tutorialPauseFlag = true;
				foreach (object obj in this.thisAnimation)
				{
					((AnimationState)obj).speed = 0f;
				}
				if (this.battleEffectTutorial1Callback != null)
				{
					this.battleEffectTutorial1Callback();
					return;
				}
				this.ResumeAnimation();
			}
		}

		private void OnCompleteOwnSkillAnimation()
		{
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.OWN_PARAM);
		}

		/// <summary>
		/// Opens the help list only in a leader battle that has a carried score or at least one own
		/// winner card. Otherwise it goes straight to the swap. In a tutorial, phase 3 is marked at
		/// once, but the list pauses later, after its items have appeared, through onEventCallback.
		/// </summary>
		private void OnCompleteOwnParamAnimation()
		{
			if (this.isLeaderBattle && (this.prevMyTotalScore > 0 || (this.ownWinnerCardList != null && this.ownWinnerCardList.Count > 0)))
			{
				bool flag = false;
				Action onEventCallback = null;
				if (this.tutorialFlag)
				{
					this.tutorialPhaseNum = 3;
					this.tutorialPauseFlag = true;
					flag = true;
					// When no tutorial callback is set, this resumes right away. ResumeAnimation
					// then clears the list's pause before the list waits on it.
					onEventCallback = delegate()
					{
						if (this.battleEffectTutorial3Callback != null)
						{
							this.battleEffectTutorial3Callback();
							return;
						}
						this.ResumeAnimation();
					};
				}
				// After the list has disappeared, the own winner cards and the carried score are
				// added to the own total, and the add-help clip plays.
				this.helpMemberListView.PlayAnimation(this.ownWinnerCardList, this.prevMyTotalScore, flag, onEventCallback, delegate()
				{
					this.ownParamView.AddHelpCardToTotal(this.ownWinnerCardList, this.prevMyTotalScore);
					this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.OWN_ADD_HELP);
				});
				return;
			}
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.SWAP_POSITION);
		}

		private void OnCompleteOwnAddHelpAnimation()
		{
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.SWAP_POSITION);
		}

		/// <summary>
		/// Mirrors ProcCompleteAppearAnimation for the enemy side.
		/// </summary>
		private void OnCompleteSwapPositionAnimation()
		{
			if (this.enemyCardData.execute_skill)
			{
				this.enemySkillCutinView.SetData(this.enemyCharaTex, this.enemyCardData);
				this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.ENEMY_SKILL);
				return;
			}
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.ENEMY_PARAM);
		}

		private void OnCompleteEnemySkillAnimation()
		{
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.ENEMY_PARAM);
		}

		/// <summary>
		/// The enemy help list never shows a total row, because it is passed 0. Leader battles end
		/// on FINISH_LEADER whether or not a help list ran, and member battles end on
		/// FINISH_MEMBER.
		/// </summary>
		private void OnCompleteEnemyParamAnimation()
		{
			if (this.isLeaderBattle && this.enemyWinnerCardList != null && this.enemyWinnerCardList.Count > 0)
			{
				this.helpMemberListView.PlayAnimation(this.enemyWinnerCardList, 0, false, null, delegate()
				{
					this.enemyParamView.AddHelpCardToTotal(this.enemyWinnerCardList, 0);
					this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.ENEMY_ADD_HELP);
				});
				return;
			}
			if (this.isLeaderBattle)
			{
				this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.FINISH_LEADER);
				return;
			}
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.FINISH_MEMBER);
		}

		private void OnCompleteEnemyAddHelpAnimation()
		{
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.FINISH_LEADER);
		}

		/// <summary>
		/// A null callback means the sequence simply ends with no notice.
		/// </summary>
		private void OnCompleteFinishAnimation()
		{
			if (this.completeCallback != null)
			{
				this.completeCallback();
			}
		}

		/// <summary>
		/// Update refreshes the widgets every frame while this flag is set.
		/// </summary>
		private void StartChangingColor()
		{
			this.changingColorFlag = true;
		}

		private void EndChangingColor()
		{
			this.changingColorFlag = false;
		}

		/// <summary>
		/// Depth 12 draws above 11, so this brings the own image to the front. SetEnemyCharaFront
		/// swaps the two values.
		/// </summary>
		private void SetOwnCharaFront()
		{
			this.ownCharaImage.depth = 12;
			this.enemyCharaImage.depth = 11;
		}

		private void SetEnemyCharaFront()
		{
			this.ownCharaImage.depth = 11;
			this.enemyCharaImage.depth = 12;
		}

		private void AddOwnSkillParam()
		{
			this.ownParamView.AddOwnSkillParam();
			this.enemyParamView.AddEnemySkillParam();
			this.PlaySE_SkillParam();
		}

		/// <summary>
		/// Unlike AddOwnSkillParam, this also adds the enemy skill to the own total.
		/// </summary>
		private void AddEnemySkillParam()
		{
			this.ownParamView.AddEnemySkillParam();
			this.enemyParamView.AddOwnSkillParam();
			this.ownParamView.AddEnemySkillToTotal();
			this.PlaySE_SkillParam();
		}

		/// <summary>
		/// The second argument is false for the own side and true for the enemy side.
		/// </summary>
		private void AddOwnParamToTotal(int paramIndex)
		{
			this.ownParamView.AddCardParamToTotal(paramIndex, false);
			this.PlaySE_AddToTotal();
		}

		private void AddEnemyParamToTotal(int paramIndex)
		{
			this.enemyParamView.AddCardParamToTotal(paramIndex, true);
			this.PlaySE_AddToTotal();
		}

		private void PlaySE_Skill()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_04);
		}

		private void PlaySE_Skill_End()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_NEWCARD_03);
		}

		private void PlaySE_SkillParam()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_03);
		}

		private void PlaySE_AppearChara()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_02);
		}

		private void PlaySE_AddToTotal()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_03);
		}

		private void PlaySE_SwapChara()
		{
		}

		private void PlaySE_BeforeResult()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_05);
		}

		private void PlaySE_AddToTotal_Leader()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_03);
		}

		/// <summary>
		/// Leader-only state such as winner lists and prevMyTotalScore is left untouched here. The
		/// judge panel is hidden.
		/// </summary>
		public void InitMemberBattle(Texture2D ownCharaTex, Texture2D enemyCharaTex, MissionBattleEffectMemberBattleData memberBattleData, bool tutorialFlag, int battleCount)
		{
			this.tutorialFlag = tutorialFlag;
			this.isLeaderBattle = false;
			this.battleCount = battleCount;
			this.InitCommon(memberBattleData.ownCardData, memberBattleData.enemyCardData, memberBattleData.judgeData, ownCharaTex, enemyCharaTex);
			this.judgeInfoView.gameObject.SetActive(false);
		}

		/// <summary>
		/// Unlike InitMemberBattle, this does not set battleCount.
		/// </summary>
		public void InitLeaderBattle(Texture2D ownCharaTex, Texture2D enemyCharaTex, MissionBattleEffectData battleData, bool tutorialFlag)
		{
			this.tutorialFlag = tutorialFlag;
			this.isLeaderBattle = true;
			MissionBattleEffectLeaderBattleData leaderBattleData = battleData.leaderBattleData;
			this.InitCommon(leaderBattleData.ownCardData, leaderBattleData.enemyCardData, leaderBattleData.judgeData, ownCharaTex, enemyCharaTex);
			this.prevMyTotalScore = leaderBattleData.prevTotalScore;
			this.judgeInfoView.gameObject.SetActive(true);
			this.judgeInfoView.SetData(leaderBattleData.judgeData);
			this.ownWinnerCardList = new List<MissionBattleEffectCardData>();
			this.enemyWinnerCardList = new List<MissionBattleEffectCardData>();
			// Splits member results by battleResult. A result of 1 keeps the own card, 2 keeps the
			// enemy card, and any other value is skipped.
			foreach (MissionBattleEffectMemberBattleData missionBattleEffectMemberBattleData in battleData.memberBattleDataList)
			{
				if (missionBattleEffectMemberBattleData.battleResult == 1)
				{
					this.ownWinnerCardList.Add(missionBattleEffectMemberBattleData.ownCardData);
				}
				else if (missionBattleEffectMemberBattleData.battleResult == 2)
				{
					this.enemyWinnerCardList.Add(missionBattleEffectMemberBattleData.enemyCardData);
				}
			}
		}

		/// <summary>
		/// Clears tutorial phase and pause state, so a pause left from an earlier battle cannot
		/// carry over.
		/// </summary>
		private void InitCommon(MissionBattleEffectCardData ownCardData, MissionBattleEffectCardData enemyCardData, MissionBattleEffectJudgeData judgeData, Texture2D ownCharaTex, Texture2D enemyCharaTex)
		{
			this.ownCardData = ownCardData;
			this.enemyCardData = enemyCardData;
			this.judgeData = judgeData;
			this.tutorialPhaseNum = 0;
			this.tutorialPauseFlag = false;
			this.ownParamView.Initialize(ownCardData);
			this.enemyParamView.Initialize(enemyCardData);
			// The parameter panels stay hidden until something in the clips turns them on.
			this.ownParamView.gameObject.SetActive(false);
			this.enemyParamView.gameObject.SetActive(false);
			this.ownCharaTex = ownCharaTex;
			this.enemyCharaTex = enemyCharaTex;
			this.ownCharaImage.mainTexture = ownCharaTex;
			this.enemyCharaImage.mainTexture = enemyCharaTex;
			// Puts the stage in its starting pose before PlayAnimation starts APPEAR.
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.RESET);
		}

		/// <summary>
		/// A null callback makes its phase resume straight away.
		/// </summary>
		public void InitTutorialProcess(Action tutorial1Callback, Action tutorial2Callback, Action tutorial3Callback)
		{
			this.battleEffectTutorial1Callback = tutorial1Callback;
			this.battleEffectTutorial2Callback = tutorial2Callback;
			this.battleEffectTutorial3Callback = tutorial3Callback;
		}

		/// <summary>
		/// Call only after an Init method, because the completion hooks read the card data and
		/// flags that Init sets.
		/// </summary>
		public void PlayAnimation(Action completeCallback)
		{
			this.completeCallback = completeCallback;
			this.PlayAnimationByIndex(MissionBattleFightView.AnimationIndex.APPEAR);
		}

		/// <summary>
		/// While the color flag is set, marks both images and both total labels as changed each
		/// frame so they are redrawn.
		/// </summary>
		private void Update()
		{
			if (!this.changingColorFlag)
			{
				return;
			}
			this.ownCharaImage.MarkAsChanged();
			this.enemyCharaImage.MarkAsChanged();
			this.ownTotalLabel.MarkAsChanged();
			this.enemyTotalLabel.MarkAsChanged();
		}
	}
}
