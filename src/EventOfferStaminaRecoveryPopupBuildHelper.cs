/*
 * Builds the stamina recovery popup for event offer battles from a list of recovery options, and
 * routes each choice into a follow-up popup. CreatePanel stores the list in the session, and
 * CreateBackground reads it back to pick a button for each entry. Entries with item id 0 are
 * gathered for one coin exchange button, entries with recover_count 1 get an item button, and the
 * rest get stamina buttons stacked by index. Each choice click writes the chosen option into the
 * session's recovery fields, sets the static IsDestroy flag reported by the panel's predicate, and
 * opens the next popup with the stored callback. CheckItem finds an entry again by item id or coin
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventOfferStaminaRecoveryPopupBuildHelper
{
    /// <summary>
    /// Values run from Mask at 0 up to Charm at 14; Popup stands apart at 10000.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        Background,
        AlertIcon,
        AlertMessage,
        StaminaSmallButton,
        StaminaSmallButtonLabel,
        StaminaMiddleButton,
        StaminaMiddleButtonLabel,
        StaminaLargeButton,
        StaminaLargeButtonLabel,
        UseExchangeButton,
        UseExchangeButtonLabel,
        CloseButton,
        CloseButtonLabel,
        Charm,
        Popup = 10000
    }

    /// <summary>
    /// Static, so one flag is shared by every panel built here; CreatePanel resets it, and any
    /// click on a choice or the close button sets it.
    /// </summary>
    private static bool IsDestroy;
    private static EventOfferStaminaRecoverItemList staminaRecoverItem;
    /// <summary>
    /// Kept from CreatePanel and passed to whichever follow-up popup a button opens; the close
    /// button does not call it.
    /// </summary>
    public static System.Action callBack;

    /// <summary>
    /// Returns null for a null list, after clearing the session list, so callers must check the
    /// result. The session list must be set before the children are built, because CreateBackground
    /// reads it from there.
    /// </summary>
    public static IVFGameObjectBuilder CreatePanel(List<EventOfferStaminaRecoverItemList> list, System.Action callback = null)
    {
        IsDestroy = false;
        SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList = null;
        if (list == null) return null;
        SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList = list;
        callBack = callback;
        // The panel uses the shared popup-control depth; the mask and background are its only
        // direct children, and every button hangs under the background.
        var builder = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
        };
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground());
        // The predicate reads the static flag when invoked, not when registered, so it turns true
        // after any button sets IsDestroy.
        builder.IsDestroy += () =>
        {
            return
                IsDestroy;
        };

        return builder;
    }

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
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgStaimnaPopup,
            LocalPosition = new VFPosition(0f, 25f, 0f),
            Animation = new PopupAnimation(),
        };
        builder.Children.Add(CreateAlertIcon());
        builder.Children.Add(CreateAlertMessage());
        // Coin entries are collected instead of getting their own buttons; the exchange button is
        // added even if this list stays empty.
        List<EventOfferStaminaRecoverItemList> zeroList = new List<EventOfferStaminaRecoverItemList>();
        for (int index = 0; index < SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList.Count; index++)
        {
            // Id 0 is tested first, so a coin entry goes to the exchange list even when its
            // recover_count is 1.
            if (SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList[index].m_event_battle_stamina_recover_item_id == 0)
            {
                zeroList.Add(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList[index]);
            }
            else if (SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList[index].recover_count == 1)
            {
                builder.Children.Add(CreateUseItemButton(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList[index]));
            }
            else
            {
                // The whole-list index is passed on, so skipped coin and item entries still leave
                // a gap in the stack.
                builder.Children.Add(CreateStaminaButton(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList[index], index));
            }
        }
        builder.Children.Add(CreateUseExchangeButton(zeroList));
        builder.Children.Add(CreateCloseButton());
        builder.Children.Add(CreateCharmObject());

        return builder;
    }

    private static VFGameObjectBuilder CreateAlertIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AlertIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(1.8f, 166f, 0f),
        };
    }

    private static VFLabelBuilder CreateAlertMessage()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.AlertMessage,
            LocalPosition = new VFPosition(0f, 70f, 0f),
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_popup_title")),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black,
        };
    }

    /// <summary>
    /// Every stamina button uses the same depth and only the y position differs: -55 per index
    /// minus 25, so index 2 sits at -135.
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaButton(EventOfferStaminaRecoverItemList itemData, int number)
    {
        var builder = new ButtonBuilder
        {
          NameAndDepth = Depth.StaminaSmallButton,
          SpriteType = UIBasicSprite.Type.Sliced,
          LocalPosition = new VFPosition(5f, (-55 * number) - 25f, 0f),
          Width = 260,
          FontSize = 16,
       };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        builder.ButtonText = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_use_item"),itemData.name);
        builder.Sprite = CommonAtlas.RectSmallGold;

        // With no items held, the button is built disabled and gets no click handler.
        if (itemData.item_count <= 0)
        {
            builder.IsEnabled += () =>
            {
                return false;
            };
        }
        else
        {
            // Records a single item use with no coins, along with the recover amount, before the
            // confirm popup reads the session.
            builder.OnClick += () =>
            {
                IsDestroy = true;
                //m_event_offer_battle_stamina_recover_item_idで使用アイテムを受け取る
                Debug.Log(itemData.m_event_battle_stamina_recover_item_id);
                SessionManager.EventOfferStaminaRecovery.m_event_offer_battle_stamina_recover_item_id = itemData.m_event_battle_stamina_recover_item_id;
                SessionManager.EventOfferStaminaRecovery.recover_count = itemData.recover_count;
                //use_item_countとuse_exchange_coin_countを変更することでAPI側で変更できるようにする
                SessionManager.EventOfferStaminaRecovery.use_item_count = 1;
                SessionManager.EventOfferStaminaRecovery.use_exchange_coin_count = 0;
                EventOfferStaminaRecoveryConfirmPopupBuilder.CreatePanel(itemData, callBack).Create();
            };
            builder.IsEnabled += () =>
            {
                return true;
            };
        }

        return builder;
    }

    /// <summary>
    /// Built for an entry whose recover_count is 1, at a fixed position; it opens the item popup
    /// instead of the confirm popup.
    /// </summary>
    private static IVFGameObjectBuilder CreateUseItemButton(EventOfferStaminaRecoverItemList item)
    {
        var builder = new ButtonBuilder
        {
            NameAndDepth = Depth.UseExchangeButton,
            Sprite = CommonAtlas.RectSmallGold,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(5f, -22, 0f),
            Height = 54,
            Width = 260,
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        builder.ButtonText = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_stamina_use_item"),item.name);
        builder.LabelPosition = new VFPosition(-5f, -1f, 0f);
        builder.FontSize = 18;
        if (item.item_count <= 0)
        {
            builder.IsEnabled += () =>
            {
                return false;
            };
        }
        else
        {
            // Only the coin count and item id are written here; use_item_count and recover_count
            // keep whatever they held before.
            builder.OnClick += () =>
            {
                IsDestroy = true;
                SessionManager.EventOfferStaminaRecovery.use_exchange_coin_count = 0;
                SessionManager.EventOfferStaminaRecovery.m_event_offer_battle_stamina_recover_item_id = item.m_event_battle_stamina_recover_item_id;
                EventOfferItemPopupBuildHelper.CreatePanel(item, callBack).Create();
            };
            builder.IsEnabled += () =>
            {
                return true;
            };
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateUseExchangeButton(List<EventOfferStaminaRecoverItemList> list)
    {
        var builder = new ButtonBuilder
        {
            NameAndDepth = Depth.UseExchangeButton,
            Sprite = CommonAtlas.RectMiddleRed,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(5f, -190, 0f),
            Height = 54,
            Width = 260,
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        builder.ButtonText = SingletonBehaviour<ExternalTextController>.Instance.GetText("stamina_recovery_use_exchange_coin");
        builder.LabelPosition = new VFPosition(-5f, -1f, 0f);
        builder.FontSize = 18;

        // Computed when the popup is built, not on click: the coin entry at BoostIndex minus
        // current stamina, e.g. 100 with 30 stamina gives 70. Without a coin entry at BoostIndex
        // the count is left as it is.
        if (SessionManager.EventBattleOffer.BoostIndex < list.Count)
        {
            SessionManager.EventOfferStaminaRecovery.use_exchange_coin_count =
                list[SessionManager.EventBattleOffer.BoostIndex].recover_count -
                SessionManager.EventCommon.event_battle_stamina;
        }
        // Clears the item choice so the session describes a coin exchange, then hands the coin
        // entries to the exchange popup.
        builder.OnClick += () =>
        {
            IsDestroy = true;
            SessionManager.EventOfferStaminaRecovery.m_event_offer_battle_stamina_recover_item_id = 0;
            SessionManager.EventOfferStaminaRecovery.use_item_count = 0;
            EventOfferExchangeCoinPopupBuildHelper.CreatePanel(list, callBack).Create();
        };

        return builder;
    }

    private static VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupBrown,
            Width = 128,
            LocalPosition = new VFPosition(2f, -276f, 0f),
            Children = { CreateCloseButtonLabel() },
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        // Closing only sets the flag; no session field changes, and the stored callback is not
        // invoked.
        builder.OnClick += () =>
        {
            IsDestroy = true;
        };

        return builder;
    }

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

    private static VFGameObjectBuilder CreateCharmObject()
    {
        // Sets the widget's pivot to the top, so the charm is placed from its top edge.
        System.Action<GameObject> setting = (gameObject) =>
        {
            UIWidget charmed = gameObject.GetComponent<UIWidget>();
            charmed.pivot = UIWidget.Pivot.Top;
        };
        return new VFGameObjectBuilder(setting)
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = new VFPosition(134f, 244f, 0f),
            Animation = new CharmRightAnimation(),
        };
    }

    /// <summary>
    /// Finds an entry again from a chosen id. With id 0 it returns the first coin entry whose
    /// recover_count equals coinCount; otherwise it returns the first entry with that item id; it
    /// returns null when nothing matches. For example, id 0 with coin count 70 matches a coin entry
    /// with recover_count 70, but never an item entry with the same count.
    /// </summary>
    public static EventOfferStaminaRecoverItemList CheckItem(int itemId, int coinCount, List<EventOfferStaminaRecoverItemList> itemList)
    {
        //アイテムIDが0だった場合はコイン値を判断
        if (itemId == 0)
        {
            for(int j = 0; itemList.Count > j; j++)
            {
                if (itemList[j].recover_count == coinCount && itemList[j].m_event_battle_stamina_recover_item_id == 0)
                {
                    return itemList[j];
                }
            }
        }
        //逆にアイテムIDから処理する
        else
        {
            for(int j = 0; itemList.Count > j; j++)
            {
                if (itemList[j].m_event_battle_stamina_recover_item_id == itemId)
                {
                    return itemList[j];
                }
            }
        }
        return null;
    }
}
