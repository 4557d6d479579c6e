/*
 * Carries the response to a gacha draw: the play data, the drawn cards with their per-card flags,
 * card details keyed by string, ticket information, the current play patterns and the user's
 * chosen card.
 */
using System.Collections.Generic;

public class GachaPlayDto
{
	public GachaList play_data { get; set; }

	public List<GetCardListData> draw_card_list { get; set; }

	public string direction_file_name { get; set; }

	public int direction_pattern_type { get; set; }

	public Dictionary<string, CardDetailDto> card_detail_list { get; set; }

	public TicketInfoData ticket_info { get; set; }
	
	public List<PlayPattern> now_gacha_detail { get; set; }
	/// <summary>
	/// Same type as the rows listed by the choice gacha popup.
	/// </summary>
	public ChoiceCardList user_choice_card_data { get; set; }
}

public class GetCardListData
{
	public int m_card_id { get; set; }

	public int u_card_collect_id { get; set; }

	public bool is_new_mark { get; set; }

	public bool use_training_flag { get; set; } //スペシャルトレーニング情報が表示されるか

	public int rarity { get; set; }

	public string card_comment { get; set; }

	public bool evolve_illust_flag { get; set; }

	public int m_sd_chara_id { get; set; }

	public bool choice_success_flag { get; set; }
}
