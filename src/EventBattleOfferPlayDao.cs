/*
 * Supplies the event battle offer play endpoint to the generic HTTP data-access base, which
 * receives the result callback and the optional error delegate.
 */
using UnityEngine;
using LANNEZO.Core;
using System;


public class EventBattleOfferPlayDao : AbstractVFHttpConnectLitDao<EventBattleOfferPlayDto>
{
    public EventBattleOfferPlayDao(Action<EventBattleOfferPlayDto> callback, Action<SolteDor.ApiErrorInfo, Action> errorDelegate = null) : base(callback, errorDelegate) { }


    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventBattleOfferPlayCgi; }
    }
}
