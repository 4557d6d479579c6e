/*
 * Builds the popup that asks the player to confirm an event-offer stamina recovery, either paid
 * with coins (item id 0) or with a chosen item. CreatePanel stores the item list, callback and use
 * count in static fields that every child builder reads while the tree is built, so it must run
 * before them. Yes closes the popup and sends the recovery request through
 * EventOfferStaminaRecoveryDao, then branches on recover_status to show a result popup with three
 * labels, a coin shortage alert or an error message. No closes it and reopens
 * EventOfferStaminaRecoveryPopupBuildHelper with the same callback. The public static
 * readyController must be assigned before a result that uses it arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントオファー用
/// スタミナ回復確認ポップアップビルド情報
/// 
/// Build情報を作成するクラスから
/// </summary>
public class EventOfferStaminaRecoveryConfirmPopupBuilder
{
    /// <summary>
    /// The completion labels built after a successful recovery reuse ConfirmMessage,
    /// CountStaminaMessage and CountItemMessage.
    /// </summary>
    private enum Depth
    {
        //背景マスク
        Mask = 0,
        //メイン背景
        Background = 1,
        //確認文
        ConfirmMessage = 2,
        //スタミナテキスト
        CountStaminaMessage = 3,
        //個数テキスト
        CountItemMessage = 4,
        //回復実行ボタン
        ExecuteButton = 5,
        //実行ボタン文言
        ExecuteButtonLabel = 6,
        //キャンセルボタン
        ChancelButton = 7,
        //キャンセルボタンの文言
        ChancelButtonLabel = 8,
        //ぱんぷす
        Charm = 9,
    }

    /// <summary>
    /// The implicit values 0 to 3 line up with the recover_status cases in the Yes button's switch.
    /// </summary>
    private enum RecoverMessage
    {
        //回復終了
        RecoverFinished,
        //コイン足りない
        NoExchangeCoin,
        //道具無し
        NoItem,
        //スタミナ最大値の時
        StaminaMax,
    }

    /// <summary>
    /// 破棄フラグ
    /// </summary>
    private static bool IsDestroy = false;

    /// <summary>
    /// 表示するアイテムの選択
    /// </summary>
    private static int ItemChoice = 0;

    /// <summary>
    /// 花指輪一覧
    /// </summary>
    private static EventOfferStaminaRecoverItemList staminaRecoverItem;

    /// <summary>
    /// アイテム回復Dto
    /// </summary>
    private static EventOfferStaminaRecoveryDto staminaRecoveryDto;

    /// <summary>
    /// Dereferenced in the result handlers, either to redraw the stamina view or to reset the view
    /// after an error.
    /// </summary>
    public static EventOfferBattle.EventBattleOfferReadyController readyController;

    /// <summary>
    /// コールバック
    /// </summary>
    private static Action callBack = null;

    /// <summary>
    /// アイテム数
    /// </summary>
    private static int? itemUseCount;

    /// <summary>
    /// ポップアップ作成
    /// </summary>
    /// <returns></returns>
    public static IVFGameObjectBuilder CreatePanel(EventOfferStaminaRecoverItemList data, Action callback = null, int? itemUseCnt = null)
    {
        // Clears a true value left over from the last popup; otherwise the new panel's destroy
        // check would pass immediately.
        IsDestroy = false;

        // A null argument keeps the list stored by an earlier call, so passing null only works
        // after some call has supplied data.
        if(data != null) {
            staminaRecoverItem = data;
        }
        callBack = callback;
        // A missing count becomes 1, so null gives 1 and 3 gives 3; from here on itemUseCount is
        // never null.
        itemUseCount = itemUseCnt ?? 1;


        VFPanelBuilder panel = new VFPanelBuilder();
        //ポップアップ
        panel.NameAndDepth = NewPanelDepth.PopupControl;
        //背景マスク
        panel.Children.Add(CreateMask());
        // 背景
        panel.Children.Add(CreateBackground());
        //破棄
        panel.IsDestroy = panel.IsDestroy + (() => IsDestroy);

        return panel;
    }

    /// <summary>
    /// 背景マスク
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateMask()
    {
         
        // A 480 by 853 sliced sprite centred on the panel, added before the background.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = 853,
            Width = 480,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// メイン背景
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateBackground()
    {

        // Children are positioned relative to this background, which is 50 units above the origin
        // and carries the popup animation.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0),
            Animation = new PopupAnimation(),
            Children =
                {
                    CreateConfirmMessage(),
                    CreateItemCountMessage(),
                    CreateRecoveryExecuteButton(),
                    CreateNoButton(),
                    CreateCharmObject()
                }
        };
    }
  
    /// <summary>
    /// 確認メッセージ
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateConfirmMessage()
    {
        // The text is assigned below according to whether this is a coin recovery or an item
        // recovery.
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.ConfirmMessage,
            LocalScale = new Vector3(1f,1f,1f),
            LocalPosition = new VFPosition(-10, 52, 0),
            Height = 83,
            Width = 250,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };

        // 花の指輪を使うか,ゴールド回復
        if (staminaRecoverItem.m_event_battle_stamina_recover_item_id == 0) {
            // Item id 0 means coin recovery, so only the recovery amount fills the text.
            builder.Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("recover_by_coin_popup_message"), staminaRecoverItem.recover_count));
        } else {
            // Fills in the item name, how many are used and the total recovered, recover_count
            // times itemUseCount; for example, 10 per item with 3 used gives 30.
            builder.Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("recover_by_item_popup_message"), staminaRecoverItem.name, itemUseCount, staminaRecoverItem.recover_count * itemUseCount));
        }

        return builder;
    }

    /// <summary>
    /// 所持数メッセージ
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateItemCountMessage()
    {
        // Both branches use the same text key and the item's name; coin recovery shows the
        // session's coin_count, and item recovery shows the item's own item_count before use.
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.CountItemMessage,
            LocalPosition = new VFPosition(0, -6, 0),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };

        //  花の指輪　か　コイン
        if (staminaRecoverItem.m_event_battle_stamina_recover_item_id == 0) {
            // コイン
            builder.Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_item_count"),
                                            staminaRecoverItem.name,
                                            SessionManager.Common.coin_count
                                            ));

        } else {
            // 花の指輪
            builder.Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_item_count"),
                                            staminaRecoverItem.name,
                                            staminaRecoverItem.item_count
                                            ));
        }

        return builder;
    }


 

    /// <summary>
    /// 回復ボタン
    /// </summary>
    /// <returns></returns>
    private static VFButtonBuilder CreateRecoveryExecuteButton()
    {

        // Placed to the right of centre at x 71, opposite the No button at x -69, both 135 wide.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.ExecuteButton,
            Sprite = CommonAtlas.RectSmallRed,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(71, -65, 0),
            Width = 135,
            Children =
                {
                    CreateExecuteButtonLabel()
                },
        };
        // AddSetting attaches the pressed scale-up effect to the created button.
        builder.AddSetting += it => ButtonUtility.PressedScaleUpEffect(it);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // The confirm popup is marked for closing before the request is sent, so it closes
            // whatever the response; any follow-up popup is created later in the callback.
            IsDestroy = true;
            // Execute starts the request; the lambda receives the response DTO when it returns.
            new EventOfferStaminaRecoveryDao(dto => {

                // With a null response, nothing further is shown and the confirm popup is already
                // closed.
                if (dto == null) {
                    return;
                }
                // Must be stored before CreateLabelList runs below, because the completion label
                // reads before_recover_event_offer_battle_stamina from it.
                staminaRecoveryDto = dto;

                // The status cases are 0 for recovered, 1 for not enough coins, 2 for no item and
                // 3 for stamina already at its limit; other values do nothing.
                switch (staminaRecoveryDto.recover_status) {
                    case 0: // スタミナ回復
                        // Local push 11 is cancelled first so that at most one reservation remains
                        // after a possible re-reservation below.
                        LocalPushHelper.CancelLocalPush(11);//プルプッシュ
                        // A new notification is only reserved while stamina is still below
                        // recover_event_battle_stamina_max.
                        if (SessionManager.EventCommon.event_battle_stamina < SessionManager.EventCommon.recover_event_battle_stamina_max) {
                            // Delay is max recovery time minus recovered points times the
                            // per-point time; for example, 3600 − (25 − 20) × 300 = 2100, with
                            // before_recover_event_offer_battle_stamina as 20 and 25 as the
                            // session stamina.
                            LocalPushHelper.ReserveLocalPush(Message.EventBattleOfferStaminaRecover.Message, SessionManager.EventCommon.max_event_battle_stamina_recovery_time - (SessionManager.EventCommon.event_battle_stamina - (int)staminaRecoveryDto.before_recover_event_offer_battle_stamina) * SessionManager.EventCommon.event_battle_stamina_recovery_time, 11);
                        }
                        // The three labels are built now from the stored DTO and the current
                        // session values.
                        PopupBuildHelper.CreateCommonClosePopup(CreateLabelList(), () => {
                            // With no callback, the default path redraws the battle offer screen;
                            // otherwise the caller's callback replaces that path entirely.
                            if(callBack == null) {
                                // The redraw flag is set before Init, then the ready controller
                                // refreshes its stamina display.
                                SessionManager.EventBattleOffer.isRedraw = true;
                                Scene.EventBattleOffer.Init();
                                readyController.SetViewOfferStamina();
                            } else {
                                callBack.Invoke();
                            }
                        }, PopUpAtlas.CommonMaskBackground);
                        break;
                    case 1: // コイン足りない
                        // The coin alert is built from the session's stamina recovery item list,
                        // not from the list stored in this class.
                        EventOfferExchangeCoinAlertPopupBuildHelper.CreatePanel(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList).Create();
                        break;
                    case 2: // アイテムなし
                        // After closing, readyController.SetView is called instead of the caller's
                        // callback.
                        PopupBuildHelper.CreateCommonClosePopup(new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_not_item")), () => {
                            readyController.SetView();
                        }, PopUpAtlas.CommonMaskBackground);
                        break;
                    case 3: // スタミナ最大でエラー
                        // Same handling as the missing-item case, only with a different message
                        // key.
                        PopupBuildHelper.CreateCommonClosePopup(new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_not_recover")), () => {
                            readyController.SetView();
                        }, PopUpAtlas.CommonMaskBackground);
                        break;
                    default:
                        break;
                }
            }).Execute();
        };
        return builder;
    }

    /// <summary>
    /// はいボタンラベル
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateExecuteButtonLabel()
    {
        // White one-line yes label, 135 by 54 to match its button.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ExecuteButtonLabel,
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_yes")),
            Height = 54,
            Width = 135,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

    /// <summary>
    /// いいえボタン
    /// </summary>
    /// <returns></returns>
    private static VFButtonBuilder CreateNoButton()
    {
        // A black button left of centre; it uses SE_02 rather than the SE_01 of the Yes button.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.ChancelButton,
            Sprite = CommonAtlas.RectSmallBlack,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(-69, -65, 0),
            Width = 135,
            Children =
                {
                    CreateCloseButtonLabel()
                },
        };
        builder.AddSetting += it => ButtonUtility.PressedScaleUpEffect(it);
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += () =>
        {
            // Closing this popup and opening the recovery selection popup happen together, and
            // callBack is passed on so it survives the round trip.
            IsDestroy = true;
            EventOfferStaminaRecoveryPopupBuildHelper.CreatePanel(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList, callBack).Create();
        };
        return builder;
    }

    /// <summary>
    /// いいえボタンラベル
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateCloseButtonLabel()
    {
        // White one-line no label, 135 by 54 to match its button.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ChancelButtonLabel,
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_no")),
            Height = 54,
            Width = 135,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

    /// <summary>
    /// 完了ラベル一覧
    /// </summary>
    /// <returns></returns>
    private static IList<IVFGameObjectBuilder> CreateLabelList()
    {
        // The labels go in top-to-bottom order: result message at y 35, stamina at -25, then item
        // count at -57.
        IList<IVFGameObjectBuilder> builder = new List<IVFGameObjectBuilder>();
        builder.Add(CreateRecoveryCompleteLabel());
        builder.Add(CreateRecoveryCountLabel());
        builder.Add(CreateRecoveryItemCountLabel());
        return builder;
    }

    /// <summary>
    /// 回復終了時ラベル
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateRecoveryCompleteLabel()
    {
        // Two lines at size 20 with 5 units of extra line spacing, larger than the count labels
        // below.
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.ConfirmMessage,
            LocalPosition = new VFPosition(0, 35, 0),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 2,
            SpacingY = 5,
        };

        // Amount recovered is session stamina minus the stamina before recovery; for example, 25 −
        // 20 gives 5.
        var staminaText = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_execute"), SessionManager.EventCommon.event_battle_stamina - ((int)staminaRecoveryDto.before_recover_event_offer_battle_stamina));

        builder.Message = new VFMessage(staminaText);



        return builder;
    }
    /// <summary>
    /// スタミナ
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateRecoveryCountLabel()
    {
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.CountStaminaMessage,
            LocalPosition = new VFPosition(0, -25, 0),
            Height = 32,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 16,
        };

        // Shows the session's event_battle_stamina as read when the label is built.
        var staminaText = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_stamina_count"), SessionManager.EventCommon.event_battle_stamina);
    
        builder.Message = new VFMessage(staminaText);

        return builder;
    }

    /// <summary>
    /// Shows what remains after use: coin recovery shows the session coin_count, and item recovery
    /// shows item_count minus itemUseCount (multiplication by 1 binds first), so 5 held and 2 used
    /// shows 3.
    /// </summary>
    private static VFLabelBuilder CreateRecoveryItemCountLabel()
    {
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.CountItemMessage,
            LocalPosition = new VFPosition(0, -57, 0),
            Height = 32,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 16,
        };

        // 花の指輪　か　コイン
        if (staminaRecoverItem.m_event_battle_stamina_recover_item_id == 0)
        {
            // コイン
            builder.Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_item_count"),
                                            staminaRecoverItem.name,
                                            SessionManager.Common.coin_count
                                            ));

        }
        else
        {
            // 花の指輪
            builder.Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_recovery_item_count"),
                                            staminaRecoverItem.name,
                                            staminaRecoverItem.item_count - 1 * itemUseCount
                                            ));
        }
        return builder;
    }

    /// <summary>
    /// Hangs from its top pivot at (134, 140) and plays the right-side charm animation.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmObject()
    {
        return new VFGameObjectBuilder(it =>
        {
            var widget = it.GetComponent<UIWidget>();
            // 向きの附属
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = new VFPosition(134, 140, 0),
            Animation = new CharmRightAnimation()
        };
    }
}
