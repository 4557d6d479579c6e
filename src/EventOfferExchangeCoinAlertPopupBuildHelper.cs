/*
 * Builds the "not enough coins" alert popup that the coin-selection popup opens when the player's
 * coins fall short of the chosen cost. CreatePanel returns a panel builder holding a full-screen
 * mask and a small background. The background carries a caution icon, a message showing current
 * and needed coins, an exchange-shop button, a close button and a decorative charm. A static
 * IsDestroy flag links the two: CreatePanel clears it, the panel polls it through its IsDestroy
 * delegate, and either button sets it before building the next screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventOfferExchangeCoinAlertPopupBuildHelper
{
    /// <summary>
    /// Static, so it outlives each panel. CreatePanel sets it to false, the panel's IsDestroy
    /// lambda reads it, and each button's OnClick sets it to true.
    /// </summary>
    private static bool IsDestroy;
    /// <summary>
    /// Replaced only when CreatePanel gets a non-null list, so a null argument keeps the list from
    /// an earlier call.
    /// </summary>
    private static List<EventOfferStaminaRecoverItemList> staminaRecoverItemList;

    /// <summary>
    /// Each child gets one of these as its NameAndDepth. The values rise in the order the layers
    /// stack, from the mask up to the charm.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        Background = 1,
        AlertIcon = 2,
        AlertMessage = 3,
        ExchangeShopButton = 4,
        ExchangeShopButtonLabel = 5,
        CloseButton = 6,
        CloseButtonLabel = 7,
        Charm = 8,

        Popup = 10000,
    }

    //--------------------------------------------------------------------

    public static IVFGameObjectBuilder CreatePanel(List<EventOfferStaminaRecoverItemList> list)
    {
        // The flag is still true from the click that closed the last popup. Without this reset,
        // the new panel's IsDestroy check would read true from the start.
        IsDestroy = false;
        if (list != null)
        {
            staminaRecoverItemList = list;
        }

        // The panel holds only the mask and the background. Every other widget nests under the
        // background, so it shares the background's PopupAnimation.
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
            Children =
            {
                CreateMask(),
                CreateBackground(),
            },
            IsDestroy = () => IsDestroy,
        };
    }

    //--------------------------------------------------------------------

    #region 黒幕

    private static VFGameObjectBuilder CreateMask()
    {
        // The sliced sprite is stretched to 480 by 853 so the mask covers the whole screen behind
        // the popup.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0f, 00.0f, 0.0f),
            Height = 853,
            Width = 480,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region 背景

    private static VFGameObjectBuilder CreateBackground()
    {
        // Uses the small popup background. Children are added in Depth order: icon, message,
        // exchange button, close button, charm.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0f, 50.0f, 0.0f),
            Animation = new PopupAnimation(),
            Children =
            {
				// 注意
                CreateAlertIcon(),
				// アラートメッセージ
                CreateAlertMessage(),
				// エクスチェンジボタン
                CreateExchangeShopButton(),
				// 閉じるボタン
                CreateCloseButton(),
				// 飾り
                CreateCharmObject()
            }
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region 注意アイコン

    /// <summary>
    /// 注意アイコン
    /// </summary>
    private static VFGameObjectBuilder CreateAlertIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AlertIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(0f, 82.0f, 0f),
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region アラートメッセージ

    private static VFLabelBuilder CreateAlertMessage()
    {
        // {0} is the player's current coin count and {1} is use_exchange_coin_count. The
        // coin-selection popup sets {1} to the chosen button's recover_count just before opening
        // this alert, so with 2 coins and a 3-coin choice the text shows 2 and 3.
        string tmpMessage = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_exchange_alert"),
                            SessionManager.Common.coin_count,
                            SessionManager.EventOfferStaminaRecovery.use_exchange_coin_count);

        // The 296 by 172 box allows up to four lines at size 18, room for the wrapped alert text.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.AlertMessage,
            LocalPosition = new VFPosition(0f, 2.2f, 0f),
            Message = new VFMessage(tmpMessage),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region エクスチェンジボタン

    private static VFButtonBuilder CreateExchangeShopButton()
    {
        // A red button centred 69 units below the background's middle, with its text supplied by a
        // child label of the same 54 by 244 size.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.ExchangeShopButton,
            Sprite = CommonAtlas.RectMiddleRed,
            LocalPosition = new VFPosition(0f, -69f, 0f),
            Height = 54,
            Width = 244,
            Children = { CreateExchangeShopButtonLabel() },
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = () => {
                // The flag is set before the shop is built, so this panel's IsDestroy check turns
                // true as the shop appears.
                IsDestroy = true;
                new ShopBuildHelper().CreateExchangeCoinShop(false);
            },
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region [エクスチェンジ]ラベル

    private static VFLabelBuilder CreateExchangeShopButtonLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ExchangeShopButtonLabel,
            Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_exchange_shop"))),
            Height = 54,
            Width = 244,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white,
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region 閉じるボタン

    /// <summary>
	/// 閉じるボタン
	/// </summary>
    private static VFButtonBuilder CreateCloseButton()
    {
        // Placed at y -160 to sit near the bottom edge of the small background. The width is set
        // but the height is left to the builder.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupBrown,
            Width = 128,
            LocalPosition = new VFPosition(0f, -160, 0f),
            Children = { CreateCloseButtonLabel() },
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = () => {
                // Reopens the recovery popup using SessionManager's list rather than this class's
                // field. No callback argument is passed here, unlike the close buttons of the
                // other two popups.
                IsDestroy = true;
				// 回復してもらう画面に戻る
                EventOfferStaminaRecoveryPopupBuildHelper.CreatePanel(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList).Create();
            },
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region [閉じる]ラベル

    private static VFLabelBuilder CreateCloseButtonLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CloseButtonLabel,
            Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_close"))),
            Height = 67,
            Width = 153,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white,
        };
    }

    #endregion

    //--------------------------------------------------------------------

    #region 飾り

    private static VFGameObjectBuilder CreateCharmObject()
    {
        // The delegate receives the created object and sets its UIWidget pivot to Top, so the
        // charm hangs down from its given point.
        return new VFGameObjectBuilder(gameObject => {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            // Uses Position rather than LocalPosition. The values 134, 142 fit the small
            // background, while the two larger popups place the charm at 136, 262.
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = new VFPosition(134f, 142f, 0f),
            Animation = new CharmRightAnimation(),
        };
    }

    #endregion
}
