/*
 * Builds a modal popup that warns the player about event coins. It shows a caution icon, a message
 * filled with the current coin count and the coins a recovery needs, a button that opens the
 * exchange coin shop and a close button. CreatePanel resets the static destroy flag, keeps the
 * recovery item list, and assembles a mask plus an animated background whose children come from
 * the private factory methods. Either button sets IsDestroy to true, which the panel reads through
 * its IsDestroy callback. The close button then rebuilds the stamina recovery popup from the kept
 * list. Because both fields are static, a second CreatePanel call resets them for any panel still
 * open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventExchangeCoinAlertPopupBuildHelper
{
    /// <summary>
    /// Each value names one child of the popup and sets its depth through NameAndDepth.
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

    /// <summary>
    /// Polled by the panel through the lambda in CreatePanel. CreatePanel sets it to false, and
    /// either button click sets it to true.
    /// </summary>
    private static bool IsDestroy;
    /// <summary>
    /// Kept between calls so the close button can reopen the stamina recovery popup with the same
    /// items.
    /// </summary>
    private static List<EventRoutineStaminaRecoverItemList> staminaRecoverItemList;
    public static IVFGameObjectBuilder CreatePanel(List<EventRoutineStaminaRecoverItemList> list)
    {
        IsDestroy = false;
        // A null argument leaves the list from an earlier call in place, so the close button
        // reuses the last non-null list, or null if none was ever given.
        if (list != null)
        {
            staminaRecoverItemList = list;
        }
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
            Children =
            {
                CreateMask(),
                CreateBackground(),
            },
            IsDestroy = () =>
            {
                // Reads the static field on each call instead of capturing a copy, so a later
                // button click is seen by the panel.
                return IsDestroy;
            },
        };
    }

    /// <summary>
    /// Full-screen 480x853 sliced mask at the origin, drawn under everything else at depth 0.
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Height = 853,
            Width = 480,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private static VFGameObjectBuilder CreateBackground()
    {
        // Background sits 50 units above centre and carries the popup animation; all visible parts
        // are its children, so they move with it.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0f, 50f, 0f),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateAlertIcon(),
                CreateAlertMessage(),
                CreateExchangeShopButton(),
                CreateCloseButton(),
                CreateCharmObject(),
            },
        };
    }

    private static VFGameObjectBuilder CreateAlertIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AlertIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(0f, 82f, 0f),
        };
    }

    /// <summary>
    /// Text is looked up by key, and String.Format receives the player's coin count as argument 0
    /// and the session's recovery_coin_number as argument 1.
    /// </summary>
    private static VFLabelBuilder CreateAlertMessage()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.AlertMessage,
            LocalPosition = new VFPosition(0f, 2.2f, 0f),
            Message = new VFMessage(String.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_stamina_recovery_exchange_alert"), SessionManager.Common.coin_count, SessionManager.EventStaminaRecovery.recovery_coin_number)),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black,
        };
    }

    private static VFButtonBuilder CreateExchangeShopButton()
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.ExchangeShopButton,
            Sprite = CommonAtlas.RectMiddleRed,
            LocalPosition = new VFPosition(0f, -69f, 0f),
            Height = 54,
            Width = 244,
            Children =
            {
                CreateExchangeShopButtonLabel(),
            },
        };
        // The callback runs on the built object and adds the press-down scale effect.
        button.AddSetting += gameObject =>
        {
            // タップ時の押し込み演出を付ける
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        button.SE = ResourceSE.SE_01;
        // Raises the destroy flag so the panel goes away, then opens the exchange coin shop built
        // by ShopBuildHelper.
        button.OnClick += () =>
        {
            IsDestroy = true;
            new ShopBuildHelper().CreateExchangeCoinShop(false);
        };
        return button;
    }

    private static VFLabelBuilder CreateExchangeShopButtonLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ExchangeShopButtonLabel,
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_stamina_recovery_exchange_shop")),
            Height = 54,
            Width = 244,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white,
        };
    }

    /// <summary>
    /// The close button does not simply dismiss the popup: besides setting the destroy flag, it
    /// builds and shows the stamina recovery popup again from staminaRecoverItemList.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton()
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupBrown,
            Width = 128,
            LocalPosition = new VFPosition(0f, -160f, 0f),
            Children =
            {
                CreateCloseButtonLabel(),
            },
        };
        button.AddSetting += gameObject =>
        {
            // タップ時の押し込み演出を付ける
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        button.SE = ResourceSE.SE_01;
        button.OnClick += () =>
        {
            IsDestroy = true;
            // Create() is called on the returned builder to put the recovery popup on screen.
            EventStaminaRecoveryPopupBuildHelper.CreatePanel(staminaRecoverItemList).Create();
        };
        return button;
    }

    private static VFLabelBuilder CreateCloseButtonLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CloseButtonLabel,
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_close")),
            Height = 67,
            Width = 153,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white,
        };
    }

    /// <summary>
    /// The constructor callback runs on the created object, where the widget pivot is set to Top so
    /// the charm hangs from its top edge.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmObject()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            UIWidget charmWidget = gameObject.GetComponent<UIWidget>();
            charmWidget.pivot = UIWidget.Pivot.Top;
        })
        {
            // Placed with Position (134, 142) rather than LocalPosition like the other children,
            // and animated by CharmRightAnimation.
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = new VFPosition(134, 142, 0),
            Animation = new CharmRightAnimation(),
        };
    }
}
