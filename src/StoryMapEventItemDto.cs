/// <summary>
/// スト−リーマップイベントItemDTO
/// </summary>
public class StoryMapEventItemDto
{
    /// <summary>
    /// 復刻イベントID
    /// </summary>
    public int m_event_id { get; set; }

    /// <summary>
    /// サムネイル画像ファイル名
    /// </summary>
    public string thumbnail_image_file_name { get; set; }

    /// <summary>
    /// 新着フラグ(true:新着あり)
    /// </summary>
    public bool notice_flag { get; set; }
}
