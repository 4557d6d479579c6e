/*
 * Shows a vertical list of help cards, and optionally a total row above them, then removes it and
 * reports completion. PlayAnimation lays out inactive views around the container's centre and
 * starts a coroutine. The coroutine reveals each row in turn, can wait for a resume, and then
 * starts each row's disappear animation. Each row's disappear callback goes to OnDisappearItem,
 * which counts the rows. When the count matches the number created, it destroys every view and
 * runs completeCallback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MissionBattleEffect
{
	public class MissionBattleHelpMemberListView : MonoBehaviour
	{
		//一覧用ビューのリスト
		private List<MissionBattleHelpMemberView> memberViewList;

		//総額表示用のビュー
		private MissionBattleHelpMemberView prevTotalPointView;

		//完了時のコールバック
		private Action completeCallback;

		//定数
		private const int LIST_DISTANCE = 120;

		/// <summary>
		/// Gap below the total row. Half of it (70) is added to the start offset so the block stays
		/// centred.
		/// </summary>
		private const int TOTAL_SCORE_DISTANCE = 140;

		[SerializeField]
		private GameObject memberViewPrefab;

		[SerializeField]
		private GameObject prevTotalPointViewPrefab;

		[SerializeField]
		private GameObject listContainer;

		private List<MissionBattleEffectCardData> cardDataList;

		/// <summary>
		/// Zero means no total row is created.
		/// </summary>
		private int prevTotalPoint;

		//リストのアニメーション回数
		private int maxAnimationIndex;

		//リストの数
		private int listObjectCount;

		//消えたアイテムの数
		private int finishAnimationCount;

		/// <summary>
		/// When true, the coroutine stops after all rows appear until ResumeAnimation clears
		/// pausingFlag.
		/// </summary>
		private bool pauseOnAppearFlag;

		private bool pausingFlag;

		private Action pausedCallback;

		/// <summary>
		/// Only releases the coroutine's wait. It has no effect if the coroutine is not waiting.
		/// </summary>
		public void ResumeAnimation()
		{
			this.pausingFlag = false;
		}

		/// <summary>
		/// With no cards and no total, the method calls completeCallback at once and creates
		/// nothing.
		/// </summary>
		public void PlayAnimation(List<MissionBattleEffectCardData> cardDataList, int prevTotalPoint, bool pauseOnAppearFlag, Action pausedCallback, Action completeCallback)
		{
			this.pauseOnAppearFlag = pauseOnAppearFlag;
			this.pausedCallback = pausedCallback;
			this.prevTotalPoint = prevTotalPoint;
			this.completeCallback = completeCallback;
			if (prevTotalPoint == 0 && (cardDataList == null || cardDataList.Count == 0))
			{
				if (completeCallback != null)
				{
					completeCallback();
				}
				return;
			}
			this.maxAnimationIndex = ((cardDataList != null) ? cardDataList.Count : 0);
			this.finishAnimationCount = 0;
			this.cardDataList = cardDataList;
			this.memberViewList = new List<MissionBattleHelpMemberView>();
			int num = 0;
			// Centres the rows. For 3 cards plus a total: 120*2/2 = 120, plus 70 gives 190. The
			// total row sits at 190 and the cards at 50, -70 and -190, which is symmetric about 0.
			if (this.maxAnimationIndex >= 2)
			{
				num = 120 * (this.maxAnimationIndex - 1) / 2;
			}
			if (prevTotalPoint > 0 && this.maxAnimationIndex >= 1)
			{
				num += 70;
			}
			// Every created row reports one disappearance, so this is the count OnDisappearItem
			// waits for.
			this.listObjectCount = this.maxAnimationIndex;
			if (prevTotalPoint > 0)
			{
				this.listObjectCount++;
			}
			if (prevTotalPoint > 0)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prevTotalPointViewPrefab);
				gameObject.transform.parent = this.listContainer.transform;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = new Vector3(0f, (float)num, 0f);
				gameObject.SetActive(false);
				this.prevTotalPointView = gameObject.GetComponent<MissionBattleHelpMemberView>();
				num -= 140;
			}
			for (int i = 0; i < this.maxAnimationIndex; i++)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.memberViewPrefab);
				gameObject2.transform.parent = this.listContainer.transform;
				gameObject2.transform.localScale = Vector3.one;
				gameObject2.transform.localPosition = new Vector3(0f, (float)num, 0f);
				gameObject2.SetActive(false);
				this.memberViewList.Add(gameObject2.GetComponent<MissionBattleHelpMemberView>());
				num -= 120;
			}
			base.StartCoroutine(this.AnimationCoroutine());
		}

		/// <summary>
		/// Timing: the total row appears, followed by a 0.24 s gap, a sound and 0.16 s more. Each
		/// card then appears 0.2 s apart, with a 0.8 s hold at the end. After any pause, rows start
		/// disappearing in the same order, 0.2 s apart.
		/// </summary>
		private IEnumerator AnimationCoroutine()
		{
			if (this.prevTotalPoint > 0)
			{
				this.prevTotalPointView.gameObject.SetActive(true);
				this.prevTotalPointView.PlayAppearAnimation(null, this.prevTotalPoint, null);
				AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_10);
				yield return new WaitForSeconds(0.24f);
				AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_11);
				yield return new WaitForSeconds(0.16f);
			}
			int i = 0;
			while (i < this.maxAnimationIndex)
			{
				MissionBattleHelpMemberView target = this.memberViewList[i];
				target.gameObject.SetActive(true);
				target.PlayAppearAnimation(this.cardDataList[i], this.cardDataList[i].winner_boost, null);
				AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_10);
				yield return new WaitForSeconds(0.2f);
				i++;
			}
			yield return new WaitForSeconds(0.8f);
			if (this.pauseOnAppearFlag)
			{
				this.pausingFlag = true;
				if (this.pausedCallback != null)
				{
					this.pausedCallback();
				}
				// The paused callback may clear pausingFlag itself before this line, in which case
				// the wait passes at once.
				yield return new WaitWhile(() => this.pausingFlag);
			}
			if (this.prevTotalPoint > 0)
			{
				this.prevTotalPointView.PlayDisappearAnimation(delegate()
				{
					this.OnDisappearItem();
				});
				AnimationSoundPlayer.PlaySE(ResourceSE.SE_RESULT_03);
				yield return new WaitForSeconds(0.2f);
			}
			for (i = 0; i < this.maxAnimationIndex; i++)
			{
				MissionBattleHelpMemberView target = this.memberViewList[i];
				target.PlayDisappearAnimation(delegate()
				{
					this.OnDisappearItem();
				});
				AnimationSoundPlayer.PlaySE(ResourceSE.SE_RESULT_03);
				yield return new WaitForSeconds(0.2f);
			}
			yield break;
		}

		/// <summary>
		/// Completes only on the disappearance that brings the count to listObjectCount, so early
		/// callbacks just count.
		/// </summary>
		private void OnDisappearItem()
		{
			this.finishAnimationCount++;
			if (this.finishAnimationCount != this.listObjectCount)
			{
				return;
			}
			foreach (MissionBattleHelpMemberView missionBattleHelpMemberView in this.memberViewList)
			{
				UnityEngine.Object.Destroy(missionBattleHelpMemberView.gameObject);
			}
			if (this.prevTotalPointView != null)
			{
				UnityEngine.Object.Destroy(this.prevTotalPointView.gameObject);
			}
			if (this.completeCallback != null)
			{
				this.completeCallback();
			}
		}
	}
}
