/*
 * Binds the stamina recovery request to WebCgi.EventStaminaRecovery and passes the callback and
 * optional error delegate to the base class.
 */
using System;
using LANNEZO.Core;
using SolteDor;

public class EventStaminaRecoveryDao : AbstractVFHttpConnectLitDao<EventStaminaRecoveryDto>
{
    public EventStaminaRecoveryDao(Action<EventStaminaRecoveryDto> callback, Action<ApiErrorInfo, Action> errorDelegate = null) : base(callback, errorDelegate)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.EventStaminaRecovery; } }
}
