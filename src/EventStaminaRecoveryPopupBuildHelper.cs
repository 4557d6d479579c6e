/*
 * Builds the popup that lists the event stamina recovery options and sends a choice on to the
 * confirmation popup or the exchange-coin alert. CreatePanel stores the list in
 * SessionManager.EventStaminaRecovery and the callback in a static field. CreateBackground then
 * adds one button per list entry. Choosing an available option writes its id and recover_count
 * into the session before opening EventStaminaRecoveryConfirmPopupBuilder, which reads them later.
 * Every click handler sets IsDestroy to true, and that is the value the panel's IsDestroy hook
 * reports.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 文字どおり消費スタミナを回復するためのポップアップ
/// </summary>
public class EventStaminaRecoveryPopupBuildHelper
{

    private static bool IsDestroy;

    /// <summary>
    /// Each member is passed as NameAndDepth. Every recovery button shares StaminaSmallButton, and
    /// Popup is set to 10000, apart from the implicit 0 to 12 sequence.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        AlertIcon,
        AlertMessage,
        StaminaSmallButton,
        StaminaMiddleButton,
        StaminaLargeButton,
        StaminaButtonLabel,
        UseExchangeButton,
        UseExchangeButtonLabel,
        CloseButton,
        CloseButtonLabel,
        Charm,
        Popup = 10000
    }

    /// <summary>
    /// CreatePanel stores this and forwards it to the confirmation popup. The close button does not
    /// invoke it.
    /// </summary>
    public static System.Action callBack;
    /// <summary>
    /// A null list clears the session list and returns null instead of a builder, so callers that
    /// call Create on the result must pass a non-null list. Otherwise the list replaces the session
    /// copy, which the confirm popup's no button and the coin alert read back.
    /// </summary>
    public static IVFGameObjectBuilder CreatePanel(List<EventRoutineStaminaRecoverItemList> list, System.Action callback = null)
    {
        IsDestroy = false;
        SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList = null;
        if (list == null)
        {
            return null;
        }
        SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList = list;
        callBack = callback;

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = NewPanelDepth.PopupControl;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateBackground());
        panelBuilder.IsDestroy += () => IsDestroy;
        return panelBuilder;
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

    static VFGameObjectBuilder CreateBackground()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = PopUpAtlas.BgStaimnaPopup;
        builder.LocalPosition = new VFPosition(0, 25, 0);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateAlertIcon());
        builder.Children.Add(CreateAlertMessage());
        // There is one button per entry, in list order. An empty list yields only the icon,
        // message, close button and charm.
        for (int i = 0; i < SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList.Count; i++)
        {
            EventRoutineStaminaRecoverItemList item = SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList[i];
            builder.Children.Add(CreateStaminaButton(item, i));
        }
        builder.Children.Add(CreateCloseButton());
        builder.Children.Add(CreateCharmObject());

        return builder;
    }

    static VFGameObjectBuilder CreateAlertIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.AlertIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(1.8f, 166f, 0)
        };
    }

    static VFLabelBuilder CreateAlertMessage()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.AlertMessage,
            LocalPosition = new VFPosition(0, 70, 0),
            Message = new VFMessage(ExternalTextController.Instance.GetText("event_stamina_recovery_choice")),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };
    }

    static IVFGameObjectBuilder CreateStaminaButton(EventRoutineStaminaRecoverItemList itemData, int number)
    {
        var builder = new ButtonBuilder();
        builder.NameAndDepth = Depth.StaminaSmallButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        // Buttons stack downward 55 units apart, starting at y = -25: index 0 sits at -25, 1 at
        // -80 and 2 at -135.
        builder.LocalPosition = new VFPosition(5f, -55f * number - 25, 0);
        builder.Width = 260;
        builder.FontSize = 14;
        builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.SE = ResourceSE.SE_01;

        // Id 0 is the exchange-coin option, drawn as a taller red button with a larger font.
        if (itemData.m_event_routine_stamina_recover_item_id == 0)
        {
            builder.ButtonText = ExternalTextController.Instance.GetText("event_stamina_recovery_use_exchange_coin");
            builder.Sprite = CommonAtlas.RectMiddleRed;
            builder.Height = 54;
            builder.FontSize = 18;
            // Coin sufficiency is checked once, when the popup is built, so the handler attached
            // here stays the same even if coin_count changes while the popup is open. With too few
            // coins, the click opens the coin alert instead of the confirmation.
            if (SessionManager.Common.coin_count < SessionManager.EventStaminaRecovery.recovery_coin_number)
            {
                builder.OnClick += () =>
                {
                    IsDestroy = true;
                    EventExchangeCoinAlertPopupBuildHelper.CreatePanel(SessionManager.EventStaminaRecovery.eventRoutineStaminaRecoverItemList).Create();
                };
            }
            else
            {
                builder.OnClick += () =>
                {
                    IsDestroy = true;
                    // The id and recover_count are stored before the confirm popup is created,
                    // because its completion label reads recover_count from the session.
                    SessionManager.EventStaminaRecovery.m_event_routine_stamina_recover_item_id = itemData.m_event_routine_stamina_recover_item_id;
                    SessionManager.EventStaminaRecovery.recover_count = itemData.recover_count;
                    EventStaminaRecoveryConfirmPopupBuilder.CreatePanel(itemData, callBack).Create();
                };
            }
        }
        else
        {
            builder.ButtonText = string.Format(ExternalTextController.Instance.GetText("event_stamina_recovery_use_drink"), itemData.name);
            builder.Sprite = CommonAtlas.RectSmallGold;
            // Items with a count of zero or less get a disabled button and no click handler.
            if (itemData.item_count <= 0)
            {
                builder.IsEnabled += () => false;
            }
            else
            {
                builder.OnClick += () =>
                {
                    IsDestroy = true;
                    SessionManager.EventStaminaRecovery.m_event_routine_stamina_recover_item_id = itemData.m_event_routine_stamina_recover_item_id;
                    SessionManager.EventStaminaRecovery.recover_count = itemData.recover_count;
                    EventStaminaRecoveryConfirmPopupBuilder.CreatePanel(itemData, callBack).Create();
                };
                builder.IsEnabled += () => true;
            }
        }

        return builder;
    }

    static VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupBrown;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 128;
        builder.LocalPosition = new VFPosition(2f, -276f, 0f);
        builder.Children.Add(CreateCloseButtonLabel());
        builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.SE = ResourceSE.SE_01;
        // Closing only sets the flag; callBack is not run.
        builder.OnClick += () =>
        {
            IsDestroy = true;
        };
        return builder;
    }

    static VFLabelBuilder CreateCloseButtonLabel()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.CloseButtonLabel,
            Message = new VFMessage(ExternalTextController.Instance.GetText("common_button_close")),
            Height = 67,
            Width = 153,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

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
            Position = new VFPosition(134f, 244f, 0),
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// A linear search returns the first entry whose id matches itemId, or null when none matches
    /// or the list is empty.
    /// </summary>
    static EventRoutineStaminaRecoverItemList CheckItem(int itemId, List<EventRoutineStaminaRecoverItemList> itemList){
        for (int i = 0; itemList.Count > i; i++){
            if (itemList[i].m_event_routine_stamina_recover_item_id == itemId){
                return itemList[i];
            }
        }
        return null;
    }
}
