/// <summary>
/// One owned card's details, shown by the card detail view.
/// </summary>
public class CardDetailDto
{
    public int u_card_collect_id { get; set; }
    public int m_card_id { get; set; }
    public string card_name { get; set; }
    public bool evolve_illust_flag { get; set; }
    public int level { get; set; }
    public int max_level { get; set; }
    public int passion { get; set; }
    public int cool { get; set; }
    public int pure { get; set; }
    public string skill_name { get; set; }
    public string skill_comment { get; set; }
}
