/*
 * Builds a vertical scroll list of ranking bonus rows, with a scrollbar, under
 * EventBonusListPopupBaseHelper.BaseGameObject. All state is static. CreateListView stores the
 * list and creates the scroll view first. The scroll view's AddSetting saves ScrollObject and
 * builds one row per DTO, and the scrollbar's AddSetting then reads ScrollObject to attach itself.
 * Both builders poll IsDestroy, which DestroyListView sets and CreateListView clears.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public static class EventRankingBonusListHelper
{
	/// <summary>
	/// The DTO list is shared with CreateContentListBuilder, which reads it when the scroll view's
	/// AddSetting runs.
	/// </summary>
	private static List<EventRankingBonusDto> RankingBonusList = null;
	/// <summary>
	/// It is set by the scroll view's AddSetting and must be set before the scrollbar's AddSetting
	/// runs.
	/// </summary>
	private static GameObject ScrollObject = null;
	private static GameObject ScrollbarPrefabObject = null;
	private static bool IsDestroy = false;
	/// <summary>
	/// Shared by the scroll view and the scrollbar; the scrollbar is made 10 shorter, 483 - 10 =
	/// 473.
	/// </summary>
	private static int ScrollViewHeight = 483;
	private static int ScrollViewWidth = 380;
	/// <summary>
	/// The vertical step between rows; with ItemHeight 80 this leaves 10 units between rows.
	/// </summary>
	private static int ContentHeight = 90;
	private static int ItemHeight = 80;

	/// <summary>
	/// A null list throws at Count. An empty list creates nothing, but it still resets IsDestroy
	/// and replaces the stored list.
	/// </summary>
	public static void CreateListView(List<EventRankingBonusDto> rankingBonusData)
	{
		IsDestroy = false;
		RankingBonusList = rankingBonusData;
		if (RankingBonusList.Count > 0)
    	{
			// The scroll view must be created before the scrollbar, because the scrollbar's setup
			// reads ScrollObject.
			CreateScrollViewBuilder().Create(EventBonusListPopupBaseHelper.BaseGameObject);
			CreateScrollBarPrefabBuilder().Create(EventBonusListPopupBaseHelper.BaseGameObject);
		}
	}

	public static void DestroyListView()
	{
		// This only sets the flag; the scroll view and scrollbar are removed through their
		// IsDestroy delegates.
		IsDestroy = true;
	}

	//スクロールビュー
	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		var builder = new VFScrollViewBuilder()
		{
			Depth = 4002, Name = "BonusListView",
			Height = ScrollViewHeight, Width = ScrollViewWidth,
			MarginTop = 10000, MarginBottom = 10000, DisableDragIfFits = true,
			DragEffect = UIScrollView.DragEffect.Momentum,
			LocalPosition = new VFPosition(0f, -70f, 0f )
		};
		builder.Softness = new Vector2(0f, 10f);
		builder.IsDestroy += () => IsDestroy;
		builder.AddSetting += (GameObject gameObject) =>
		{
			ScrollObject = gameObject;
			// ScrollObject is assigned before the rows are built, and the rows become its
			// children.
			CreateContentListBuilder(ScrollObject);
		};
		return builder;
	}

	// スクロールバー
	private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
	{
		var builder = new VFPrefabBuilder();
		var prefab = new LoadVerticalScrollbarPrefab();
		builder.Prefab = prefab;
		// 適当な値
		builder.LocalPosition = new VFPosition(198f, -71f, 0f);
		builder.NameAndDepth = EventBonusDepth.ScrollBar;
		builder.IsDestroy += () => IsDestroy;
		builder.AddSetting += (gameObject) =>
		{
			ScrollbarPrefabObject = gameObject;
			UIScrollView uIScrollView = ScrollObject.GetComponent<UIScrollView>();
			UIWidget uIWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
			uIWidget.height = (ScrollViewHeight - 10);
			UIScrollBar uIScrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
			UISprite thumb = ScrollbarPrefabObject.GetComponentInChildren<UISprite>();
			// Fore要素の数字は適当
			thumb.depth = 5002;
			// The scrollbar is linked to the view, and the view is then reset so the bar reflects
			// the filled content.
			uIScrollView.verticalScrollBar = uIScrollBar;
			uIScrollView.ResetPosition();
		};
		return builder;
	}

	// スクロール内のリストアイテムを生成
	private static void CreateContentListBuilder(GameObject parent)
	{
		// Rows are placed downward from 180 in steps of ContentHeight, so the rows sit at 180, 90,
		// 0 and -90.
		float positionY = 180;
		int rankIndex = 0;
		foreach( var dto in RankingBonusList)
		{
			var rankingBonusContainerBuilder = CreateRankingBonusContainerBuilder(dto, positionY, rankIndex);
			rankingBonusContainerBuilder.Create(parent);
			positionY = positionY - ContentHeight;
			rankIndex++;

		}
	}

	// contentListへ１つ挿入する内容
	// コンテナ（冠+報酬1~3)
	private static VFGameObjectBuilder CreateRankingBonusContainerBuilder(EventRankingBonusDto contentDto, float positionY, int rankIndex)
	{
		//コンテナ
		var containerBuilder = new VFGameObjectBuilder();
		containerBuilder.Position = new VFPosition(0f, positionY, 0f);
		containerBuilder.NameAndDepth = EventBonusDepth.Contents;
		containerBuilder.HasBoxCollider = true;
		containerBuilder.Width = ScrollViewWidth;
		containerBuilder.Height = ItemHeight;
		containerBuilder.Sprite = EventBonusAtlas.ItemBase;
		containerBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		containerBuilder.AddSetting += (GameObject gameObject) =>
		{
			gameObject.AddComponent<UIDragScrollView>();
			BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
			// This adds 20 to the y size of the row's collider, so the touch area reaches past the
			// visible 80-unit row.
			boxCollider.size += new Vector3( 0, 20f );
		};
		containerBuilder.Children.Add(CreateRewardRankLabelBuilder(contentDto.rank_range));
		// 一位に王冠を付与
		if(rankIndex == 0)
		{
			// The crown goes to the first DTO in list order, whatever its rank_range says.
			containerBuilder.Children.Add(CreateRankingBonusCrownBuilder());
		}
		//報酬フレーム
		for(int i = 0; i < contentDto.item_list.Count; i++)
		{
			// Reward slots sit 65 units apart: x = 0, 65 and 130 for the first three items.
			int itemPositionX = 0 + (i * 65);
			containerBuilder.Children.Add(CreateRankingBonusItemBuilder(contentDto.item_list[i], new VFPosition(itemPositionX, 0f, 0f)));
		}
		return containerBuilder;
	}

	// 報酬に付与する王冠
	private static VFGameObjectBuilder CreateRankingBonusCrownBuilder()
	{
		var builder = new VFGameObjectBuilder{ LocalPosition = new VFPosition(-110f, 6f, 0f), NameAndDepth = EventBonusDepth.Contents, HasBoxCollider = true, Sprite = EventBonusAtlas.BonusCrown};
		return builder;
	}

	// ランキングボーナスの上位報酬
	private static VFGameObjectBuilder CreateRankingBonusItemBuilder(EventRankingBonusItemDto dto, VFPosition position)
	{
		// Each slot is ScrollViewWidth / 2 = 190 wide and holds an icon above a caption.
		var builder = new VFGameObjectBuilder{ LocalPosition = position, NameAndDepth = EventBonusDepth.Contents, HasBoxCollider = false, Width = ScrollViewWidth / 2, Height = 60, Children = { CreateRewardItemIconBuilder(dto), CreateCaptionLabelBuilder(dto.caption) }};
		return builder;
	}

	// 報酬アイテムアイコン
	private static VFGameObjectBuilder CreateRewardItemIconBuilder(EventRankingBonusItemDto dto)
	{
		var builder = new VFGameObjectBuilder();
		builder.LocalPosition = new VFPosition(-45f, 12f, 0f);
		builder.NameAndDepth = EventBonusDepth.RewardItemIcon;
		builder.HasBoxCollider = false;
		builder.AddSetting += (gameObject) =>
		{
			UITexture texture = gameObject.AddComponent<UITexture>();
			texture.name = EventBonusDepth.RewardItemIcon.ToString();
			texture.depth = 13;
			// An item image is used when icon_image_file_name is set, otherwise a card thumbnail
			// from m_card_id.
			if (!string.IsNullOrEmpty(dto.icon_image_file_name))
			{
				SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(texture, SrcServer.Item + dto.icon_image_file_name, null, ImageLoader.SaveDirectoryType.PERSISTENT);
			}
			else
			{
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, texture, dto.m_card_id, dto.evolve_illust_flag, null);
			}
			// サイズ
			texture.width = 42;
			texture.height = 40;
			// UIDragScrollView lets a drag that starts on the icon still scroll the list.
			gameObject.AddComponent<UIDragScrollView>();
			
		};
		return builder;
	}

	// 報酬
	private static IVFGameObjectBuilder CreateRewardRankLabelBuilder(string rankRange)
	{
		var builder = new LabelBuilder();
		builder.NameAndDepth = EventBonusDepth.RewardItemName;
		builder.Height = 80;
		builder.Width = 120;
		// The "[b]" prefix is NGUI markup that renders the rank range in bold.
		builder.Text = "[b]" + rankRange;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.SpacingY = 4;
		builder.Effect = UILabel.Effect.Shadow;
		builder.EffectColor = Color.black;
		builder.FontColor = Color.white;
		builder.Alignment = NGUIText.Alignment.Center;
		builder.LocalPosition = new VFPosition(-141f, -4f, 0f);
		return builder;
	}

	// 報酬（アイテム名)
	private static IVFGameObjectBuilder CreateCaptionLabelBuilder(string title)
	{
		var builder = new LabelBuilder();
		builder.NameAndDepth = EventBonusDepth.BonusTitle;
		builder.Height = 50;
		builder.Width = 128;
		builder.Text = title;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 10;
		builder.FontColor = Color.black;
		builder.Alignment = NGUIText.Alignment.Center;
		builder.LocalPosition = new VFPosition(-45f, -22f, 0f);
		return builder;
	}
}
