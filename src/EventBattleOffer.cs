/// <summary>
/// An offer that has appeared: its type, the rival card and its attribute, and the comment shown.
/// </summary>
public class EventBattleOffer
{
    public int offer_type { get; set; }
    public int attribute { get; set; }
    public string comment { get; set; }
    public int m_card_id { get; set; }
    public bool evolve_illust_flag { get; set; }
}
