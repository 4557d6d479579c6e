/*
 * Property bag for event my-page data with no logic. It covers deck-fix and offer flags, ranking,
 * the unread story flag, next reward details, the routine stamina count, the point bonus list, two
 * noticed flags, how-to-play image names and flick banners.
 */
using System.Collections.Generic;

/// <summary>
/// イベントマイページDTO
/// </summary>
public class EventMypageDto
{
    public bool deck_fix_flag { get; set; }
    public bool offer_flag { get; set; }
    public int offer_limit_time { get; set; }
    public int ranking { get; set; }
    public bool unread_story_flag { get; set; }
    public int next_reward_point { get; set; }
    public int next_reward_card_id { get; set; }
    public string next_reward_image_file_name { get; set; }
    public string next_reward_item_name { get; set; }
    public int need_event_routine_stamina_count { get; set; }
    /// <summary>
    /// The list properties here have no initializer, so each stays null until assigned.
    /// </summary>
    public List<EventPointRewardDto> get_point_bonus_list { get; set; }
    public bool how_to_play_noticed_flag { get; set; }
    public bool event_ranking_noticed_flag { get; set; }
    public List<string> how_to_play_image_name_list { get; set; }
    public List<MyPageFlickBannerDto> flick_banner { get; set; }
}
