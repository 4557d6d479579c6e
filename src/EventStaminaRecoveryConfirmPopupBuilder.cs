/*
 * Builds the confirmation popup for a chosen stamina recovery option. On confirmation it sends the
 * recovery request and turns the returned status into a follow-up popup. CreatePanel stores the
 * chosen entry and the callback in static fields, then builds the mask and background. The
 * background's child builders read those fields straight away, so CreatePanel must run before any
 * of them. The yes button posts through EventStaminaRecoveryDao and, on success, resets the local
 * notification and shows a result popup built by CreateLabelList. The no button reopens the
 * selection popup with the list held in SessionManager.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventStaminaRecoveryConfirmPopupBuilder
{
    /// <summary>
    /// Every builder method below reads this static state, and each CreatePanel call overwrites it,
    /// so only one confirm popup's data is held at a time. IsDestroy is reset to false on creation
    /// and set to true by either button.
    /// </summary>
    private static bool IsDestroy;
    private static int ItemChoice;
    /// <summary>
    /// This is the entry chosen in the selection popup. An m_event_routine_stamina_recover_item_id
    /// of 0 marks the exchange-coin option, and any other id marks a held item.
    /// </summary>
    private static EventRoutineStaminaRecoverItemList staminaRecoverItem;
    private static EventStaminaRecoveryDto staminaRecoveryDto;
    /// <summary>
    /// This runs only after a successful recovery, when the result popup is closed. The no button
    /// also hands it back to the selection popup.
    /// </summary>
    private static System.Action callBack;

    /// <summary>
    /// Each member is passed as NameAndDepth for one widget, with implicit values from Mask = 0 to
    /// Charm = 9. The result popup's labels reuse ConfirmMessage, CountStaminaMessage and
    /// CountItemMessage.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        ConfirmMessage,
        CountStaminaMessage,
        CountItemMessage,
        ExecuteButton,
        ExecuteButtonLabel,
        ChancelButton,
        ChancelButtonLabel,
        Charm
    }

    /// <summary>
    /// The implicit values 0 to 3 are compared with the server's int recover_status. A status
    /// outside this range matches no case, so the click brings up no follow-up popup.
    /// </summary>
    enum RecoverMessage
    {
        RecoverFinished,
        NoExchangeCoin,
        NoItem,
        StaminaMax
    }

    /// <summary>
    /// itemData must be non-null, because CreateBackground builds its children at once and
    /// CreateConfirmMessage and CreateItemCountMessage read staminaRecoverItem's fields. The
    /// returned builder still has to be passed to Create by the caller.
    /// </summary>
    public static IVFGameObjectBuilder CreatePanel(EventRoutineStaminaRecoverItemList itemData, System.Action callback = null)
    {
        IsDestroy = false;
        staminaRecoverItem = null;
        if (itemData != null)
        {
            staminaRecoverItem = itemData;
        }
        callBack = callback;

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = NewPanelDepth.PopupControl;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground());
        // The lambda reads the static flag each time the hook is evaluated, not once here. Button
        // clicks that later set it to true are therefore what the hook reports.
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }

    static VFGameObjectBuilder CreateMask()
    {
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
    /// The children are built in this order while the background is constructed, and each one reads
    /// the static fields set by CreatePanel.
    /// </summary>
    static VFGameObjectBuilder CreateBackground()
    {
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

    static VFLabelBuilder CreateConfirmMessage()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ConfirmMessage,
            LocalScale = new Vector3(1f, 1f, 1f),
            LocalPosition = new VFPosition(-10, 52, 0),
            Message = new VFMessage(staminaRecoverItem.message),
            Height = 83,
            Width = 250,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };
    }

    static VFLabelBuilder CreateItemCountMessage()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountItemMessage;
        builder.LocalPosition = new VFPosition(0, -10, 0);
        // Id 0 is the exchange-coin option, so the count shown is the player's coin total from
        // SessionManager.Common. Any other id shows the item's own item_count before use; for
        // example, a drink with item_count 3 shows 3.
        if (staminaRecoverItem.m_event_routine_stamina_recover_item_id == 0)
        {
            builder.Message = new VFMessage(string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_item_count"), staminaRecoverItem.name, SessionManager.Common.coin_count));
        }
        else
        {
            builder.Message = new VFMessage(string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_item_count"), staminaRecoverItem.name, staminaRecoverItem.item_count));
        }

        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.MaxLine = 4;
        builder.FontColor = Color.black;
        return builder;
    }

    static VFButtonBuilder CreateRecoveryExecuteButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ExecuteButton;
        builder.Sprite = CommonAtlas.RectSmallRed;
        builder.LocalPosition = new VFPosition(71, -65, 0);
        builder.Width = 135;
        builder.Children.Add(CreateExecuteButtonLabel());
        builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.SE = ResourceSE.SE_01;
        // IsDestroy is set before the request is sent, so the panel is flagged whatever the
        // response turns out to be.
        builder.OnClick += () =>
                           {
                               IsDestroy = true;
                               new EventStaminaRecoveryDao((dto) =>
                                                                     {
                                                                         // A null dto ends the handler with no popup and no
                                                                         // callback.
                                                                         if (dto == null)
                                                                         {
                                                                             return;
                                                                         }

                                                                         // The dto is kept in a static field, and only its
                                                                         // recover_status is read here.
                                                                         staminaRecoveryDto = dto;

                                                                         switch (staminaRecoveryDto.recover_status)
                                                                         {
                                                                             // On success the local stamina notification is
                                                                             // cleared and set again, then the result popup is
                                                                             // shown. This is the only case that can reach
                                                                             // callBack.
                                                                             case (int)RecoverMessage.RecoverFinished:

                                                                                 //通知クリアーする
                                                                                 LocalPushHelper.CancelLocalPush(10);
                                                                                 //通知設定する
                                                                                 //規定回数以上なら通知を呼ばない
                                                                                 if (SessionManager.EventCommon.event_routine_stamina < SessionManager.EventCommon.recover_event_routine_stamina_max)
                                                                                 {
                                                                                     // The notification is rescheduled with id 10, the
                                                                                     // same id cancelled above, for when stamina would
                                                                                     // reach its maximum. With a maximum of 5, current
                                                                                     // stamina 2 and a recovery time of 600, the delay is
                                                                                     // (5 - 2) * 600 = 1800.
                                                                                     LocalPushHelper.ReserveLocalPush(Message.EventStaminaRecover.Message, (SessionManager.EventCommon.recover_event_routine_stamina_max - SessionManager.EventCommon.event_routine_stamina) * SessionManager.EventCommon.event_routine_stamina_recovery_time, 10);
                                                                                 }

                                                                                 // callBack runs when the result popup closes, and
                                                                                 // only if CreatePanel was given one.
                                                                                 PopupBuildHelper.CreateCommonClosePopup(CreateLabelList(), () =>
                                                                                                                                            {

                                                                                                                                                if (callBack != null)
                                                                                                                                                {
                                                                                                                                                    callBack();
                                                                                                                                                }
                                                                                                                                            }, PopUpAtlas.CommonMaskBackground);
                                                                                 break;
                                                                             case (int)RecoverMessage.NoExchangeCoin:
                                                                                 // With too few exchange coins, this opens the coin
                                                                                 // alert with the list stored in SessionManager.
                                                                                 // callBack is not invoked on this path or on the two
                                                                                 // below.
                                                                                 EventExchangeCoinAlertPopupBuildHelper.CreatePanel(SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList).Create();
                                                                                 break;
                                                                             case (int)RecoverMessage.NoItem:
                                                                                 // The two remaining failure statuses each show a
                                                                                 // text-only popup with no close action.
                                                                                 PopupBuildHelper.CreateCommonClosePopup(new VFMessage(ExternalTextController.Instance.GetText("event_stamina_recovery_not_item")), null, PopUpAtlas.CommonMaskBackground);
                                                                                 break;
                                                                             case (int)RecoverMessage.StaminaMax:
                                                                                 PopupBuildHelper.CreateCommonClosePopup(new VFMessage(ExternalTextController.Instance.GetText("event_stamina_recovery_not_recover")), null, PopUpAtlas.CommonMaskBackground);
                                                                                 break;
                                                                         }
                                                                     }).Execute();
                           };
        return builder;
    }

    static VFLabelBuilder CreateExecuteButtonLabel()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ExecuteButtonLabel,
            Message = new VFMessage(ExternalTextController.Instance.GetText("common_button_yes")),
            Height = 54,
            Width = 135,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

    /// <summary>
    /// This reopens the selection popup with the same session list and callBack. Cancelling
    /// therefore returns the player to the choice instead of ending the flow.
    /// </summary>
    static VFButtonBuilder CreateNoButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ChancelButton;
        builder.Sprite = CommonAtlas.RectSmallBlack;
        builder.LocalPosition = new VFPosition(-69, -65, 0);
        builder.Width = 135;
        builder.Children.Add(CreateCloseButtonLabel());
        builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += () =>
        {
            IsDestroy = true;
            EventStaminaRecoveryPopupBuildHelper.CreatePanel(SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList, callBack).Create();
        };
        return builder;
    }

    static VFLabelBuilder CreateCloseButtonLabel()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ChancelButtonLabel,
            Message = new VFMessage(ExternalTextController.Instance.GetText("common_button_no")),
            Height = 54,
            Width = 135,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

    /// <summary>
    /// These are the result popup's contents from top to bottom, at y 22, -25 and -65: the
    /// completion message, the current stamina and the remaining count.
    /// </summary>
    static System.Collections.Generic.IList<IVFGameObjectBuilder> CreateLabelList()
    {
        System.Collections.Generic.IList<IVFGameObjectBuilder> list = new System.Collections.Generic.List<IVFGameObjectBuilder>();

        list.Add(CreateRecoveryCompleteLabel());
        list.Add(CreateRecoveryCountLabel());
        list.Add(CreateRecoveryItemCountLabel());

        return list;
    }

    static VFLabelBuilder CreateRecoveryCompleteLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ConfirmMessage;
        builder.LocalPosition = new VFPosition(0, 22, 0);
        // The selection popup copies recover_count into SessionManager.EventStaminaRecovery before
        // this popup opens.
        string messageString = string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_execute"), SessionManager.EventStaminaRecovery.recover_count);
        builder.Message = new VFMessage(messageString);
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.MaxLine = 2;
        return builder;
    }

    static VFLabelBuilder CreateRecoveryCountLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountStaminaMessage;
        builder.LocalPosition = new VFPosition(0, -25, 0);
        // This is read when the result popup is built after the response, so it shows the stamina
        // value that SessionManager holds at that moment.
        string messageString = string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_stamina_count"), SessionManager.EventCommon.event_routine_stamina);
        builder.Message = new VFMessage(messageString);
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.MaxLine = 2;
        return builder;
    }

    static VFLabelBuilder CreateRecoveryItemCountLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountItemMessage;
        builder.LocalPosition = new VFPosition(0, -65, 0);
        // Held items show item_count - 1, the count after one is used, so 3 becomes 2. The coin
        // option shows coin_count as SessionManager holds it, with no adjustment.
        if (staminaRecoverItem.m_event_routine_stamina_recover_item_id == 0)
        {
            builder.Message = new VFMessage(string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_item_count"), staminaRecoverItem.name, SessionManager.Common.coin_count));
        }
        else
        {
            builder.Message = new VFMessage(string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_item_count"), staminaRecoverItem.name, staminaRecoverItem.item_count - 1));
        }
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.MaxLine = 2;
        return builder;
    }

    /// <summary>
    /// The init callback sets the widget pivot to Top, so Position (134, 140) places the charm by
    /// its top centre. Unlike the other children, this one sets Position instead of LocalPosition.
    /// </summary>
    static VFGameObjectBuilder CreateCharmObject()
    {
        return new VFGameObjectBuilder((GameObject gameObject) =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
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
