/// <summary>
/// Plain data for one point reward, read by PointBonusPopupBuildHelper to choose its thumbnail,
/// labels and whether a new-card greeting follows.
/// </summary>
public class EventPointRewardDto
{
	public PointBonusType bonus_type { get; set; }

	public int m_card_id { get; set; }

	public int hurdle_point { get; set; }

	public bool new_card_flag { get; set; }

	public bool evolve_illust_flag { get; set; }

	public string chara_greeting_comment { get; set; }

	public string item_thumb_file_name { get; set; }

	public string item_name { get; set; }
}
