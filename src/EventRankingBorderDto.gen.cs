/// <summary>
/// One border range entry in the ranking response: range type, label text, scroll position type,
/// selectability and a SortNumber used for ordering.
/// </summary>
public class EventRankingBorderDto
{
	/// <summary>この報酬に適用するランキングの対象範囲</summary>
	public int target_range_type { get; set;}

	/// <summary>対象範囲項目に表示するテキスト</summary>
	public string display_text { get; set;}

	/// <summary>対象範囲を選択したときにスクロールビューを持ってくる位置</summary>
	public int scroll_view_position_type { get; set;}

	/// <summary>対象範囲項目を選択状態にするかどうか</summary>
	public bool selectable_flag { get; set;}

    /// <summary>
    /// ソート用の番号
    /// </summary>
    public int SortNumber { get; set; }
}
