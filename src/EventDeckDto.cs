/*
 * Plain data carrier for one event deck, pairing its card list with precomputed summary values
 * such as total power and skill badge count, with no logic of its own.
 */
using System;
using System.Collections.Generic;

public class EventDeckDto
{
    public int event_deck_id { get; set; }

    public Attribute deck_type { get; set; }

    public bool special_audition_advantage_flag { get; set; }

    public bool normal_audition_advantage_flag { get; set; }

    public List<DeckCardDto> card_list { get; set; }

    public int skill_badge_count { get; set; }

    public int total_power { get; set; }

    public string heroine_icon_image_file_name { get; set; }
}
