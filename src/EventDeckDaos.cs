using System;
using LANNEZO.Core;

// The event team requests. Their parameters come from SessionManager.EventDeckList, which the
// callers set just before Execute.

/// <summary>The three teams, for the team popup.</summary>
public class EventDeckListDao : AbstractVFHttpConnectLitDao<EventDeckListDto>
{
    public EventDeckListDao(Action<EventDeckListDto> callback) : base(callback, null) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventDeckList; } }
}

/// <summary>The teams for the team edit unit, opened on display_deck_type.</summary>
public class EventDeckEditTopDao : AbstractVFHttpConnectLitDao<EventDeckListDto>
{
    public EventDeckEditTopDao(Action<EventDeckListDto> callback) : base(callback, null) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventDeckEditTop; } }
}

/// <summary>Empties the team reset_deck_id; the reply is the emptied team.</summary>
public class EventDeckResetDao : AbstractVFHttpConnectLitDao<EventDeckDto>
{
    public EventDeckResetDao(Action<EventDeckDto> callback) : base(callback, null) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventDeckReset; } }
}

/// <summary>Plays a routine with the chosen cards (SessionManager.EventRoutinePlay, EventDeckList.select_card_list).</summary>
public class EventRoutinePlayDao : AbstractVFHttpConnectLitDao<EventRoutinePlayDto>
{
    public EventRoutinePlayDao(Action<EventRoutinePlayDto> callback, Action<SolteDor.ApiErrorInfo, Action> errorDelegate = null) : base(callback, errorDelegate) { }

    protected override IVFCgi Cgi { get { return WebCgi.EventRoutinePlay; } }
}
