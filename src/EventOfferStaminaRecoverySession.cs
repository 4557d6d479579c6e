/*
 * Holds the current stamina-recovery choice set by the popup buttons: item id, coin and item
 * counts, recover amount and the offered item list.
 */
using System.Collections.Generic;

public class EventOfferStaminaRecoverySession
{
    public int m_event_offer_battle_stamina_recover_item_id { get; set; }
    public int use_exchange_coin_count { get; set; }
    public int use_item_count { get; set; }
    public int recover_count { get; set; }
    public int UseOfferStamina { get; set; }
    public List<EventOfferStaminaRecoverItemList> staminaRecoverItemList { get; set; }
}
