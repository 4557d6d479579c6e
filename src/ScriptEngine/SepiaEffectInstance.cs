/*
 * Lets scripts find one scene object and switch its sepia effect on or off, with the effect
 * starting disabled.
 */
using UnityEngine;

namespace ScriptEngine
{
	/// <summary>
	/// セピア調にするエフェクトのイベント
	/// </summary>
	internal class SepiaEffectInstance : MonoBehaviour
	{
		private static SepiaEffectInstance _Instance = null;
		public SepiaToneEffect Effect = null;
		
		public static SepiaEffectInstance Singleton()
		{
			if(_Instance == null)
			{
				// Caches the scene's instance; if none exists, null is returned and the search
				// repeats on the next call.
				_Instance = FindObjectOfType(typeof(SepiaEffectInstance)) as SepiaEffectInstance;
			}
			return _Instance;
		}
		
		public void Start ()
		{
			Off();
		}
		
		public void On()
		{
			Effect.enabled = true;
		}
		
		public void Off()
		{
			Effect.enabled = false;
		}
	}
}
