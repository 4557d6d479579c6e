/*
 * Builds the popup where the player picks how many coins to spend on stamina recovery. CreatePanel
 * stores the recovery list and an optional callback in static fields, then builds a mask and a
 * middle-sized background. The background holds a prompt and one button per list entry, capped by
 * the stamina maximum. A button is enabled only if its recovery fits under the stamina cap.
 * Clicking one opens either the confirm popup, when coins suffice, or the coin alert popup, when
 * they do not. The close button returns to the recovery popup. Every exit sets the shared
 * IsDestroy flag so this panel goes away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventOfferExchangeCoinPopupBuildHelper
{
    /// <summary>
    /// Reset by CreatePanel, polled by the panel's IsDestroy lambda, and set to true by every
    /// button click.
    /// </summary>
    private static bool IsDestroy;
    /// <summary>
    /// CreateBackground iterates this field rather than CreatePanel's argument. A null argument
    /// therefore reuses the list from an earlier call.
    /// </summary>
    private static List<EventOfferStaminaRecoverItemList> staminaRecoverItemList;
    /// <summary>
    /// Overwritten on each CreatePanel call, even with null. It is passed on to the confirm popup
    /// and back to the recovery popup.
    /// </summary>
    private static Action callBack;

    private enum Depth
    {
        Mask = 0,
        Background = 1,
        AlertIcon = 2,
        Message = 3,
        ExchangeShopButton = 4,
        ExchangeShopButtonLabel = 5,
        CloseButton = 6,
        CloseButtonLabel = 7,
        Charm = 8,

        Popup = 10000,
    }

    //--------------------------------------------------------------------

    public static IVFGameObjectBuilder CreatePanel(List<EventOfferStaminaRecoverItemList> list, Action callback = null)
    {
        // Clears the true value left by the click that closed the previous instance.
        IsDestroy = false;
        if (list != null)
        {
            staminaRecoverItemList = list;
        }
        callBack = callback;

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
        // Built as a variable first, because the button count depends on the list and session data
        // and the buttons are added after construction.
        var background = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupMiddle,
            LocalPosition = new VFPosition(0f, 50.0f, 0.0f),
            Animation = new PopupAnimation(),
            // 「回復するスタミナを回復メダルで選択してください。」
            Children = { CreateMessage() },
        };

		// 回復ボタン
        for (var i = 0; i < SessionManager.EventCommon.recover_event_battle_stamina_max && i < staminaRecoverItemList.Count; i++)
        {
            // Buttons step down 60 units from y 70, so entries 0, 1 and 2 sit at 70, 10 and -50.
            var position = new VFPosition(0f, 70f + i * -60f, 0f);
            // Entry i drives button i; a list shorter than recover_event_battle_stamina_max gives
            // fewer buttons.
            background.Children.Add(CreateExchangeCoinButton(position, staminaRecoverItemList[i]));
        }

        // The close button and charm are added after the buttons.
        background.Children.Add(CreateCloseButton());
        background.Children.Add(CreateCharmObject());

        return background;
    }

    #endregion

    //--------------------------------------------------------------------

    #region メッセージ

    private static IVFGameObjectBuilder CreateMessage()
    {
        return new LabelBuilder
        {
            NameAndDepth = Depth.Message,
            LocalPosition = new VFPosition(0f, 140f, 0f),
            Text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_select_use_coin_number")),
            Height = 50,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };
    }

    #endregion

    //--------------------------------------------------------------------

    private static IVFGameObjectBuilder CreateExchangeCoinButton(VFPosition position, EventOfferStaminaRecoverItemList itemData)
    {
        // Room is the stamina maximum minus current stamina. With a maximum of 5 and stamina 2 the
        // room is 3, so a recover_count of 3 is enabled and 4 is not. The result is computed once
        // at build time, and IsEnabled returns that captured value.
        bool enableFlag;
        if (SessionManager.EventCommon.recover_event_battle_stamina_max - SessionManager.EventCommon.event_battle_stamina >= itemData.recover_count)
        {
            enableFlag = true;
        }
        else
        {
            enableFlag = false;
        }

        return new ButtonBuilder
        {
            NameAndDepth = Depth.ExchangeShopButton,
            Sprite = CommonAtlas.RectMiddleRed,
            LocalPosition = position,
            // ボタン
            Height = 54,
            Width = 244,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            ButtonText = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_consume_coin_count"), itemData.recover_count),
            LabelPosition = new VFPosition(-5f, -1f, 0),
            FontSize = 18,
            IsEnabled = () => enableFlag,
            OnClick = () => 
            {
                IsDestroy = true;
                // Stored so the alert popup's message can show how many coins this choice needs.
                SessionManager.EventOfferStaminaRecovery.use_exchange_coin_count = itemData.recover_count;
                // With 2 coins and a recover_count of 3 the check fails, so the alert opens.
                // Otherwise the confirm popup gets the item and the stored callback.
                if (SessionManager.Common.coin_count >= itemData.recover_count)
                {
                    EventOfferStaminaRecoveryConfirmPopupBuilder.CreatePanel(itemData, callBack).Create();
                }
                else 
                {
                    // コインが足りない
                    EventOfferExchangeCoinAlertPopupBuildHelper.CreatePanel(staminaRecoverItemList).Create();                   
                }
            },
        };
    }

    //--------------------------------------------------------------------

    #region 閉じるボタン

    /// <summary>
	/// 閉じるボタン
	/// </summary>
    private static VFButtonBuilder CreateCloseButton()
    {
        // At y -287, lower than in the alert popup, to fit the middle background below the
        // buttons.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupBrown,
            Width = 128,
            LocalPosition = new VFPosition(0f, -287f, 0f),
            Children = { CreateCloseButtonLabel() },
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = () => {
                // Reopens the recovery popup with the session's list and the same callback, so the
                // callback survives the round trip.
                IsDestroy = true;
                // 回復してもらう画面に戻る
                EventOfferStaminaRecoveryPopupBuildHelper.CreatePanel(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList, callBack).Create();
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
        // The delegate sets the charm's UIWidget pivot to Top once the object exists.
        return new VFGameObjectBuilder(gameObject => {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            // この位置はUIOffsetを考慮したLocalPosition
            Position = new VFPosition(136f, 262f, 0f),
            Animation = new CharmRightAnimation(),
        };
    }

    #endregion
}
