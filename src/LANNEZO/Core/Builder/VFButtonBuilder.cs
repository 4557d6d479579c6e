using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Describes a tappable object: the VFGameObjectBuilder widget plus a BoxCollider and a UIButton
	/// whose onClick plays SE and runs OnClick. IsEnabled is polled each frame into
	/// UIButton.isEnabled, so a disabled button ignores taps.
	/// </summary>
	public class VFButtonBuilder : VFGameObjectBuilder
	{
		public VFButtonBuilder() { }

		public VFButtonBuilder(Action<GameObject> setting) : base(setting) { }

		public IVFResourceSE SE { get; set; }
		public Action OnClick { get; set; }

		/// <summary>Polled each frame (a combined delegate gives its last one's result); unset: enabled.</summary>
		public Func<bool> IsEnabled { get; set; }

		/// <summary>Tints for the button states (UIButton's colours); unset keeps NGUI's.</summary>
		public Color? Hover { get; set; }
		public Color? Pressed { get; set; }
		public Color? Disabled { get; set; }

		/// <summary>The sprite shown while the button is disabled.</summary>
		public IVFSprite DisableSprite { get; set; }

		protected override void AddComponents(GameObject gameObject)
		{
			base.AddComponents(gameObject);

			Vector2 size = Size(gameObject);
			VFBuildHelper.AddBoxCollider(gameObject, (int)size.x, (int)size.y);

			var button = gameObject.AddComponent<UIButton>();
			button.tweenTarget = gameObject;
			if (Hover.HasValue) button.hover = Hover.Value;
			if (Pressed.HasValue) button.pressed = Pressed.Value;
			if (Disabled.HasValue) button.disabledColor = Disabled.Value;
			if (Sprite != null) button.normalSprite = Sprite.Name;
			if (DisableSprite != null) button.disabledSprite = DisableSprite.Name;
			EventDelegate.Add(button.onClick, () =>
			{
				if (SE != null) SE.Play();
				if (OnClick != null) OnClick();
			});
			button.isEnabled = IsEnabled == null || IsEnabled();
		}

		internal override bool OnUpdate(GameObject gameObject)
		{
			if (!base.OnUpdate(gameObject)) return false;
			if (IsEnabled != null)
			{
				var button = gameObject.GetComponent<UIButton>();
				bool isEnabled = IsEnabled();
				if (button.isEnabled != isEnabled) button.isEnabled = isEnabled;
			}
			return true;
		}
	}
}
