/*
 * Fetches border data through BorderCheckDao and, in its callback, builds and shows a popup that
 * lists each border rank with the event points it requires. CreatePanel stores the response list
 * in the static DtoList, then builds a panel from a mask and a background. The background holds
 * the close button, a charm and, when the list is non-null, a scroll view plus a vertical scroll
 * bar. The static fields are shared between builders: the scroll view's setup stores ScrollObject
 * and fills the rows, and the scroll bar's setup later reads ScrollObject. Each new popup
 * overwrites this static state.
 */
using UnityEngine;
using LANNEZO.Core;
using System;
using System.Collections.Generic;

/// <summary>
/// ボーダーチェックポップアップ構築Helper
/// </summary>
public static class BorderCheckPopupBuildHelper
{
	/// <summary>
	/// 表示深度
	/// </summary>
	private enum Depth
	{ 
		Mask = 0,
		Base = 1, 
		Background = 2,
        EventPointFrame = 3, 
        RankLabel = 4,
        EventPointLabel = 5,
		CloseButton = 6,
	}

	/// <summary>
	/// スクロールビューのオブジェクト
	/// </summary>
	private static GameObject ScrollObject = null;

	/// <summary>
	/// スクロールバーのオブジェクト
	/// </summary>
	private static GameObject ScrollbarPrefabObject = null;

	/// <summary>
	/// スクロールビューの高さ
	/// </summary>
	private static int ScrollViewHeight = 378;

	/// <summary>
	/// スクロールビューの幅
	/// </summary>
	private static int ScrollViewWidth = 374;

	/// <summary>
	/// ボーダーのリスト
	/// </summary>
	private static List<BorderCheckDto> DtoList = new List<BorderCheckDto> ();
	
	/// <summary>
	/// フレームオブジェクトビルダ生成
	/// </summary>
	public static void Create ()
	{
		// The panel is built from inside the callback, so nothing is created until the DAO hands
		// over a BorderCheckListDto.
		var dao = new BorderCheckDao (borderCheckDtoList => CreatePanel (borderCheckDtoList).Create ());
		dao.Execute ();
	}
	
	/// <summary>
	/// パネル生成
	/// </summary>
	/// <param name="list">ボーダーチェックリスト</param>
	private static IVFGameObjectBuilder CreatePanel (BorderCheckListDto list)
	{
		DtoList = list.rank_list;
		// isExist is captured by both closures: the close button's action sets it to false, and
		// the IsDestroy condition then reports true so the panel can be torn down.
		bool isExist = true;
		Action panelCloseAction = () => isExist = false;
		VFPanelBuilder builder = new VFPanelBuilder ();
		builder.NameAndDepth = NewPanelDepth.PopupBase;
		builder.Children.Add (CreateMask ());
		builder.Children.Add (CreateBackground (panelCloseAction));
		builder.IsDestroy += () => !isExist;
		return builder;
	}

	/// <summary>
	/// マスク生成
	/// </summary>
	private static VFGameObjectBuilder CreateMask ()
	{
		// Made 100 units larger than the configured base width and height so the mask reaches past
		// the base area on every side.
		return new VFGameObjectBuilder () {
					NameAndDepth = Depth.Mask, 
					Sprite = PopUpAtlas.CommonMaskBackground, 
					LocalPosition = new VFPosition (0f, 0f, 0f), 
					Height = VFSettingManager.Config.BaseHeight + 100, 
					Width = VFSettingManager.Config.BaseWidth + 100
		};
	}

	/// <summary>
	/// 背景生成
	/// </summary>
	private static VFGameObjectBuilder CreateBackground (Action closeAction)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.Background;
		builder.LocalPosition = new VFPosition (0f, 11f, 0f);
		builder.Animation = new PopupAnimation ();
		builder.Width = 384;
		builder.Height = 575;
		
		// 子ども
		builder.Children.Add (CreateCloseButtonBuilder (closeAction, -318f));
		builder.Children.Add (CreateCharmBuilder (258f));
		
		// With no rank list the popup still opens with its close button and charm, but without the
		// scroll view, the scroll bar or the background texture load.
		if (DtoList == null) {
			return builder;
		}
		// The scroll view is added before the scroll bar because the scroll bar's setup reads
		// ScrollObject, which the scroll view's setup assigns.
		builder.Children.Add (CreateScrollViewBuilder ());
		builder.Children.Add (CreateScrollBarPrefabBuilder ());
        builder.AddSetting += (GameObject gameObject) => {
			UITexture texture = gameObject.GetComponent<UITexture> ();
			// Loads the popup image from the event ranking server path onto this object's
			// UITexture, saving it to persistent storage.
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage (texture, SrcServer.EventRanking + EventRankingTexture.BorderCheckPopup, null, ImageLoader.SaveDirectoryType.PERSISTENT);
		};
		return builder;
	}

	/// <summary>
	/// スクロールビューの中身生成
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollViewBuilder ()
	{
		VFScrollViewBuilder builder = new VFScrollViewBuilder ();
		// Depth 5002 matches the depth given to the scroll bar sprite in
		// CreateScrollBarPrefabBuilder.
		builder.Depth = 5002;
		builder.Name = "BonusListView";
		builder.Height = ScrollViewHeight;
		builder.Width = ScrollViewWidth;
		builder.MarginTop = 10000;
		builder.MarginBottom = 10000;
		// Dragging is turned off when all rows fit inside the 374 by 378 view.
		builder.DisableDragIfFits = true;
		builder.DragEffect = UIScrollView.DragEffect.Momentum;
		builder.LocalPosition = new VFPosition (0f, -20f, 0f);
		
		// Rows are created only once the scroll view object exists, directly under it, and
		// ScrollObject is kept for the scroll bar's setup.
		builder.AddSetting += delegate(GameObject gameObject) {
			ScrollObject = gameObject;
			//ボーダーのリスト生成
			CreateContentListBuilder (ScrollObject);
		};
		return builder;
	}
	
	/// <summary>
	///  ScrollbarPrefabを生成
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder ()
	{
		VFPrefabBuilder vfBuilder = new VFPrefabBuilder ();
		LoadVerticalScrollbarPrefab prefab = new LoadVerticalScrollbarPrefab ();
		vfBuilder.Prefab = prefab;
		vfBuilder.LocalPosition = new VFPosition (148f, -21f, 0f);
		vfBuilder.NameAndDepth = EventBonusDepth.ScrollBar;
		
		vfBuilder.AddSetting += (GameObject gameObject) => {
			//  Prefabにスクロールビューをセット
			ScrollbarPrefabObject = gameObject;
			UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView> ();
			
			// Prefabの縦幅を調整
			UIWidget prefabObjectWidget = ScrollbarPrefabObject.GetComponent<UIWidget> ();
			// The bar is 10 units shorter than the view: 378 - 10 = 368.
			prefabObjectWidget.height = ScrollViewHeight - 10;
			UIScrollBar scrollbar = ScrollbarPrefabObject.GetComponent<UIScrollBar> ();
			
			// スクロールバーのSpriteの深度を設定
			UISprite prefabObjectSprite = ScrollbarPrefabObject.GetComponentInChildren<UISprite> ();
			prefabObjectSprite.depth = 5002;
			
			//  スクロールビューにスクロールバーをセットする
			scrollView.verticalScrollBar = scrollbar;
			
			// スクロールビューの設定値を更新
			scrollView.ResetPosition ();
			
			// スクロールバーの大きさの設定
			if (scrollbar.barSize < 0.95f) {
				// Only when the bar covers less than 95% of its track, meaning the rows clearly
				// exceed the view, are the scroll bars forced to stay visible.
				scrollView.showScrollBars = UIScrollView.ShowCondition.Always;
			}
			
        };
		return vfBuilder;
	}
	
	/// <summary>
	/// ベースリストビューの生成
	/// </summary>
	/// <param name="parent">親のオブジェクト</param>
	private static void CreateContentListBuilder (GameObject parent)
	{
        // オブジェクト間の調整分
        float spacePositionY = 80f;
		// Row centres are 80 apart and centred on -17.5: y = -17.5 + 40*(n-1) - 80*i. With five
		// entries the first row sits at 142.5 and the last at -177.5; a single entry sits at
		// -17.5. An empty list creates no rows.
		for (int i = 0; i < DtoList.Count; i++) {
            VFGameObjectBuilder builder = CreateEventPointFrameBuilder(-17.5f + spacePositionY / 2 * (DtoList.Count - 1) - i * spacePositionY, DtoList[i]);
            builder.Create(parent);
		}
	}
	
	/// <summary>
	/// 閉じるボタン生成
	/// </summary>
	/// <param name="panelCloseAction">パネル閉じる処理</param>
	/// <param name="positionY">Y座標</param>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder (Action panelCloseAction, float positionY)
	{
		ButtonBuilder builder = new ButtonBuilder ();
		builder.NameAndDepth = Depth.CloseButton;
		builder.LocalPosition = new VFPosition (5f, positionY, 0f);
		builder.Sprite = ShopAtlas.CloseButton;
		builder.ExternalTextKey = "common_button_close";
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 120;
		builder.SE = ResourceSE.SE_02;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;		
		// A click only clears the panel's isExist flag; removal happens through the IsDestroy
		// condition set in CreatePanel.
		builder.OnClick += () => panelCloseAction ();
		return builder;
	}

	/// <summary>
	/// チャーム生成
	/// </summary>
	private static VFGameObjectBuilder CreateCharmBuilder (float positionY)
	{
		return new VFGameObjectBuilder (delegate(GameObject gameObject) {
			UIWidget widget = gameObject.GetComponent<UIWidget> ();
			// With the pivot at Top, positionY places the charm's top edge.
			widget.pivot = UIWidget.Pivot.Top;
		}) {
					NameAndDepth = ChallengeDepth.Charm, 
					Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight, 
					Position = new VFPosition (146.5f, positionY, 0f), 
					Animation = new CharmRightAnimation ()
		};
	}
	
	/// <summary>
	/// ボーダー表示のベースパネル生成
	/// </summary>
	/// <param name="positionY">Y座標</param>
    private static VFGameObjectBuilder CreateEventPointFrameBuilder(float positionY, BorderCheckDto dto)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = Depth.EventPointFrame;
		builder.Width = 244;
		builder.Height = 32;
		builder.Sprite = EventRankingAtlas.BorderEventPointFrame;
		builder.LocalPosition = new VFPosition (-1f, positionY, 0f);
        // Both labels are children of the frame, so their positions are relative to the row.
        builder.Children.Add(CreateEventPointLabelBuilder(dto.event_point));
        builder.Children.Add(CreateRankLabelBuilder(dto.border_rank));
		builder.HasBoxCollider = true;
		// BaseObjectにコライダーを追加、ドラッグ時にスクロールビューにコライダーが邪魔をしないようにするため
		builder.AddSetting += delegate(GameObject gameObject) {
			// The collider's 374 by 80 size spans the scroll view width and the row spacing, so
			// rows leave no gaps.
			gameObject.AddComponent<UIDragScrollView> ();
			BoxCollider boxCollider = gameObject.GetComponent<BoxCollider> ();
			boxCollider.size = new Vector3 (ScrollViewWidth, 80f);
		};
		return builder;
	}
	
	/// <summary>
	/// ランクラベル生成
	/// </summary>
	/// <param name="rank">ランク</param>
    private static VFLabelBuilder CreateRankLabelBuilder(int rank)
	{
		VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = Depth.RankLabel;
		// The [b] prefix is NGUI bold markup, so the rank number renders bold.
		builder.Message = new VFMessage ("[b]" + rank);
		builder.FontSize = 28;
		builder.Height = 28;
        builder.Width = 10;
        builder.SpacingX = 1;
        builder.FontColor = StringUtil.HexToColor("#845C13");
		builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.1f);
        builder.LocalPosition = new VFPosition(-9.5f, 31f, 0f);
		builder.Alignment = NGUIText.Alignment.Center;
		// ResizeFreely lets the label grow past its nominal width of 10 to fit the number.
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += delegate(GameObject gameObject) {
            // The unit label becomes a child of this label at x = 10 * 0.5 + 28 = 33, using the
            // builder's width and not the label's resized width.
            CreateRankUnitLabelBuilder(builder.Width * 0.5f + 28f).Create(gameObject);
            UILabel rankLabel = gameObject.GetComponent<UILabel>();
			rankLabel.effectDistance = new Vector2 (2f, 2f);
		};	
		return builder;
	}
	
	/// <summary>
	/// ランクラベル生成
	/// </summary>
	/// <param name="positionX">X座標</param>
    private static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
	{
		VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = Depth.RankLabel;
        // The unit text comes from the external text table under a fixed key.
        builder.Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_ranking_border_popup_rank"));
        builder.FontSize = 20;
        builder.Height = 20;
        builder.Width = 20;
		builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.3f);
        builder.LocalPosition = new VFPosition(positionX, -2f, 0f);
		builder.Alignment = NGUIText.Alignment.Center;
        // Scaled 2x, so its 20-point font shows at twice that size.
        builder.LocalScale = new Vector3(2f, 2f);
		builder.AddSetting += delegate(GameObject gameObject) {			
			UILabel rankLabel = gameObject.GetComponent<UILabel>();
			rankLabel.effectDistance = new Vector2 (2f, 2f);
		};
		return builder;
	}

	/// <summary>
	/// イベントポイント生成
	/// </summary>
	/// <param name="point">イベントポイント</param>
	private static IVFGameObjectBuilder CreateEventPointLabelBuilder (int point)
	{
		return new LabelBuilder () {
					NameAndDepth = Depth.EventPointLabel, 
					Text = string.Format (SingletonBehaviour<ExternalTextController>.Instance.GetText ("event_ranking_now_event_point"), point), 
					FontSize = 20, 
					Height = 20, 
					Width = 300, 
					LocalPosition = new VFPosition (0f, -2f, 0f), 
					Alignment = NGUIText.Alignment.Center, 
					Overflow = UILabel.Overflow.ShrinkContent
		};
	}
}
