using UnityEngine;

namespace EventOfferPlayEffect {
	/// <summary>
	/// 残りの表示などに使っている部分
	/// </summary>
	public class EventOfferPlayEffectFooterView : MonoBehaviour {
		[SerializeField] private EventOfferPlayEffectCountUpLabel totalPointLabel;
		[SerializeField] private EventOfferPlayEffectCountUpLabel restPointLabel;
		[SerializeField] private UISprite gauge;

		// ベース値
		private int currentTotalPoint;
		private int destinationPoint;

		/// <summary>
		/// 約束の値を制御する
		/// </summary>
		/// <param name="destinationPoint">目的値</param>
		/// <param name="currentPoint">現在地</param>
		/// <param name="animationFlag">増減アニメフラグ</param>
		public void Initialize(int destinationPoint, int currentPoint, bool animationFlag) {
			this.destinationPoint = destinationPoint;
			currentTotalPoint = currentPoint;
			totalPointLabel.SetParam(currentPoint, animationFlag);
			// Rest stays at 0 once the total reaches the goal.
			int restPoint = Mathf.Max(destinationPoint - currentTotalPoint, 0);
			restPointLabel.SetParam(restPoint, animationFlag);
			UpdateGauge();
		}

		/// <summary>
		/// ポイントを加算する
		/// </summary>
		/// <param name="point">加算するポイント</param>
		public void AddPoint(int point) {
			currentTotalPoint += point;
			totalPointLabel.SetParam(currentTotalPoint, true);
			int restPoint = Mathf.Max(destinationPoint - currentTotalPoint, 0);
			restPointLabel.SetParam(restPoint, true);
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_03);
		}

		/// <summary>
		/// 目標値を下げる
		/// </summary>
		/// <param name="point">減らす値</param>
		public void DecreaseDestPoint(int point) {
			// Lowering the goal shrinks the rest and fills the gauge without changing the total.
			destinationPoint -= point;
			int restPoint = Mathf.Max(destinationPoint - currentTotalPoint, 0);
			restPointLabel.SetParam(restPoint, true);
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_04);
		}

		private void Update() {
			// Runs every frame so the gauge follows the counting rest label.
			UpdateGauge();
		}

		private void UpdateGauge() {
			// Fill comes from the displayed rest, e.g. goal 1000 with 250 shown left gives 0.75; a
			// goal of zero or below is full.
			gauge.fillAmount = destinationPoint > 0 ? 1.0f - (float) restPointLabel.CurrentParam / destinationPoint : 1.0f;
		}
	}
}
