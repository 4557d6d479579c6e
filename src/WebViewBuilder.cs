using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The game's web page popup: the page at Url in a frame with a close button, above every other
/// popup. Size 0 is the tall frame, 1 the shorter one. The device's web view is not part of this
/// project: the frame fetches the page and shows its address, or the failure message when the page
/// cannot be had.
/// </summary>
public class WebViewBuilder : VFPanelBuilder
{
	static readonly int[] Heights = { 900, 700 };
	const int Width = 600;

	enum WebViewDepth
	{
		Mask,
		Background,
		WebView,
		CloseButton,
	}

	bool IsClosed;

	public string Url { get; set; }

	public WebViewBuilder(int size)
	{
		Name = "WebViewPopup";
		Depth = (int)NewPanelDepth.PopupForeground + 1;
		IsDestroy += () => IsClosed;
		int height = Heights[size];

		Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = WebViewDepth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
			HasBoxCollider = true,
		});
		var background = new VFGameObjectBuilder
		{
			NameAndDepth = WebViewDepth.Background,
			Sprite = PopUpAtlas.BgPopupWebView,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = Width,
			Height = height,
			Animation = new PopupAnimation(),
		};
		var page = new LabelBuilder
		{
			NameAndDepth = WebViewDepth.WebView,
			Width = Width - 60,
			Height = height - 160,
			FontColor = Color.black,
			Overflow = UILabel.Overflow.ShrinkContent,
			LocalPosition = new VFPosition(0f, 40f),
		};
		page.AddSetting += gameObject => VFSceneManager.SceneController.StartCoroutine(Load(gameObject.GetComponent<UILabel>()));
		background.Children.Add(page);
		var close = new ButtonBuilder
		{
			NameAndDepth = WebViewDepth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupBrown,
			ExternalTextKey = "common_button_close",
			LocalPosition = new VFPosition(0f, -height / 2f + 60f),
			SE = ResourceSE.SE_02,
			OnClick = () => IsClosed = true,
		};
		close.AddSetting += ButtonUtility.PressedScaleUpEffect;
		background.Children.Add(close);
		Children.Add(background);
	}

	IEnumerator Load(UILabel label)
	{
		label.text = Url;
		var page = new WWW(Url);
		yield return page;
		if (label != null && !string.IsNullOrEmpty(page.error)) label.text = Message.WebViewDisplayFailed.Message;
	}
}
