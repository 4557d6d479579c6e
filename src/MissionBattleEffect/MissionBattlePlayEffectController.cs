using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MissionBattleEffect
{
	/// <summary>
	/// Plays the clashes of a mission battle, one call per turn: the member clash and its result,
	/// and on the last turn the leader clash (intro, clash and result). It keeps the clashes played
	/// so far for the leader clash. A skip button stops a clash; a skipped battle ends with the
	/// skipped-result view.
	/// </summary>
	public class MissionBattlePlayEffectController : MonoBehaviour
	{
		private const string PREFAB_PATH = "MissionBattlePlayEffect";
		private const string RESULT_WIN = "object_battle_win";
		private const string RESULT_LOSE = "object_battle_lose";
		private const string MARK_WIN = "object_battle_win_small";
		private const string MARK_LOSE = "object_battle_lose_small";

		[SerializeField]
		private MissionBattleFightView fightView;

		[SerializeField]
		private MissionBattleMemberBattleResultView memberBattleResultView;

		[SerializeField]
		private MissionBattleLeaderBattleStartView leaderBattleStartView;

		[SerializeField]
		private MissionBattleLeaderBattleResultView leaderBattleResultView;

		[SerializeField]
		private UIButton skipButton;

		[Header("Skipped result")]
		[SerializeField]
		private GameObject skippedResultContainer;

		[SerializeField]
		private UISprite skippedResultSprite;

		[SerializeField]
		private UITexture ownLeaderTexture;

		[SerializeField]
		private UITexture enemyLeaderTexture;

		/// <summary>A win or lose mark for each of the player's members.</summary>
		[SerializeField]
		private List<UISprite> ownMemberResultList;

		[SerializeField]
		private Animation skippedResultAnimation;

		private readonly MissionBattleEffectData effectData = new MissionBattleEffectData();

		private int battleCount;

		private Action skipCallback;

		public static MissionBattlePlayEffectController Create(GameObject parentObj = null)
		{
			var obj = (GameObject)Instantiate(Resources.Load(PREFAB_PATH));
			obj.name = PREFAB_PATH;
			if (parentObj == null)
			{
				parentObj = FindObjectOfType<UIRoot>().gameObject;
			}
			obj.transform.parent = parentObj.transform;
			obj.transform.localScale = Vector3.one;
			return obj.GetComponent<MissionBattlePlayEffectController>();
		}

		/// <summary>The tutorial's pauses in the clash: own skill, leader clash appear, help list.</summary>
		public void InitTutorialProcess(Action tutorial1Callback, Action tutorial2Callback, Action tutorial3Callback)
		{
			this.fightView.InitTutorialProcess(tutorial1Callback, tutorial2Callback, tutorial3Callback);
		}

		/// <summary>Goes on with a clash paused for a tutorial step.</summary>
		public void ResumeAnimation()
		{
			this.fightView.ResumeAnimation();
		}

		/// <summary>
		/// endCallback runs once the turn's result is shown (after the leader clash when there is
		/// one), hiddenCallback once the result has gone, skipCallback instead of both when the
		/// player skips. The tutorial offers no skip.
		/// </summary>
		public void PlayBattleAnimation(MissionBattleEffectMemberBattleData memberBattleData, MissionBattleEffectLeaderBattleData leaderBattleData, Action endCallback, Action hiddenCallback, Action skipCallback, bool tutorialFlag)
		{
			this.effectData.memberBattleDataList.Add(memberBattleData);
			this.effectData.leaderBattleData = leaderBattleData;
			this.battleCount++;
			this.skipCallback = skipCallback;
			this.skippedResultContainer.SetActive(false);
			this.skipButton.gameObject.SetActive(!tutorialFlag);
			EventDelegate.Set(this.skipButton.onClick, this.OnClickSkip);
			StartCoroutine(this.PlayBattle(memberBattleData, leaderBattleData, endCallback, hiddenCallback, tutorialFlag));
		}

		private IEnumerator PlayBattle(MissionBattleEffectMemberBattleData memberBattleData, MissionBattleEffectLeaderBattleData leaderBattleData, Action endCallback, Action hiddenCallback, bool tutorialFlag)
		{
			var textures = new Texture2D[2];
			int loaded = 0;
			var own = memberBattleData.ownCardData;
			var enemy = memberBattleData.enemyCardData;
			SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.BUSTUP, own.card_id, own.evolved, (Texture2D tex) => { textures[0] = tex; loaded++; });
			SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.BUSTUP, enemy.card_id, enemy.evolved, (Texture2D tex) => { textures[1] = tex; loaded++; });
			yield return new WaitUntil(() => loaded == 2);

			this.fightView.gameObject.SetActive(true);
			this.fightView.InitMemberBattle(textures[0], textures[1], memberBattleData, tutorialFlag, this.battleCount);
			yield return WaitFor(this.fightView.PlayAnimation);
			this.fightView.gameObject.SetActive(false);
			this.memberBattleResultView.gameObject.SetActive(true);
			yield return WaitFor(done => this.memberBattleResultView.PlayAppearAnimation(textures[0], textures[1], done));

			if (leaderBattleData == null)
			{
				this.skipButton.gameObject.SetActive(false);
				endCallback();
				yield return WaitFor(this.memberBattleResultView.PlayDisappearAnimation);
				this.memberBattleResultView.gameObject.SetActive(false);
				hiddenCallback();
				yield break;
			}

			yield return WaitFor(this.memberBattleResultView.PlayDisappearAnimation);
			this.memberBattleResultView.gameObject.SetActive(false);
			yield return WaitFor(done => this.leaderBattleStartView.PlayAnimation(this.effectData, null, null, done));

			// Leader pictures are full paths under the image root.
			loaded = 0;
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(leaderBattleData.ownCardData.still_image_file_name, (Texture2D tex) => { textures[0] = tex; loaded++; });
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(leaderBattleData.enemyCardData.still_image_file_name, (Texture2D tex) => { textures[1] = tex; loaded++; });
			yield return new WaitUntil(() => loaded == 2);

			this.fightView.gameObject.SetActive(true);
			this.fightView.InitLeaderBattle(textures[0], textures[1], this.effectData, tutorialFlag);
			yield return WaitFor(this.fightView.PlayAnimation);
			this.fightView.gameObject.SetActive(false);
			this.leaderBattleResultView.gameObject.SetActive(true);
			yield return WaitFor(done => this.leaderBattleResultView.PlayAppearAnimation(this.effectData, done));
			this.skipButton.gameObject.SetActive(false);
			endCallback();
			yield return WaitFor(this.leaderBattleResultView.PlayDisappearAnimation);
			this.leaderBattleResultView.gameObject.SetActive(false);
			hiddenCallback();
		}

		/// <summary>Starts a view's animation and waits for its completion callback.</summary>
		private static IEnumerator WaitFor(Action<Action> play)
		{
			bool done = false;
			play(() => done = true);
			yield return new WaitUntil(() => done);
		}

		private void OnClickSkip()
		{
			StopAllCoroutines();
			this.skipButton.gameObject.SetActive(false);
			this.fightView.gameObject.SetActive(false);
			this.memberBattleResultView.gameObject.SetActive(false);
			this.leaderBattleResultView.gameObject.SetActive(false);
			var callback = this.skipCallback;
			this.skipCallback = null;
			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>
		/// The result of a battle ended early: who won, both leaders and the player's member
		/// results. appearCallback runs once the clip has played, completeCallback a second later.
		/// </summary>
		public void PlaySkippedResultAnimation(MissionBattleEffectResultData resultData, Action appearCallback, Action completeCallback)
		{
			StopAllCoroutines();
			this.skipButton.gameObject.SetActive(false);
			this.fightView.gameObject.SetActive(false);
			this.skippedResultContainer.SetActive(true);
			this.skippedResultSprite.spriteName = resultData.is_team_win ? RESULT_WIN : RESULT_LOSE;
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.ownLeaderTexture, resultData.own_leader_data.still_image_file_name);
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.enemyLeaderTexture, resultData.enemy_leader_data.still_image_file_name);
			for (int i = 0; i < this.ownMemberResultList.Count && i < resultData.own_member_list.Count; i++)
			{
				this.ownMemberResultList[i].spriteName = resultData.own_member_list[i].is_win ? MARK_WIN : MARK_LOSE;
			}
			StartCoroutine(this.PlaySkippedResult(appearCallback, completeCallback));
		}

		private IEnumerator PlaySkippedResult(Action appearCallback, Action completeCallback)
		{
			this.skippedResultAnimation.Rewind();
			this.skippedResultAnimation.Play();
			yield return new WaitWhile(() => this.skippedResultAnimation.isPlaying);
			if (appearCallback != null)
			{
				appearCallback();
			}
			yield return new WaitForSeconds(1f);
			if (completeCallback != null)
			{
				completeCallback();
			}
		}
	}
}
