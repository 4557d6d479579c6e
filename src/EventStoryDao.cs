using System;
using LANNEZO.Core;

/// <summary>The event's story chapters: names, released or not, unread or not.</summary>
public class EventStoryInfoDao : AbstractVFHttpConnectLitDao<StoryMapEventStoryInfoDto>
{
    public EventStoryInfoDao(Action<StoryMapEventStoryInfoDto> callback) : base(callback, null)
    { }

    protected override IVFCgi Cgi { get { return WebCgi.EventStoryInfo; } }
}

/// <summary>Tells the server that the chapter in SessionManager.Story.SelectStoryId is being read.</summary>
public class EventStoryReadNotificationDao : AbstractStoryDao
{
    public EventStoryReadNotificationDao(Action<StoryDto> callback) : base(callback)
    { }

    protected override IVFCgi Cgi { get { return WebCgi.EventStoryReadNotification; } }
}
