/*
 * Fetches the owned card list for event member selection and passes it to the callback.
 */
using LANNEZO.Core;
using System;

public class EventDeckEditCardListDao : AbstractVFHttpConnectLitDao<OwnCardListDto>
{
    public EventDeckEditCardListDao( System.Action<OwnCardListDto> callback ) : base( callback ) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventDeckEditCardList; } }
}
