using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The footer at the bottom of the screen: a bar with the buttons that lead to the game's home
/// and to the event home. Hide() slides it down out of the screen.
/// </summary>
public static class FooterBuildHelper
{
	/// <summary>The footer of the screens outside the story part.</summary>
	public enum FooterType
	{
		NotStory,
	}

	public enum FooterButton
	{
		MyPage,
		Event,
	}

	private enum Depth
	{
		Background = 0,
		MyPageButton = 1,
		EventButton = 3,
	}

	/// <summary>Every footer button can be tapped.</summary>
	public static readonly Func<FooterButton, bool> AllButtonsEnableState = button => true;

	private const float SlideSpeed = 130f;

	private static bool IsHidden;

	/// <summary>
	/// enableState tells, for each button, whether it can be tapped now; isHidden starts the footer
	/// out of the screen.
	/// </summary>
	public static IVFPanelBuilder CreateFooterPanel(FooterType type, Func<FooterButton, bool> enableState, bool isHidden)
	{
		IsHidden = isHidden;
		float displayY = -ScreenUtil.DisplayTop + ScreenUtil.FooterHeight / 2f;
		float hiddenY = displayY - ScreenUtil.FooterHeight;
		float positionY = isHidden ? hiddenY : displayY;

		var background = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = FooterAtlas.Background,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = (int)ScreenUtil.DisplayWidth,
			Height = (int)ScreenUtil.FooterHeight,
			// Taps on the bar do not reach the screen under it.
			HasBoxCollider = true,
			Position = new VFPosition(0f, positionY),
			UpdatePosition = () =>
			{
				float step = Time.deltaTime * SlideSpeed;
				positionY = IsHidden ? Mathf.Max(hiddenY, positionY - step) : Mathf.Min(displayY, positionY + step);
				return new VFPosition(0f, positionY);
			}
		};
		background.Children.Add(CreateButtonBuilder(Depth.MyPageButton, FooterAtlas.MyPageButton, -160f, "footer_button_mypage",
			() => enableState(FooterButton.MyPage), () => Scene.MyPage.Move()));
		background.Children.Add(CreateButtonBuilder(Depth.EventButton, FooterAtlas.EventButton, 160f, "footer_button_event",
			() => enableState(FooterButton.Event), () => Scene.EventMypage.Move()));

		var panel = new VFPanelBuilder { NameAndDepth = NewPanelDepth.Footer };
		panel.Children.Add(background);
		return panel;
	}

	public static void Hide()
	{
		IsHidden = true;
	}

	private static IVFGameObjectBuilder CreateButtonBuilder(Depth depth, IVFSprite sprite, float x, string textKey, Func<bool> isEnabled, Action onClick)
	{
		var builder = new ButtonBuilder
		{
			NameAndDepth = depth,
			Sprite = sprite,
			ExternalTextKey = textKey,
			FontSize = 20,
			LocalPosition = new VFPosition(x, 0f),
			SE = ResourceSE.SE_01,
			OnClick = onClick,
			IsEnabled = isEnabled
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		return builder;
	}
}
