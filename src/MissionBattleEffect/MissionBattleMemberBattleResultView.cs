/*
 * Shows a member-battle result with both character images. PlayAppearAnimation assigns the
 * textures and plays the first clip. PlayDisappearAnimation plays the second clip, and its
 * completion hook clears both textures before running the stored callback. Win and lose hooks play
 * their sounds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MissionBattleEffect
{
	public class MissionBattleMemberBattleResultView : MonoBehaviour
	{
		// アニメーションクリップのindex
		private enum AnimationIndex
		{
			APPEAR,
			DISAPPEAR
		}

		//出た時のコールバック
		private Action completeAppearCallback;

		//消えた時のコールバック
		private Action completeDisappearCallback;

		//アニメーション
		[SerializeField]
		private Animation thisAnimation;

		private List<string> animationNameList;

		//キャラ
		[SerializeField]
		private UITexture ownChara;

		[SerializeField]
		private UITexture enemyChara;

		public void PlayAppearAnimation(Texture2D ownCharaTex, Texture2D enemyCharaTex, Action completeCallback)
		{
			this.ownChara.mainTexture = ownCharaTex;
			this.enemyChara.mainTexture = enemyCharaTex;
			this.completeAppearCallback = completeCallback;
			this.PlayAnimationByIndex(MissionBattleMemberBattleResultView.AnimationIndex.APPEAR);
		}

		public void PlayDisappearAnimation(Action completeCallback)
		{
			this.completeDisappearCallback = completeCallback;
			this.PlayAnimationByIndex(MissionBattleMemberBattleResultView.AnimationIndex.DISAPPEAR);
		}

		/// <summary>
		/// DISAPPEAR (1) selects the second state in the Animation's enumeration order.
		/// </summary>
		private void PlayAnimationByIndex(MissionBattleMemberBattleResultView.AnimationIndex index)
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
		/// Clearing the textures here means the view holds no references to the character images
		/// after it disappears.
		/// </summary>
		private void OnCompleteDisappearAnimation()
		{
			this.ownChara.mainTexture = null;
			this.enemyChara.mainTexture = null;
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
