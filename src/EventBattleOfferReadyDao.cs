/*
 * Requests offer-battle ready data by passing the callback and optional error delegate to the base
 * DAO, typed on EventBattleOfferReadyDto, and targeting WebCgi.EventBattleOfferReadyCgi.
 */
using UnityEngine;
using LANNEZO.Core;
using SolteDor;
using System;

public class EventBattleOfferReadyDao : AbstractVFHttpConnectLitDao<EventBattleOfferReadyDto>
{

    public EventBattleOfferReadyDao(
        Action<EventBattleOfferReadyDto> callback,
        Action<ApiErrorInfo, Action> errorDelegate = null
    ) : base(callback, errorDelegate)
    {
       
    }

    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.EventBattleOfferReadyCgi;
        }
    }
}
