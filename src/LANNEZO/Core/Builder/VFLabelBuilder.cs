/*
 * Adds a UILabel to the built object and copies onto it only the options that were set, so a null
 * option keeps the label's own value. AddComponents styles the label, calls SetWidget, then sets
 * the starting text from the overridable GetText. OnUpdate checks the base update first and only
 * then polls UpdateText.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Describes an object with a UILabel. Message wins over Text; unset members keep the
	/// label's own defaults.
	/// </summary>
	public class VFLabelBuilder : VFGameObjectBuilder
	{
		public VFLabelBuilder() { }

		public VFLabelBuilder(Action<GameObject> setting) : base(setting) { }

		public string Text { get; set; }
		public IVFMessage Message { get; set; }
		public IVFResourceFont Font { get; set; }
		public int FontSize { get; set; }
		public Color? FontColor { get; set; }
		public UILabel.Overflow? Overflow { get; set; }
		public NGUIText.Alignment? Alignment { get; set; }
		public int? SpacingX { get; set; }
		public int? SpacingY { get; set; }
		public int? MaxLine { get; set; }
		public UILabel.Effect? Effect { get; set; }
		public Color? EffectColor { get; set; }

		/// <summary>Polled each frame; a non-null message replaces the text.</summary>
		public Func<IVFMessage> UpdateText { get; set; }

		/// <summary>The text the label starts with.</summary>
		protected virtual string GetText()
		{
			return Message != null ? Message.Message : Text;
		}

		protected override void AddComponents(GameObject gameObject)
		{
			var label = gameObject.AddComponent<UILabel>();
			if (Font != null) label.bitmapFont = Font.GetUIFont();
			// FontSize is not nullable, so zero means unset; a negative size is skipped too.
			if (FontSize > 0) label.fontSize = FontSize;
			if (FontColor.HasValue) label.color = FontColor.Value;
			if (Overflow.HasValue) label.overflowMethod = Overflow.Value;
			if (Alignment.HasValue) label.alignment = Alignment.Value;
			if (SpacingX.HasValue) label.spacingX = SpacingX.Value;
			if (SpacingY.HasValue) label.spacingY = SpacingY.Value;
			if (MaxLine.HasValue) label.maxLineCount = MaxLine.Value;
			if (Effect.HasValue) label.effectStyle = Effect.Value;
			if (EffectColor.HasValue) label.effectColor = EffectColor.Value;
			SetWidget(label);
			// This runs after SetWidget. With neither Message nor Text set, GetText gives null,
			// and the label gets an empty string.
			label.text = GetText() ?? string.Empty;
		}

		internal override bool OnUpdate(GameObject gameObject)
		{
			// A false from the base update skips polling and is passed on.
			if (!base.OnUpdate(gameObject)) return false;
			if (UpdateText == null) return true;

			IVFMessage message = UpdateText();
			// A null message keeps the current text.
			if (message != null) gameObject.GetComponent<UILabel>().text = message.Message;
			return true;
		}
	}
}
