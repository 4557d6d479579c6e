/*
 * Holds the request fields for event member changes; screens fill them through the session before
 * the request is sent.
 */
using UnityEngine;

public class EventMemberChangeRequestParams 
{
	//イベントデッキID
	public int event_deck_id { get; set; }
	//外すカードID
	public int prev_card_collect_id { get; set; }
	//入れるカードID
	public int new_card_collect_id { get; set; }
	//編集ユーザーのデッキ内のoffset（何番目を編集するか）
	public int edit_offset { get; set; }
	//デッキの属性
	public int deck_type { get; set; }
}
