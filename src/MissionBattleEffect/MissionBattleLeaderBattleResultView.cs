/*
 * Shows the leader-battle result: PlayAppearAnimation fills the book view with the battle data and
 * plays the first clip. The completion hooks then run the stored appear or disappear callback. Win
 * and lose sound hooks play the matching sound effect. Each call replaces the previous callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MissionBattleEffect
{
	public class MissionBattleLeaderBattleResultView : MonoBehaviour
	{
		// アニメーションクリップのindex
		private enum AnimationIndex
		{
			APPEAR,
			DISAPPEAR
		}

		[SerializeField]
		private MissionBattleBookView bookView;

		//出た時のコールバック
		private Action completeAppearCallback;

		//消えた時のコールバック
		private Action completeDisappearCallback;

		//アニメーション
		[SerializeField]
		private Animation thisAnimation;

		private List<string> animationNameList;

		public void PlayAppearAnimation(MissionBattleEffectData effectData, Action completeCallback)
		{
			this.bookView.SetData(effectData);
			this.completeAppearCallback = completeCallback;
			this.PlayAnimationByIndex(MissionBattleLeaderBattleResultView.AnimationIndex.APPEAR);
		}

		public void PlayDisappearAnimation(Action completeCallback)
		{
			this.completeDisappearCallback = completeCallback;
			this.PlayAnimationByIndex(MissionBattleLeaderBattleResultView.AnimationIndex.DISAPPEAR);
		}

		/// <summary>
		/// The enum picks a state by its position in the Animation's enumeration. The list of names
		/// is built once.
		/// </summary>
		private void PlayAnimationByIndex(MissionBattleLeaderBattleResultView.AnimationIndex index)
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

		private void OnCompleteDisappearAnimation()
		{
			if (this.completeDisappearCallback != null)
			{
				this.completeDisappearCallback();
			}
		}

		private void PlaySE_Win()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_08);
		}

		private void PlaySE_Lose()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_07);
		}
	}
}
