using System.Collections.Generic;

/// <summary>
/// イベントストーリー情報DTO
/// </summary>
public class StoryMapEventStoryInfoDto
{
    /// <summary>
    /// イベントストーリー情報一覧
    /// </summary>
    public List<StoryMapEventStoryInfoItemDto> event_story_list { get; set; }
}
