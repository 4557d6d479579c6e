/*
 * Request that keeps AbstractStoryDao's handling but targets the give-up endpoint, passing the
 * resulting StoryDto to the callback.
 */
using System;

public class EventBattleOfferGiveUpDao : AbstractStoryDao
{
    public EventBattleOfferGiveUpDao(Action<StoryDto> callback)
        : base(callback)
    {
    }

    protected override LANNEZO.Core.IVFCgi Cgi { get { return WebCgi.EventBattleOfferGiveUpCgi; } }
}
