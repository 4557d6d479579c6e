using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// The exchange coin shop, opened over the screen when coins run short: the player's coins and a
/// close button. Coins are sold through the app store, which is not here (nothing is paid for),
/// so the shop offers no packs.
/// </summary>
public class ShopBuildHelper
{
	private enum Depth
	{
		Mask,
		Background,
		TitleLabel,
		CoinLabel,
		CloseButton,
	}

	private bool isDestroy;

	/// <param name="fromShop">Whether the shop screen opened it; the event screens pass false.</param>
	public void CreateExchangeCoinShop(bool fromShop)
	{
		var panel = new VFPanelBuilder { NameAndDepth = NewPanelDepth.PopupBase };
		panel.IsDestroy += () => isDestroy;
		panel.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
		});
		panel.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgPopupMiddle,
			Animation = new PopupAnimation(),
			Children =
			{
				new LabelBuilder { NameAndDepth = Depth.TitleLabel, ExternalTextKey = "exchange_coin_shop_title", FontSize = 24, FontColor = Color.black, Width = 360, Height = 40, LocalPosition = new VFPosition(0f, 120f, 0f) },
				new LabelBuilder { NameAndDepth = Depth.CoinLabel, Text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("exchange_coin_shop_own_coin"), SessionManager.Common.coin_count), FontSize = 20, FontColor = Color.black, Width = 360, Height = 40 },
				new ButtonBuilder
				{
					NameAndDepth = Depth.CloseButton,
					Sprite = PopUpAtlas.ButtonPopupBrown,
					ExternalTextKey = "common_button_close",
					SE = ResourceSE.SE_02,
					LocalPosition = new VFPosition(0f, -120f, 0f),
					OnClick = () => isDestroy = true,
				},
			},
		});
		panel.Create();
	}
}
