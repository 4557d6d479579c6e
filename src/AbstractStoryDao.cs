using System;
using LANNEZO.Core;

/// <summary>
/// A request whose reply is a StoryDto.
/// </summary>
public abstract class AbstractStoryDao : AbstractVFHttpConnectLitDao<StoryDto>
{
    protected AbstractStoryDao(Action<StoryDto> callback) : base(callback, null)
    {
    }
}

public class StoryDto
{
}
