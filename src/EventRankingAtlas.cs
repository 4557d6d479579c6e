using LANNEZO.Core;

/// <summary>
/// イベントアトラス
/// </summary>
public class EventRankingAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// AtlassName
	/// </summary>
	private const string AtlasName = "EventRankingAtlas";
	
	/// <summary>
	/// Atlas生成時に返却されるオブジェクト
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new EventRankingAtlas ();
		
  	/// <summary>
	/// このイベントランキングとは？
	/// </summary>
	public static readonly IVFSprite WhatEventRanking = new Sprite ("button_event_ranking_whats_event_ranking");

	/// <summary>
	/// プルダウンボタン
	/// </summary>
	public static readonly IVFSprite PulldownBase = new Sprite ("button_event_ranking_pulldown_base");
	
	/// <summary>
	/// プルダウンリスト背景
	/// </summary>
	public static readonly IVFSprite PulldownList = new Sprite ("object_event_ranking_pulldown_base_sliced");

  	/// <summary>
	/// プルダウンリストライン
	/// </summary>
	public static readonly IVFSprite PulldownLine = new Sprite ("object_event_ranking_pulldown_line_sliced");

  	/// <summary>
	/// プルダウンリストハイライト
	/// </summary>
	public static readonly IVFSprite PulldownHighLight = new Sprite ("object_event_ranking_pulldown_highlight");

  	/// <summary>
	/// 透明
	/// </summary>
	public static readonly IVFSprite Transparent = new Sprite ("TransparencyBG");
	
	/// <summary>
	/// ユーザーフレーム
	/// </summary>
	public static readonly IVFSprite UserFrame = new Sprite ("object_event_ranking_base_frame");

	/// <summary>
	/// マイランクフレーム
	/// </summary>
	public static readonly IVFSprite MyRank = new Sprite ("object_event_ranking_player_selected_frame_sliced");

	/// <summary>
	/// 1位
	/// </summary>
	public static readonly IVFSprite No1 = new Sprite ("icon_event_ranking_medal_rank_1");
	
	/// <summary>
	/// 2位
	/// </summary>
	public static readonly IVFSprite No2 = new Sprite ("icon_event_ranking_medal_rank_2");

	/// <summary>
	/// 3位
	/// </summary>
	public static readonly IVFSprite No3 = new Sprite ("icon_event_ranking_medal_rank_3");

	/// <summary>
	/// ボーダー
	/// </summary>
	public static readonly IVFSprite Border = new Sprite ("object_event_ranking_bonus_border");

  	/// <summary>
	/// 計算中
	/// </summary>
	public static readonly IVFSprite CalculatingImage = new Sprite ("object_event_ranking_doubtyna_processing");

  	/// <summary>
	/// ボーナス範囲内に入った場合フレームに付加されるフレーム
	/// </summary>
	public static readonly IVFSprite WithinBonusRange = new Sprite ("object_event_ranking_bonus_in_range");

	/// <summary>
	/// ボーダーのイベントポイントのフレーム
	/// </summary>
    public static readonly IVFSprite BorderEventPointFrame = new Sprite("object_event_ranking_check_bonus_border_base");

    /// <summary>
    /// ランキング個人生成アイコン
    /// </summary>
    public static readonly IVFSprite RankingMyfileIcon = new Sprite("object_event_ranking_myfile");

    /// <summary>
    /// ランキング個人生成TAPアイコン
    /// </summary>
	public static readonly IVFSprite RankingMyfileTapIcon = new Sprite("object_event_ranking_tap");

	/// <summary>
	/// パートナー未設定
	/// </summary>
	public static readonly IVFSprite PatnerUnSetIcon = new Sprite("object_deck_icon_no");

    /// <summary>
    /// 大きな赤色ボタン
    /// </summary>
	public static readonly IVFSprite CommonRedLargeButton = new Sprite("button_common_rect_large_red");

    /// <summary>
    /// タイトルの装飾画像
    /// </summary>
	public static readonly IVFSprite TitleBase = new Sprite("object_card_title_tile");

	// 戻るボタン
	public static readonly IVFSprite BackButton = new Sprite("button_ranking_back");

	// 背景
	public static readonly IVFSprite Background = new Sprite("bg_event_ranking");

	/// <summary>
	/// アトラス名
	/// </summary>
	protected override string Name {
		// Sprites are built from ResourceAtlas in static initializers, which run in textual order,
		// so ResourceAtlas must stay declared above them. All sprite names are resolved within
		// this atlas.
		get { return AtlasName; }
	}

	/// <summary>
	/// ローカルディレクトリ
	/// </summary>
	protected override IVFLocalDirectory LocalDir {
		// Asset bundle directory the atlas loads from.
		get { return ResourceAssetBundle.EventRanking; }
	}
	
	
	/// <summary>
	/// Sprite
	/// </summary>
	private class Sprite : VFSprite
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public Sprite (string name) : base (ResourceAtlas, name)
		{}
		
	}
}
