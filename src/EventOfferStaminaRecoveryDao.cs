/*
 * An HTTP DAO for event-offer stamina recovery; it supplies only the endpoint, while the base
 * class takes the DTO callback and the optional error handler.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


/// <summary>
/// イベントオファー 
/// スタミナ回復Dao
/// </summary>
public class EventOfferStaminaRecoveryDao : AbstractVFHttpConnectLitDao<EventOfferStaminaRecoveryDto>
{
    public EventOfferStaminaRecoveryDao(Action<EventOfferStaminaRecoveryDto> callback, Action<SolteDor.ApiErrorInfo, Action> errorDelegate = null)
        : base(callback, errorDelegate)
    {

    }

    /// <summary>
    /// イベントオファー スタミナ回復
    /// </summary>
    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.OfferStaminaRecovery;
        }
    }
}
