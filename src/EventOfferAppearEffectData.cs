/// <summary>
/// Plain holder for an offer effect's type, attribute, comment and card.
/// </summary>
public class EventOfferAppearEffectData
{
	public int offerType;
	public int attrbute;
	public string comment;
	public long cardId;
	public bool evolved;
}
