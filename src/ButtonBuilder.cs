using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The game's button: a VFButtonBuilder with a centred label child ("Label", one depth above the
/// button) showing ButtonText or the ExternalTextKey text.
/// </summary>
public class ButtonBuilder : VFButtonBuilder
{
	const int DefaultFontSize = 22;

	public ButtonBuilder() { }

	public ButtonBuilder(Action<GameObject> setting) : base(setting) { }

	public string ButtonText { get; set; }
	public string ExternalTextKey { get; set; }
	public IVFResourceFont Font { get; set; }
	public int FontSize { get; set; }

	/// <summary>The label's position in the button.</summary>
	public VFPosition? LabelPosition { get; set; }

	protected override void AddComponents(GameObject gameObject)
	{
		base.AddComponents(gameObject);
		if (ButtonText == null && ExternalTextKey == null) return;

		Vector2 size = Size(gameObject);
		new LabelBuilder
		{
			Name = "Label",
			Depth = Depth + 1,
			Text = ButtonText,
			ExternalTextKey = ExternalTextKey,
			Font = Font ?? ResourceFont.MainFont,
			FontSize = FontSize > 0 ? FontSize : DefaultFontSize,
			FontColor = Color.white,
			Width = (int)size.x,
			Height = (int)size.y,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent,
			LocalPosition = LabelPosition,
		}.Create(gameObject);
	}
}
