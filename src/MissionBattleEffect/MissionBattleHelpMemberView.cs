/*
 * Drives one row of the help list: a number label, an optional square card thumbnail and two
 * clips. PlayAppearAnimation fills the row and plays the appear clip. PlayDisappearAnimation plays
 * the other clip, and its completion hook empties the row and then calls the stored callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MissionBattleEffect
{
	public class MissionBattleHelpMemberView : MonoBehaviour
	{
		// アニメーションクリップのindex
		private enum AnimationIndex
		{
			APPEAR,
			DISAPPEAR
		}

		//サムネイル
		[SerializeField]
		private UITexture cardThumb;

		//出た時のコールバック
		private Action completeAppearCallback;

		[SerializeField]
		private UILabel paramLabel;

		//消えたときのコールバック
		private Action completeDisappearCallback;

		//アニメーション
		[SerializeField]
		private Animation thisAnimation;

		private List<string> animationNameList;

		/// <summary>
		/// The label shows addParam as a whole number. cardData is used only when cardThumb is set,
		/// which lets the total row pass null.
		/// </summary>
		public void PlayAppearAnimation(MissionBattleEffectCardData cardData, int addParam, Action completeCallback)
		{
			this.paramLabel.text = addParam.ToString();
			this.completeAppearCallback = completeCallback;
			if (this.cardThumb != null)
			{
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, this.cardThumb, cardData.card_id, cardData.evolved, null);
			}
			this.PlayAnimationByIndex(MissionBattleHelpMemberView.AnimationIndex.APPEAR);
		}

		public void PlayDisappearAnimation(Action completeCallback)
		{
			this.completeDisappearCallback = completeCallback;
			this.PlayAnimationByIndex(MissionBattleHelpMemberView.AnimationIndex.DISAPPEAR);
		}

		/// <summary>
		/// Clip order follows the Animation's state enumeration: the first state is APPEAR and the
		/// second is DISAPPEAR.
		/// </summary>
		private void PlayAnimationByIndex(MissionBattleHelpMemberView.AnimationIndex index)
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
			this.thisAnimation.Rewind();
			this.thisAnimation.Play(this.thisAnimation[text].clip.name);
		}

		private void OnCompleteAppearAnimation()
		{
			if (this.completeAppearCallback != null)
			{
				this.completeAppearCallback();
			}
		}

		/// <summary>
		/// Clears the thumbnail and label before calling back, so a reused row starts blank.
		/// </summary>
		private void OnCompleteDisappearAnimation()
		{
			if (this.cardThumb != null)
			{
				this.cardThumb.mainTexture = null;
			}
			this.paramLabel.text = null;
			if (this.completeDisappearCallback != null)
			{
				this.completeDisappearCallback();
			}
		}
	}
}
