using System.Collections.Generic;

/// <summary>
/// スト−リーマップ初期情報DTO
/// </summary>
public class StoryMapEventDto
{
    /// <summary>
    /// 復刻イベント一覧
    /// </summary>
    public List<StoryMapEventItemDto> event_list { get; set; }

    /// <summary>
    /// サブストーリー新しい公開内容有りの場合
    /// </summary>
    public bool sub_story_release_notice_flag { get; set; }

    /// <summary>
    /// イベントストーリー新しい公開内容有りの場合
    /// </summary>
    public bool event_story_release_notice_flag { get; set; }
}
