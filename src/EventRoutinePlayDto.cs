using System.Collections.Generic;

/// <summary>
/// The reply to a routine play: what the result screen shows (heroine, points, the members' EXP,
/// drops, an offer that appeared) and what a retry needs (the routine, cards and stamina).
/// </summary>
public class EventRoutinePlayDto
{
    public string heroine_image_file_name { get; set; }
    public EventRoutinePointList m_event_point_list { get; set; }
    public List<CardCollect> u_card_collect_list { get; set; }
    public List<EventDropItemList> event_drop_item_list { get; set; }
    public EventBattleOffer m_event_battle_offer { get; set; }
    public int need_event_routine_stamina_count { get; set; }
    public int recovery_coin_number { get; set; }
    public List<EventRoutineStaminaRecoverItemList> event_routine_stamina_recover_item_list { get; set; }
    public EventRoutineMasterDto m_event_routine { get; set; }
    public List<int> u_collect_id_list { get; set; }
}

public class EventRoutineMasterDto
{
    public int m_event_routine_id { get; set; }
}

/// <summary>The points a routine gave.</summary>
public class EventRoutinePointList
{
    public int clear_event_point { get; set; }
    public int special_bonus_event_point { get; set; }
    public int get_event_point { get; set; }
}

/// <summary>One member card's level and EXP before and after a routine.</summary>
public class CardCollect
{
    public int m_card_id { get; set; }
    public bool evolve_illust_flag { get; set; }
    public int level_before { get; set; }
    public int level_after { get; set; }
    public int max_level { get; set; }
    public int exp_before { get; set; }
    public int max_exp_before { get; set; }
    public int exp_after { get; set; }
    public int max_exp_after { get; set; }
    public bool level_up_flag { get; set; }
    public bool love_score_level_up_flag { get; set; }
    public bool routine_bonus_flag { get; set; }
}

/// <summary>One drop of a routine: a card (new or not) or an item.</summary>
public class EventDropItemList
{
    public int m_card_id { get; set; }
    public bool evolve_flag { get; set; }
    public string icon_image_file_name { get; set; }
    public string name { get; set; }
    public string comment { get; set; }
    public bool new_flag { get; set; }
    public bool use_training_flag { get; set; }
}
