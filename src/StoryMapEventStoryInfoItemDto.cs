/// <summary>
/// イベントストーリー情報ItemDTO
/// </summary>
public class StoryMapEventStoryInfoItemDto
{
    /// <summary>
    /// ストーリー名
    /// </summary>
    public string chapter_name { get; set; }

    /// <summary>
    /// ストーリーID
    /// </summary>
    public int story_id { get; set; }

    /// <summary>
    /// 公開状態(ture:公開中,false:非公開)
    /// </summary>
    public bool is_release { get; set; }

    /// <summary>
    /// 未読状況(true:未読在り、false:未読無し)
    /// </summary>
    public bool notice_flag { get; set; }
}
