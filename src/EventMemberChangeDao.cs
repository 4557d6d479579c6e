/*
 * Sends a member change for an event deck and returns the updated deck to the callback.
 */
using System;
using LANNEZO.Core;

public class EventMemberChangeDao : AbstractVFHttpConnectLitDao<EventDeckDto>
{
    public EventMemberChangeDao( Action<EventDeckDto> callback ) : base( callback ) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventMemberChange; } }
}
