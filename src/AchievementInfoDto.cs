using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 達成度情報を取得して紐づけるDTO
/// </summary>
public class AchievementInfoDto 
{
	/// <summary>
	/// 背景画像
	/// </summary>
	public string bg_image_file_name { get; set; }

	/// <summary>
	/// 一つ目のストーリーミッション情報
	/// </summary>
	public StoryMapMissionDto first_mission { get; set; }

	/// <summary>
	/// 二つ目のストーリーミッション情報
	/// </summary>
	public StoryMapMissionDto second_mission { get; set; }

	/// <summary>
	/// 三つ目のストーリーミッション情報
	/// </summary>
	public StoryMapMissionDto third_mission { get; set; }

	/// <summary>
	/// 四つ目のストーリーミッション情報
	/// </summary>
	public StoryMapMissionDto fourth_mission { get; set; }

	/// <summary>
	/// 五つ目のストーリーミッション情報
	/// </summary>
	public StoryMapMissionDto fifth_mission { get; set; }

	/// <summary>
	/// Sランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int s_rank_hurdle { get; set; }

	/// <summary>
	/// Sランクの報酬アイテム情報 
	/// </summary>
	public List<AchievementRankItemDto> s_rank_item_list { get; set; }

	/// <summary>
	/// Aランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int a_rank_hurdle { get; set; }

	/// <summary>
	/// Aランクの報酬アイテム情報 
	/// </summary>
	public List<AchievementRankItemDto> a_rank_item_list { get; set; }
	
	/// <summary>
	/// Bランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int b_rank_hurdle { get; set; }

	/// <summary>
	/// Bランクの報酬アイテム情報 
	/// </summary>
	public List<AchievementRankItemDto> b_rank_item_list { get; set; }
	
	/// <summary>
	/// Cランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int c_rank_hurdle { get; set; }

	/// <summary>
	/// Cランクの報酬アイテム情報 
	/// </summary>
	public List<AchievementRankItemDto> c_rank_item_list { get; set; }

	/// <summary>
	/// エピソード一定時間クリア報酬のカード Id
	/// </summary>
	public int first_clear_reward_card_id { get; set; }

	/// <summary>
	/// エピソード一定時間クリア報酬取得フラグ
	/// </summary>
	public bool first_clear_reward_get_flag { get; set; }
}
