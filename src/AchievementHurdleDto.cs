using UnityEngine;

/// <summary>
/// 達成度を取得して紐づける基本のDTO
/// </summary>
public class AchievementHurdleDto
{
	/// <summary>
	/// エピソードロゴ画像
	/// </summary>
	public string episode_logo_image_file_name { get; set; }

	/// <summary>
	/// 報酬（R、SR、SSR）ポップ画像
	/// </summary>
	public string popup_image_file_name { get; set; }

	/// <summary>
	/// 現在の達成度
	/// </summary>
	public AchievementRank rank { get;	set; }

	/// <summary>
	/// ストーリーミッションクリア数
	/// </summary>
	public int story_mission_clear_count { get; set; }

	/// <summary>
	/// ストーリーミッション数
	/// </summary>
	public int story_mission_count { get; set; }

	/// <summary>
	/// Sランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int s_rank_hurdle { get; set; }

	/// <summary>
	/// Aランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int a_rank_hurdle { get; set; }

	/// <summary>
	/// Bランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int b_rank_hurdle { get; set; }

	/// <summary>
	/// Cランクに到達するのに必要なストーリーミッションクリア数 
	/// </summary>
	public int c_rank_hurdle { get; set; }
}
