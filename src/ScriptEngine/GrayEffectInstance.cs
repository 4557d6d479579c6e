using ScriptEngine;
using UnityEngine;

namespace ScriptEngine {
	/// <summary>
	/// グレーフィルターの処理
	/// </summary>
	class GrayEffectInstance : MonoBehaviour {

		private static GrayEffectInstance _Instance;

		public GrayscaleEffect Effect;

		public static GrayEffectInstance Singleton() {
			if (_Instance == null) {
				// Unity's overloaded == also treats a destroyed instance as null, so a lookup runs
				// again after the object is gone; the result stays null when no instance is in the
				// scene.
				_Instance = FindObjectOfType(typeof(GrayEffectInstance)) as GrayEffectInstance;
			}
			return _Instance;
		}

		// Use this for initialization
		public void Start () {
			// Starts switched off, so the grey filter shows only after On is called.
			Off();
		}

		/// <summary>
		/// 有効にする
		/// </summary>
		public void On() {
			Effect.enabled = true;
		}

		/// <summary>
		/// 無効にする
		/// </summary>
		public void Off() {
			Effect.enabled = false;
		}
	}

}
