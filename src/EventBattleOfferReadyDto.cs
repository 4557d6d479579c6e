/*
 * Data shapes for the offer-battle ready response: the offer and rival card, the time limit, the
 * decks, the point totals, boost deck powers and stamina recovery items.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventBattleOfferReadyDto
{
    public int offer_type { get; set; }
    public string offer_title { get; set; }
    public string bg_image_file_name { get; set; }
    public int event_rival_m_card_id { get; set; }
    public bool event_rival_evolved_flag { get; set; }
    public int limit_timestamp { get; set; } //制限時間の秒数
    public int enemy_attribute { get; set; }
    public List<EventDeckDto> deck_list { get; set; }
    public int player_offer_point { get; set; }
    public int hurdle_point { get; set; }
    public int deck_total_power { get; set; }
    /// <summary>
    /// Keys are stamina costs held as strings. EventBattleOfferTeamBoostController copies them into
    /// a list whose index is the boost button index, and int.Parses them to get the stamina to
    /// spend.
    /// </summary>
    public Dictionary<string,int> boost_deck_power_list { get; set; }
    public int offer_stamina { get; set; }
    public List<EventOfferStaminaRecoverItemList> offer_stamina_recover_item_list { get; set; }
    public bool is_time_over { get; set; }
}

public class EventOfferStaminaRecoverItemList
{
    public int m_event_battle_stamina_recover_item_id { get; set; }
    public string name { get; set; }
    public int recover_count { get; set; }
    public string icon_image_file_name { get; set; }
    public int item_count { get; set; }
    public string message { get; set; }
}
