/*
 * Pops up the points gained in the current step. ShowBasePoint sets the label to a value,
 * ShowAddPoint adds onto it, and Disappear plays an exit clip whose end method hides the object.
 * Both show methods activate the object first, because Disappear leaves it inactive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EventOfferPlayEffect {
	/// <summary>
	/// ポイント増減表示を司る
	/// </summary>
	public class EventOfferPlayEffectGainPointView : MonoBehaviour {
		[SerializeField] private EventOfferPlayEffectCountUpLabel pointLabel;
		[SerializeField] private Animation thisAnimation;
		private List<string> animationNameList;

		private enum AnimationIndex {
			/// <summary>
			/// Enum values index animationNameList, so the clips on thisAnimation must be ordered
			/// base, add, disappear.
			/// </summary>
			SHOW_BASE_POINT,
			SHOW_ADD_POINT,
			DISAPPEAR
		}

		/// <summary>
		/// ベースポイントを表示する
		/// </summary>
		/// <param name="basePoint">表示するポイント</param>
		public void ShowBasePoint(int basePoint) {
			gameObject.SetActive(true);
			pointLabel.SetParam(basePoint, false);
			PlayAnimationByIndex(AnimationIndex.SHOW_BASE_POINT);
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_02);
		}

		/// <summary>
		/// 加算ポイントを表示する
		/// </summary>
		/// <param name="addPoint">加算ポイント</param>
		public void ShowAddPoint(int addPoint) {
			gameObject.SetActive(true);
			// AddParam with false jumps the label straight to the sum, e.g. 120 and then 80 shows
			// 200.
			pointLabel.AddParam(addPoint, false);
			PlayAnimationByIndex(AnimationIndex.SHOW_ADD_POINT);
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_02);
		}

		/// <summary>
		/// アニメーションをしてから非表示にする
		/// </summary>
		public void Disappear() {
			PlayAnimationByIndex(AnimationIndex.DISAPPEAR);
		}

		/// <summary>
		/// Reached at the end of the disappear clip, so the object stays visible while the exit
		/// plays.
		/// </summary>
		private void Anim_Disappear_EndAnimation() {
			gameObject.SetActive(false);
		}

		/// <summary>
		/// indexを基にアニメーションを再生する
		/// </summary>
		/// <param name="index">対象インデックス</param>
		private void PlayAnimationByIndex(AnimationIndex index) {
			if (null == animationNameList || 0 == animationNameList.Count) {
				// 初期化
				animationNameList = new List<string>();
				foreach (AnimationState state in thisAnimation) {
					animationNameList.Add(state.name);
				}
			}

			var animName = animationNameList[(int)index];
			thisAnimation.Rewind();
			thisAnimation.Play(thisAnimation[animName].clip.name);
		}
	}
}
