using LANNEZO.Core;

/// <summary>
/// The event home's request; the reply's event_common fills SessionManager.EventCommon.
/// </summary>
public class EventMypageDao : AbstractVFHttpConnectLitDao<EventMypageDto>
{
    public EventMypageDao(System.Action<EventMypageDto> callback) : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventMypage; }
    }
}
