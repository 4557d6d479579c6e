using ScriptEngine;
using UnityEngine;

namespace ScriptEngine {
	/// <summary>
	/// ノイズフィルターの処理
	/// </summary>
	class NoiseEffectInstance : MonoBehaviour {

		private static NoiseEffectInstance _Instance;

		public NoiseEffect Effect;

		public static NoiseEffectInstance Singleton() {
			if (_Instance == null) {
				// The scene is searched only while no live instance is cached, and this gives null
				// if none is present.
				_Instance = FindObjectOfType(typeof(NoiseEffectInstance)) as NoiseEffectInstance;
			}
			return _Instance;
		}

		// Use this for initialization
		public void Start () {
			// Begins disabled, so noise appears only after On.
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
