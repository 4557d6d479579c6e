/*
 * Data types for the gacha top response: a list of gacha boxes, each with play patterns giving
 * item cost, draw count, ticket data and, for choice gachas, the cards on offer. ChoiceCardList
 * rows feed ChoiceGachaBuildHelper, which shows the two name strings, one star per rarity point
 * and the three stat values.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ガチャTOP：応答データDTO（ガチャTOP情報）
/// </summary>
public class GachaTopDto
{
	public IVFTexture BackgroundImage { get; set; }	
	public List<GachaList> gacha_box_list { get; set; }
}

public class GachaList
{
	// ガチャ種類ID
	public int m_gacha_box_id { get; set; }
	// ガチャの種類
	public int gacha_box_type { get; set; }
	// ガチャの名称
	public string name { get; set; } 
	// ガチャの終了時間
	public string gacha_end_date { get; set; }
	// ガチャ詳細
	public List<PlayPattern> gacha_detail { get; set; }
	// ガチャの画像ファイル名
	public string banner_image_file_name { get; set; }
	// ガチャ情報の表示判定
	public bool display_information_flag { get; set; }
	// ガチャ詳細の表示判定
	public bool display_detail_flag { get; set; }
	// ソート番号
	public int sort_number { get; set; }	
}

public class PlayPattern
{
	// ガチャ会ID
	public int m_gacha_id { get; set; }
	/// <summary>
	/// Nullable, so a pattern may carry no position number.
	/// </summary>
	public int? position_number { get; set; }
	// 引くのに使用するアイテムの種類
	// ガチャ毎にセットされたアイテムの種類
	public int use_item_type { get; set; }
	// 引くのに使用するアイテムの個数
	public int use_item_count { get; set; }
	// 引く枚数
	public int play_count { get; set; }
	// ガチャ特別情報
	public string button_balloon_text { get; set; }
	// ガチャ所持限定情報
	public bool extra_item_flag { get; set; }
	// チケットの画像ファイル名
	public string button_file_name { get; set; }
	public string button_text { get; set; }
	// ガチャチケット
	public TicketInfoData ticket_info { get; set; }
	// 選択式ガチャ使用フラグ
	public bool choice_card_flag { get; set; }
	// 選択式ガチャ設定カード
	public List<ChoiceCardList> choice_card_list { get; set; }
	public bool over_limit_count_flag { get; set; }
	// ステップアップガチャフラグ
	public bool step_up_flag { get; set; }
}

public class TicketInfoData
{
	// チケットのID
	public int m_ticket_id { get; set; }
	// 対象チケットのカウント数
	public int ticket_count { get; set; }
	// チケットによるの使用可能なガチャの制限の注意書き
	public string ticket_limit_notice { get; set; }
}

public class ChoiceCardList
{
	public int m_card_id { get; set; } //カードID
	public int m_card_type_id { get; set; } //カード識別ID		
	public string card_name_head { get; set; } //カード表記用頭文字
	public string card_name_chara { get; set; } //カード固定文字
	public int rarity { get; set; } //カードレア度表記用

	/// <summary>
	/// The popup shows these three values as plain integers in its passion, cool and pure frames.
	/// </summary>
	public int passion { get; set; } //情熱パラメータ加算値
	public int cool { get; set; } //クール加算値
	public int pure { get; set; } //清廉加算値
}
