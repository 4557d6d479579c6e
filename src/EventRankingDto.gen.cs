/*
 * Carries the event point ranking response. It holds the logged-in user's rank, points and partner
 * card settings, the update and announce dates as strings, the display range type and the
 * bonus-range flag. It also holds lists of ranked users and border entries. EventRankingDao passes
 * this type to its callback.
 */
using System.Collections.Generic;

public class EventRankingDto
{
	/// <summary>ログインユーザのランク</summary>
	public int rank { get; set;}

	/// <summary>ログインユーザのイベントポイント</summary>
	public int event_point { get; set;}

	/// <summary>ログインユーザのユーザに設定したパートナーカードのcard_id</summary>
	public int my_partner_card_id { get; set;}

	/// <summary>ログインユーザのユーザに設定したパートナーカードの進化絵flag</summary>
	public bool my_partner_evolve_illust_flag { get; set;}

	/// <summary>ログインユーザのユーザに設定したパートナーのフラグ</summary>
	public bool my_partner_set_flag { get; set;}

	/// <summary>ランキングの更新日時</summary>
	public string ranking_update_date { get; set;}

	/// <summary>このランキングで適用される対象範囲</summary>
	public int display_target_range_type { get; set;}

	/// <summary>ボーナス報酬配布日</summary>
	public string announce_date { get; set;}
	
	/// <summary>ユーザがボーナス範囲内に入っているかどうか</summary>
	public bool within_bonus_range_flag { get; set;}
	
	/// <summary>画面表示するユーザとその他で表示するユーザをまとめたもの</summary>
	public List<EventRankingUserDto> user_rank_list { get; set;}

	/// <summary>ボーナスリスト</summary>
	public List<EventRankingBorderDto> border_list { get; set;}
}
