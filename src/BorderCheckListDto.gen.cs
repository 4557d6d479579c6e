/*
 * Wraps the rank_list of border entries that BorderCheckDao passes to its callback.
 */
using System.Collections.Generic;

public class BorderCheckListDto
{
     /// <summary>ボーダーチェックリストのメンバ</summary>
     public List<BorderCheckDto> rank_list
    { 
        get; 
        set;
    }
}
