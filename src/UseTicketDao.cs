/*
 * Binds the WebCgi.UseTicket endpoint to a base HTTP DAO typed on TicketUseDto, passing the
 * callback to that base.
 */
using System;
using LANNEZO.Core;

public class UseTicketDao : AbstractVFHttpConnectLitDao<TicketUseDto>
{
    public UseTicketDao(Action<TicketUseDto> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.UseTicket; }
    }
}
