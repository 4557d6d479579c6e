/*
 * Receives animation events from the new character greeting clips. The two finish events forward
 * to callbacks that the controller assigns, and the sound events play fixed effects. Unity
 * animation events call methods by name, so the private sound methods can be reached from clips.
 */
using UnityEngine;
using System;

namespace NewCharaGreeting
{
	/// <summary>
	/// 初登場時演出のアニメーションイベント受け取り用スクリプト
	/// </summary>
	public class NewCharaGreetingAnimationEventReceiver : MonoBehaviour 
	{
		#region public変数

		[HideInInspector]public Action onFinishAppear; //!< 表示アニメーション終了
		[HideInInspector]public Action onFinishDisappear; //!< 退場アニメーション終了

		#endregion

		#region public関数

		/// <summary>
		/// 表示アニメーション終了
		/// </summary>
		public void OnFinishAppearAnimation()
		{
			// Either callback may be unset, in which case the event is ignored.
			if (onFinishAppear != null) onFinishAppear();
		}

		/// <summary>
		/// 退場アニメーション終了
		/// </summary>
		public void OnFinishDisappearAnimation()
		{
			if (onFinishDisappear != null) onFinishDisappear();
		}

		/// <summary>
		/// 初登場開始時の効果音再生
		/// </summary>
		private void PlaySE_Start()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_NEWCARD_01);
		}

		/// <summary>
		/// タイトルSE
		/// </summary>
		private void PlaySE_ShowTitle()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_NEWCARD_02);
		}

		/// <summary>
		/// キャラSE
		/// </summary>
		private void PlaySE_ShowChara()
		{
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_NEWCARD_03);
		}

		#endregion
	}
}
