/*
 * Builds popups as trees of builders. Each public method gathers its label builders, and for some
 * popups a charm or an icon. CreatePopup then hangs these on a small background together with one
 * or two buttons. It puts the background over a full-screen mask in a panel at popup depth and
 * creates the panel. All buttons of one popup share a closed flag, and the panel reads that flag
 * through IsDestroy.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The game's common popups: a message with a Close button, a Yes / No question with a charm, and an
/// alert with a caution icon. Each opens at once over the screen, on a mask that takes the taps
/// (the given mask sprite, or the common one). A button closes the popup, then runs its action.
/// </summary>
public static class PopupBuildHelper
{
	/// <summary>
	/// This is the width of every label. It is cast to int when applied.
	/// </summary>
	private const float TextWidth = 296f;

	public static void CreateCommonClosePopup(IVFMessage message, Action closeAction, IVFSprite mask = null)
	{
		CreateCommonClosePopup(null, message.Message, closeAction, mask);
	}

	public static void CreateCommonClosePopup(string message, Action closeAction, IVFSprite mask = null)
	{
		CreateCommonClosePopup(null, message, closeAction, mask);
	}

	/// <summary>A title over the message; a null title gives the message alone.</summary>
	public static void CreateCommonClosePopup(string title, string message, Action closeAction, IVFSprite mask)
	{
		var labelList = new List<IVFGameObjectBuilder>();
		if (title != null)
		{
			// The title sits at y 75 and is 40 high.
			var titleLabel = CreateLabelBuilder(title, 75f, 40, Color.black);
			titleLabel.Name = "Title";
			labelList.Add(titleLabel);
		}
		// With a title, the message moves down to y 5 and is 100 high, so it fits under the title.
		// Without a title, it sits at y 20 and is 150 high.
		labelList.Add(CreateLabelBuilder(message, title != null ? 5f : 20f, title != null ? 100 : 150, Color.black));
		CreateCommonClosePopup(labelList, closeAction, mask);
	}

	/// <summary>The caller's labels, placed on the popup's background.</summary>
	public static void CreateCommonClosePopup(IList<IVFGameObjectBuilder> labelList, Action closeAction, IVFSprite mask)
	{
		// This gives one brown button, centred at x 0, with the text key "common_button_close".
		CreatePopup(mask, labelList, (PopupDepth.OKButton, "common_button_close", PopUpAtlas.ButtonPopupBrown, 0f, closeAction));
	}

	/// <summary>The message and the two button texts are external text keys.</summary>
	public static void CreateCommonYesNoCharmRightPopup(string messageKey, string yesKey, string noKey, Action yesAction, Action noAction, IVFSprite mask = null)
	{
		// The charm's depth is ButtonLabel + 1 = 9, which puts it above every other popup widget.
		// Its pivot is set to Top, so 134, 142 places its top edge.
		var contents = new List<IVFGameObjectBuilder>
		{
			CreateLabelBuilder(SingletonBehaviour<ExternalTextController>.Instance.GetText(messageKey), 20f, 150, Color.black),
			new VFGameObjectBuilder(gameObject => gameObject.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Top)
			{
				Name = "Charm",
				Depth = (int)PopupDepth.ButtonLabel + 1,
				Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
				Position = new VFPosition(134f, 142f),
				Animation = new CharmRightAnimation()
			}
		};
		// Yes is the red button at x -80 and No is the brown one at x 80. Both sit on the same
		// row.
		CreatePopup(mask, contents,
			(PopupDepth.OKButton, yesKey, PopUpAtlas.ButtonPopupRed, -80f, yesAction),
			(PopupDepth.NGButton, noKey, PopUpAtlas.ButtonPopupBrown, 80f, noAction));
	}

	public static void CreateCommonAlertPopup(IVFMessage message, Action closeAction, IVFSprite mask)
	{
		CreateAlertPopup(message, Color.black, closeAction, mask);
	}

	/// <summary>The message in the given colour; Close only closes.</summary>
	public static void CreateCommonAlertPopup(IVFMessage message, Color color)
	{
		// With a null action, Close only closes the popup. A null mask gives the common mask
		// sprite.
		CreateAlertPopup(message, color, null, null);
	}

	private static void CreateAlertPopup(IVFMessage message, Color color, Action closeAction, IVFSprite mask)
	{
		// The caution icon sits at depth Line (2), above the background and at y 82. The message
		// sits below it at y 2.
		var contents = new List<IVFGameObjectBuilder>
		{
			new VFGameObjectBuilder { Name = "Icon", Depth = (int)PopupDepth.Line, Sprite = PopUpAtlas.IconCaution, LocalPosition = new VFPosition(0f, 82f) },
			CreateLabelBuilder(message.Message, 2f, 110, color)
		};
		CreatePopup(mask, contents, (PopupDepth.OKButton, "common_button_close", PopUpAtlas.ButtonPopupBrown, 0f, closeAction));
	}

	/// <summary>
	/// Every label shares width 296, font size 20 and centre alignment. ShrinkContent shrinks long
	/// text to fit the label's box.
	/// </summary>
	private static LabelBuilder CreateLabelBuilder(string text, float y, int height, Color color)
	{
		return new LabelBuilder
		{
			NameAndDepth = PopupDepth.Label,
			Text = text,
			LocalPosition = new VFPosition(0f, y),
			Width = (int)TextWidth,
			Height = height,
			FontSize = 20,
			FontColor = color,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private static void CreatePopup(IVFSprite mask, IEnumerable<IVFGameObjectBuilder> contents,
		params (PopupDepth depth, string textKey, IVFSprite sprite, float x, Action action)[] buttons)
	{
		// Each button's OnClick and the panel's IsDestroy capture this flag, so a tap on any
		// button ends the popup.
		bool isClosed = false;
		// The background sits at y 50 and carries the contents and buttons as children, so their
		// positions are relative to it.
		var background = new VFGameObjectBuilder
		{
			NameAndDepth = PopupDepth.Background,
			Sprite = PopUpAtlas.BgPopupSmall,
			LocalPosition = new VFPosition(0f, 50f),
			Animation = new PopupAnimation()
		};
		background.Children.AddRange(contents);
		foreach (var button in buttons)
		{
			var action = button.action;
			var buttonBuilder = new ButtonBuilder
			{
				NameAndDepth = button.depth,
				Sprite = button.sprite,
				ExternalTextKey = button.textKey,
				FontSize = 18,
				Width = 128,
				LocalPosition = new VFPosition(button.x, -160f),
				SE = ResourceSE.SE_01,
				OnClick = () =>
				{
					// The flag is set before the action runs, so the popup is marked closed even
					// when the action opens another popup.
					isClosed = true;
					// A null action just closes the popup.
					if (action != null) action();
				}
			};
			buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
			background.Children.Add(buttonBuilder);
		}

		// The panel uses PopupControl depth (5001), which places it above the scene, the header
		// and semi-popups.
		var panel = new VFPanelBuilder { NameAndDepth = NewPanelDepth.PopupControl };
		// The mask is a sliced sprite stretched to 640 x 1136. Its box collider takes the taps, so
		// the screen behind cannot be used while the popup is open.
		panel.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = PopupDepth.Mask,
			Sprite = mask ?? PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
			HasBoxCollider = true
		});
		panel.Children.Add(background);
		panel.IsDestroy += () => isClosed;
		panel.Create();
	}
}
