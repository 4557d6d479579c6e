/// <summary>
/// One card in a team slot; u_card_collect_id 0 means the slot is empty.
/// </summary>
public class DeckCardDto
{
    public int u_card_collect_id { get; set; }
    public int m_card_id { get; set; }
    public int m_card_type_id { get; set; }
    public string card_name { get; set; }
    public int level { get; set; }
    public int max_level { get; set; }
    public int current_exp { get; set; }
    public int need_exp { get; set; }
    public int passion { get; set; }
    public int cool { get; set; }
    public int pure { get; set; }
    public bool evolve_illust_flag { get; set; }
    public int special_ability_type { get; set; }
    public bool routine_member_flag { get; set; }
}
