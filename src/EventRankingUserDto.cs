/// <summary>
/// One player's row in the event ranking.
/// </summary>
public class EventRankingUserDto
{
    public int rank { get; set; }
    public string name { get; set; }
    public int event_point { get; set; }
    public int m_card_id { get; set; }
    public bool evolve_illust_flag { get; set; }
    public bool myrank_flag { get; set; }
    // A border line is drawn above this row.
    public bool prev_border_flag { get; set; }
}
