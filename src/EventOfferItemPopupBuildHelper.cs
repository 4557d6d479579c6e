/*
 * Builds the popup where the player picks how many units of one recovery item to use. CreatePanel
 * stores the item and an optional callback in static fields, then builds a mask and a middle-sized
 * background. The background holds a prompt naming the item and one button per use count, from 1
 * up to the stamina maximum. A button is enabled only if its recovery fits under the cap and
 * enough items are held. Clicking one records the count and opens the confirm popup. The close
 * button returns to the recovery popup. Each click sets the shared IsDestroy flag.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class EventOfferItemPopupBuildHelper
{
    /// <summary>
    /// Cleared by CreatePanel, read by the panel's IsDestroy lambda, and set by every button click.
    /// </summary>
    private static bool IsDestroy;
    /// <summary>
    /// A single item, despite the name. A null argument leaves the item from an earlier call in
    /// place.
    /// </summary>
    private static EventOfferStaminaRecoverItemList staminaRecoverItemList;
    /// <summary>
    /// Replaced on every call, null included, and handed to the confirm and recovery popups.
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

    public static IVFGameObjectBuilder CreatePanel(EventOfferStaminaRecoverItemList list, Action callback = null)
    {
        // Without this reset the flag would still be true from the last click, and the new panel's
        // check would read true at once.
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
        // Built first so the buttons can be appended in a loop afterwards.
        var background = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupMiddle,
            LocalPosition = new VFPosition(0f, 50.0f, 0.0f),
            Animation = new PopupAnimation(),
            // 「XX」のXXを回復アイテムAで置き換え
            Children = { CreateMessage(staminaRecoverItemList) },
        };

        // 回復ボタン
        for (var i = 0; i < SessionManager.EventCommon.recover_event_battle_stamina_max; i++)
        {
            // Loop index i gives use count i + 1. With a maximum of 5 there are five buttons, at y
            // 70, 10, -50, -110 and -170, all above the close button at -287.
            var position = new VFPosition(0f, 70f + i * -60f, 0f);
            background.Children.Add(CreateItemButton(position, staminaRecoverItemList, i + 1));
        }

        background.Children.Add(CreateCloseButton());
        background.Children.Add(CreateCharmObject());

        return background;
    }

    #endregion

    //--------------------------------------------------------------------

    #region メッセージ

    private static IVFGameObjectBuilder CreateMessage(EventOfferStaminaRecoverItemList itemData)
    {
        // The item's name fills the prompt's single placeholder.
        return new LabelBuilder
        {
            NameAndDepth = Depth.Message,
            LocalPosition = new VFPosition(0f, 140f, 0f),
            Text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_select_use_item_number"), itemData.name),
            Height = 50,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };
    }

    #endregion

    private static IVFGameObjectBuilder CreateItemButton(VFPosition position, EventOfferStaminaRecoverItemList itemData, int itemUseCnt)
    {
        // Both the total recovery and the held count must fit. With a maximum of 5, stamina 1 and
        // recover_count 2, the room is 4, so counts 1 (2) and 2 (4) pass and count 3 (6) fails.
        // Holding only one item would also disable count 2. The flag is fixed at build time.
        bool enableFlag;
        if ((SessionManager.EventCommon.recover_event_battle_stamina_max - SessionManager.EventCommon.event_battle_stamina >= itemData.recover_count * itemUseCnt) &&
            (itemData.item_count >= itemUseCnt))
        {
            enableFlag = true;
        }
        else
        {
            enableFlag = false;
        }

        // A gold sprite, where the coin popup uses red, marks these as item buttons.
        return new ButtonBuilder
        {
            NameAndDepth = Depth.ExchangeShopButton,
            Sprite = CommonAtlas.RectMiddleGold,
            LocalPosition = position,
            // ボタン
            Height = 54,
            Width = 244,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            // 「{0}を{1}個使って{2}回復する」
            ButtonText = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_consume_item_count"), itemData.name, itemUseCnt, itemData.recover_count * itemUseCnt),
            LabelPosition = new VFPosition(-5f, -1f, 0),
            FontSize = 18,
            IsEnabled = () => enableFlag,
            OnClick = () => 
            {
                IsDestroy = true;
                // The count is stored in the session and also passed directly to the confirm
                // popup.
                SessionManager.EventOfferStaminaRecovery.use_item_count = itemUseCnt;
                // 「{0}個使いますか？」の画面へ
                EventOfferStaminaRecoveryConfirmPopupBuilder.CreatePanel(itemData, callBack, itemUseCnt).Create();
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
        // Same position and return path as the coin popup's close button. The callback goes back
        // to the recovery popup.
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
        // After creation the charm's UIWidget pivot becomes Top, so Position sets its top edge.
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
