using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

// The pieces a tutorial step shows (see TutorialDto): each is a panel of its own above every
// screen and popup, the masks lowest and the OK popup on top.

/// <summary>The tutorial's panels: names and depths.</summary>
public enum TutorialDepth
{
	TutorialMask = NewPanelDepth.TutorialMask,
	TutorialProxyButton,
	TutorialArrow,
	TutorialEffect,
	TutorialPopup,
}

/// <summary>The tutorial's message popup: a backdrop that takes every tap, the text and one button.</summary>
public static class TutorialPopupBuildHelper
{
	const int Width = 560;
	const int DefaultHeight = 320;

	/// <summary>
	/// The popup closes when its button is tapped, then okAction runs. A null position is the
	/// screen's centre, a height of 0 the default; a null mask is the common dark backdrop and a
	/// null button message "OK".
	/// </summary>
	public static void CreateTutorialOKPopup(VFPosition? position, int height, IVFMessage message, int fontSize, Action okAction, int spacingY, IVFTexture mask, IVFMessage buttonMessage = null)
	{
		if (height <= 0) height = DefaultHeight;
		bool isClosed = false;

		var panel = new VFPanelBuilder { NameAndDepth = TutorialDepth.TutorialPopup };
		panel.IsDestroy += () => isClosed;

		var maskBuilder = new VFGameObjectBuilder
		{
			NameAndDepth = PopupDepth.Mask,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
			HasBoxCollider = true,
		};
		if (mask != null) maskBuilder.Texture = mask;
		else maskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
		panel.Children.Add(maskBuilder);

		var background = new VFGameObjectBuilder
		{
			NameAndDepth = PopupDepth.Background,
			Sprite = PopUpAtlas.BgPopupSmall,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = Width,
			Height = height,
			LocalPosition = position ?? new VFPosition(0f, 0f),
			Animation = new PopupAnimation(),
		};
		background.Children.Add(new LabelBuilder
		{
			NameAndDepth = PopupDepth.Label,
			Message = message,
			FontSize = fontSize,
			SpacingY = spacingY,
			FontColor = Color.black,
			Width = Width - 80,
			Height = height - 140,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent,
			LocalPosition = new VFPosition(0f, 30f),
		});
		var button = new ButtonBuilder
		{
			NameAndDepth = PopupDepth.OKButton,
			Sprite = PopUpAtlas.ButtonPopupRed,
			ButtonText = buttonMessage != null ? buttonMessage.Message : "OK",
			LocalPosition = new VFPosition(0f, -height / 2f + 60f),
			SE = ResourceSE.SE_01,
		};
		button.AddSetting += ButtonUtility.PressedScaleUpEffect;
		button.OnClick += () =>
		{
			isClosed = true;
			if (okAction != null) okAction();
		};
		background.Children.Add(button);
		panel.Children.Add(background);
		panel.Create();
	}
}

/// <summary>The finger pointing at what to tap next; one at a time.</summary>
public static class TutorialArrowBuildHelper
{
	static GameObject Panel;

	public static void Create(FingerDto fingerDto)
	{
		Destroy();
		var panel = new VFPanelBuilder { NameAndDepth = TutorialDepth.TutorialArrow };
		panel.Children.Add(FingerBuildHelper.CreateBuilder(fingerDto));
		Panel = panel.Create();
	}

	public static void Destroy()
	{
		if (Panel != null) UnityEngine.Object.Destroy(Panel);
		Panel = null;
	}
}

/// <summary>The step's picture (EffectPic), shown until it is tapped.</summary>
public static class TutorialEffectBuildHelper
{
	enum Depth
	{
		Effect,
	}

	public static void Create(TutorialDto dto)
	{
		bool isClosed = false;
		var panel = new VFPanelBuilder { NameAndDepth = TutorialDepth.TutorialEffect };
		panel.IsDestroy += () => isClosed;
		panel.Children.Add(new VFButtonBuilder
		{
			NameAndDepth = Depth.Effect,
			Texture = dto.EffectPic,
			LocalPosition = dto.DialogPosition,
			Animation = new PopupAnimation(),
			OnClick = () => isClosed = true,
		});
		panel.Create();
	}
}

/// <summary>The rectangles that take taps away from the screen below; one set at a time.</summary>
public static class TutorialMaskBuildHelper
{
	enum Depth
	{
		Mask,
	}

	static GameObject Panel;

	public static void Create(List<TutorialMaskDto> maskList)
	{
		Destroy();
		var panel = new VFPanelBuilder { NameAndDepth = TutorialDepth.TutorialMask };
		foreach (var mask in maskList)
		{
			panel.Children.Add(new VFGameObjectBuilder
			{
				NameAndDepth = Depth.Mask,
				Sprite = PopUpAtlas.CommonMaskBackground,
				SpriteType = UIBasicSprite.Type.Sliced,
				Width = mask.MaskWidth,
				Height = mask.MaskHeight,
				LocalPosition = mask.MaskPosition,
				HasBoxCollider = true,
			});
		}
		Panel = panel.Create();
	}

	public static void Destroy()
	{
		if (Panel != null) UnityEngine.Object.Destroy(Panel);
		Panel = null;
	}
}

/// <summary>
/// A clear button above the masks at ProxyButtonPosition, standing in for the screen's own
/// button there: a tap runs the step's OnClickAction and removes it.
/// </summary>
public static class TutorialProxyButtonBuildHelper
{
	const int Width = 240;
	const int Height = 80;

	enum Depth
	{
		ProxyButton,
	}

	public static void Create(TutorialDto dto)
	{
		bool isTapped = false;
		var panel = new VFPanelBuilder { NameAndDepth = TutorialDepth.TutorialProxyButton };
		panel.IsDestroy += () => isTapped;
		panel.Children.Add(new VFButtonBuilder
		{
			NameAndDepth = Depth.ProxyButton,
			Width = Width,
			Height = Height,
			LocalPosition = dto.ProxyButtonPosition,
			OnClick = () =>
			{
				isTapped = true;
				if (dto.OnClickAction != null) dto.OnClickAction();
			},
		});
		panel.Create();
	}
}
