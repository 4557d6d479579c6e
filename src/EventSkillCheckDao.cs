/// <summary>
/// Requests a DeckSkillListDto from the event deck skill check CGI, passing a success callback and
/// null to its base.
/// </summary>
public class EventSkillCheckDao : LANNEZO.Core.AbstractVFHttpConnectLitDao<DeckSkillListDto>
{
    public EventSkillCheckDao(System.Action<DeckSkillListDto> callback)
        : base(callback, null)
    {
    }
    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get { return WebCgi.EventDeckSkillCheck; }
    }
}
