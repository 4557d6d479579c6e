using System;
using LANNEZO.Core;

/// <summary>
/// Asks for the details of the card in SessionManager.CardDetail.
/// </summary>
public class CardDetailDao : AbstractVFHttpConnectLitDao<CardDetailDto>
{
    public CardDetailDao(Action<CardDetailDto> callback) : base(callback, null) { }

    protected override IVFCgi Cgi { get { return WebCgi.CardDetail; } }
}
