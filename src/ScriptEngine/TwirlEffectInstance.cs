/*
 * Lets scripts find one scene object, set its twirl angle and switch the effect on or off; the
 * effect stays disabled until On is called.
 */
using UnityEngine;

namespace ScriptEngine
{
	/// <summary>
	/// 渦巻きエフェクトのイベント
	/// </summary>
	internal class TwirlEffectInstance : MonoBehaviour
	{
		private static TwirlEffectInstance _Instance = null;
		public TwirlEffect Effect = null;
		
		/// <summary>
		/// 回転角度
		/// </summary>
		public float Angle{
			set
			{
				// The angle goes straight to the effect, so Effect must be assigned before this
				// setter runs.
				Effect.angle = value;
			}
		}
		
		public static TwirlEffectInstance Singleton()
		{
			if(_Instance == null)
			{
				_Instance = FindObjectOfType(typeof(TwirlEffectInstance)) as TwirlEffectInstance;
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
