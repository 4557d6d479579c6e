/// <summary>
/// ドロップボーナスDto.
/// </summary>
public class DropBonusDto
{
    /// <summary>
    /// caption.
    /// </summary>
    public string caption
    {
        get;
        set;
    }

    /// <summary>
    /// カードID.
    /// </summary>
    public int m_card_id
    {
        get;
        set;
    }

    /// <summary>
    /// 進化フラグ.
    /// </summary>
    public bool evolve_illust_flag
    {
        get;
        set;
    }

    /// <summary>
    /// When this is non-empty, the popup shows this item image and ignores the card fields.
    /// </summary>
    public string icon_image_file_name
    {
        get;
        set;
    }
}
