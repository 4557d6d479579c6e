/// <summary>
/// Holds one border entry: a rank and the event points that rank requires.
/// </summary>
public class BorderCheckDto
{
     /// <summary>ボーダーランク</summary>
     public int border_rank
    { 
        get; 
        set;
    }
    /// <summary>ボーダーランクで必要なイベントポイント(ボーダーランク1～5)</summary>
    public int event_point
    { 
        get; 
        set;
    }
}
