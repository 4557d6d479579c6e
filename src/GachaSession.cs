
/// <summary>
/// Holds the gacha id, box id and chosen card id for a session.
/// </summary>
public class GachaSession
{
	public int m_gacha_id { get; set; }
	public int m_gacha_box_id { get; set; }
	public int choice_card_id { get; set; }
}
