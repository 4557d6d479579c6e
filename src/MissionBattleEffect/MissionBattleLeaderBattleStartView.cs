/*
 * Runs the leader-battle intro. PlayAnimation shows the main container, fills the book view and
 * stores three callbacks, then plays the first enumerated clip. Hooks along the clip forward the
 * filled and fade-in moments to those callbacks and show and hide the battle count. The completion
 * hook hides the container before calling completeCallback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MissionBattleEffect
{
	public class MissionBattleLeaderBattleStartView : MonoBehaviour
	{
		[SerializeField]
		private MissionBattleBookView bookView;

		[SerializeField]
		private MissionBattleReviewCountView countView;

		//書き込みが終わった時の処理
		private Action filledCallback;

		//Nowロゴがフェードインしたタイミング処理
		private Action startFadeInCallback;

		//完了処理
		private Action completeCallback;

		[SerializeField]
		private GameObject mainContainer;

		[SerializeField]
		private Animation thisAnimation;

		private List<string> animationNameList;

		public void PlayAnimation(MissionBattleEffectData effectData, Action filledCallback, Action startFadeInCallback, Action completeCallback)
		{
			this.mainContainer.SetActive(true);
			if (this.animationNameList == null || this.animationNameList.Count == 0)
			{
				this.animationNameList = new List<string>();
				foreach (object obj in this.thisAnimation)
				{
					AnimationState animationState = (AnimationState)obj;
					this.animationNameList.Add(animationState.name);
				}
			}
			this.bookView.SetData(effectData);
			this.filledCallback = filledCallback;
			this.startFadeInCallback = startFadeInCallback;
			this.completeCallback = completeCallback;
			// Always plays the first state found in the Animation's enumeration order.
			string text = this.animationNameList[0];
			this.thisAnimation.Rewind();
			this.thisAnimation.Play(this.thisAnimation[text].clip.name);
		}

		private void OnFilled()
		{
			if (this.filledCallback != null)
			{
				this.filledCallback();
			}
		}

		private void ShowBattleCount()
		{
			this.countView.PlayLeaderBattleAnimation();
		}

		private void HideBattleCount()
		{
			this.countView.PlayDisappearAnimation();
		}

		private void OnStartFadeIn()
		{
			if (this.startFadeInCallback != null)
			{
				this.startFadeInCallback();
			}
		}

		/// <summary>
		/// Hides the container first, so the completion callback sees the view already closed.
		/// </summary>
		private void OnCompleteAnimation()
		{
			this.mainContainer.SetActive(false);
			if (this.completeCallback != null)
			{
				this.completeCallback();
			}
		}

		private void PlaySE_Start()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_09);
		}

		private void PlaySE_Start2()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_01);
		}
	}
}
