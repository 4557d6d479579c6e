/*
 * Data shapes for the event battle offer play response: a point breakdown, dropped items, an
 * optional next offer, effect data for the heroine, deck and enemy, and a success flag.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventBattleOfferPlayDto
{
    public EventBattleOfferResultPointList m_event_point_list { get; set; }
    /// <summary>
    /// The result screen skips the reward step when this is null or empty.
    /// </summary>
    public List<EventOfferDropItemList> event_drop_item_list { get; set; }
    /// <summary>
    /// When non-null, the result screen plays the offer-appear effect and then moves to the
    /// EventBattleOffer scene.
    /// </summary>
    public EventBattleOffer m_event_battle_offer { get; set; }
    public EventOfferPlayEffect.EventBattleEffectHeroineData heroine_data;
    public List<EventOfferPlayEffect.EventBattleEffectDeckData> deck_list;
    public EventOfferPlayEffect.EventBattleEffectEnemyData enemy_data;
    public bool success_flag;
}

public class EventBattleOfferResultPointList
{
    public int clear_event_point { get; set; }
    public int special_bonus_event_point { get; set; }
    public int get_event_point { get; set; }
    public int total_event_point { get; set; }
}

public class EventOfferDropItemList
{
    public int item_type { get; set; }
    public string caption { get; set; }
    public int m_card_id { get; set; }
    public bool evolve_illust_flag { get; set; }
    public bool new_flag { get; set; }
    public bool use_training_flag { get; set; }
    public string comment { get; set; }
    public string icon_image_file_name { get; set; }
    public int item_number { get; set; }
}
