/*
 * Requests the automatic event deck edit and hands the returned deck list to the callback.
 */
using LANNEZO.Core;

public class EventAutoDeckEditDao : AbstractVFHttpConnectLitDao<EventDeckListDto>
{
    public EventAutoDeckEditDao( System.Action<EventDeckListDto> callback ) : base( callback ) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventAutoDeckEdit; } }
}
