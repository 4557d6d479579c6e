/*
 * Shows an integer on a label that can count toward a new value over about thirteen frames instead
 * of jumping. SetParam either sets the value at once or sets a target and a step size, AddParam
 * aims relative to the pending target, and Update moves the shown value one step per frame until
 * it lands exactly.
 */
using System;
using UnityEngine;

namespace EventOfferPlayEffect {
	/// <summary>
	/// "カウントする"ラベル
	/// </summary>
	public class EventOfferPlayEffectCountUpLabel : MonoBehaviour {
		private const int COUNT_UP_FRAME = 13;
		[SerializeField] private UILabel paramLabel;
		[SerializeField] private Animation paramUpAnimation;

		// 表示値
		private int currentParam;
		// 増減する先の値
		private int afterParam;
		// フレーム毎に増減する値
		private int diff;

		public int CurrentParam {
			get { return currentParam; }
		}

		private void Update() {
			if (currentParam == afterParam) {
				return;
			}

			// The last step snaps to the target so it never overshoots; 0 to 100 uses a step of 7,
			// reaches 98 after 14 frames, then 100.
			if (Math.Abs(afterParam - currentParam) <= Math.Abs(diff)) {
				currentParam = afterParam;
			} else {
				currentParam += diff;
			}

			Repaint();
		}

		/// <summary>
		/// パラメータをセットする
		/// </summary>
		/// <param name="param">値</param>
		/// <param name="countAnimation">カウントアップ・ダウンするならtrue</param>
		public void SetParam(int param, bool countAnimation) {
			if (countAnimation) {
				afterParam = param;
				if (afterParam > currentParam) {
					// Integer division truncates toward zero, and the step is kept at least 1 in
					// size so small changes still move, e.g. a change of 5 uses step 1 over five
					// frames.
					diff = Math.Max(1, (afterParam - currentParam) / COUNT_UP_FRAME);
				} else {
					diff = Math.Min(-1, (afterParam - currentParam) / COUNT_UP_FRAME);
				}

				if (null != paramUpAnimation) {
					paramUpAnimation.Play();
				}
			} else {
				currentParam = param;
				afterParam = param;
				Repaint();
			}
		}

		/// <summary>
		/// パラメータを加算する
		/// </summary>
		/// <param name="param">加算値</param>
		/// <param name="countAnimation">カウントアップ・ダウンするならtrue</param>
		public void AddParam(int param, bool countAnimation) {
			// Adding to the target rather than to the shown value keeps a count still in progress
			// from being lost when adds are chained.
			SetParam(afterParam + param, countAnimation);
		}

		private void Repaint() {
			paramLabel.text = currentParam.ToString();
		}
	}
}
