/*
 * Builds the event bonus popup: an atlas of its sprites, the data types that two HTTP DAOs hand to
 * their callbacks, and static helpers that assemble the popup from builders. CreatePopup records
 * the chosen tab, raises the destroy flags of the old tabs and list views, and pre-downloads the
 * background. It then fetches point or ranking data and starts a coroutine. The coroutine builds
 * the base popup and tabs when BaseGameObject is null, waits, and then builds the list. The
 * helpers coordinate only through static fields: BaseGameObject is the parent of tabs and lists,
 * and boolean flags are read by the builders' IsDestroy predicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/*
 イベントボーナスアトラス
 */
public class EventBonusAtlas : AbstractVFResourceAtlas {

    /// <summary>アトラス名</summary>
    private const string AtlasName = "EventBonusAtlas";
    /// <summary>
    /// ResourceAtlas must stay declared above the sprite fields. Static initializers run in textual
    /// order, and each Sprite passes ResourceAtlas to its base constructor, so moving this line
    /// below them would give those sprites a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new EventBonusAtlas();
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceAssetBundle.EventBonus; } }

    /// <summary>
    /// Each sprite pairs this atlas with a sprite name through the nested Sprite class at the
    /// bottom of the type.
    /// </summary>
    public static readonly IVFSprite ItemBase = new Sprite("object_event_bonus_base_sliced");
    public static readonly IVFSprite ButtonTabOn = new Sprite("button_transfer_tab_active_slice");
    public static readonly IVFSprite ButtonTabOff = new Sprite("button_transfer_tab_nonactive_slice");
    public static readonly IVFSprite Charm = new Sprite("object_popup_charm_right");
    public static readonly IVFSprite GetIcon = new Sprite("object_event_bonus_get");
    public static readonly IVFSprite GetItemShadow = new Sprite("object_event_bonus_mask_sliced");
    public static readonly IVFSprite LineRed = new Sprite("object_line_red_sliced");
    public static readonly IVFSprite ButtonPopupBrown = new Sprite("button_common_rect_small_brown");
    public static readonly IVFSprite ScrollFrameBar = new Sprite("object_event_bonus_scroll_frame_decoration");
    public static readonly IVFSprite BonusCrown = new Sprite("object_event_bonus_crown");

    /// <summary>スプライト</summary>
    private class Sprite : VFSprite { public Sprite(string name) : base(ResourceAtlas, name) { } }
}



/// <summary>
/// Point tab data delivered to EventPointBonusListDao's callback. current_point is compared with
/// each entry's clear_point to decide which rows are drawn as obtained.
/// </summary>
public class EventPointBonusListDto {
    public EventPointBonusListDto() {}
	public int current_point { get; set; }
	public List<EventPointBonusDto> point_bonus_list { get; set; }
}

/// <summary>
/// One point reward row. A clear_point of 0 suppresses both the point labels and the obtained mark.
/// A non-empty icon_image_file_name is loaded from the item path; otherwise the card thumbnail for
/// m_card_id and evolve_illust_flag is shown.
/// </summary>
public class EventPointBonusDto {
    public EventPointBonusDto() {}
    public int m_card_id { get; set; }
    public bool evolve_illust_flag { get; set; }
    public int clear_point { get; set; }
    public string caption { get; set; }
    public string icon_image_file_name { get; set; }
    public string bg_image_file_name { get; set; }
    public bool new_card_flag { get; set; }
    public string new_card_comment { get; set; }
    public int release_event_story_id { get; set; }
}

/// <summary>
/// Ranking tab data delivered to EventRankingBonusListDao's callback. DrawRankingBonus passes on
/// only ranking_bonus_list.
/// </summary>
public class EventRankingBonusListDto {
    public EventRankingBonusListDto() {}
    public int current_rank { get; set; }
    public List<EventRankingBonusDto> ranking_bonus_list { get; set; }
}

public class EventRankingBonusDto {
    public EventRankingBonusDto() {}
    public string rank_range { get; set; }
    public string bg_image_file_name { get; set; }
    public List<EventRankingBonusItemDto> item_list { get; set; }
}

public class EventRankingBonusItemDto {
    public EventRankingBonusItemDto() {}
    public int m_card_id { get; set; }
    public bool evolve_illust_flag { get; set; }
    public string icon_image_file_name { get; set; }
    public string caption { get; set; }
}

public static class EventBonusListPopupBaseHelper
{
    /// <summary>
    /// Assigned only by the base panel's AddSetting callback and used as the parent of the tabs and
    /// list views. The Draw coroutines rebuild the base only while it is null, and DestroyBasePopup
    /// clears it.
    /// </summary>
    public static GameObject BaseGameObject;
    /// <summary>
    /// Read by the IsDestroy predicates of both the base and mask panels. The close button and
    /// DestroyBasePopup set it to true; Create sets it back to false.
    /// </summary>
    public static bool IsDestroy = false;

    public static void Create(string backgroundFileName)
    {
        // The flag is cleared even when BaseGameObject already exists. In that case nothing new is
        // built, and this call only makes the existing panels' predicates read false again.
        IsDestroy = false;
        if(BaseGameObject == null)
        {
            CreateBasePanelBuilder(backgroundFileName).Create();
            CreateMaskPanelBuilder().Create();
        }
    }

    /// <summary>
    /// Clears the parent reference as well as raising the flag, so the next Draw call rebuilds the
    /// base popup and tabs instead of attaching them to the old object.
    /// </summary>
    public static void DestroyBasePopup()
    {
        BaseGameObject = null;
        IsDestroy = true;
    }

    private static IVFPanelBuilder CreateBasePanelBuilder(string backgroundFileName)
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.Name = "BonusPopupBase";
        builder.Depth = 4001;
        builder.Children.Add(CreateBackgroundBuilder(backgroundFileName));
        builder.Children.Add(CreateCloseButton());
        builder.Children.Add(CreateCharmBuilder(new VFPosition(185f, 276f, 0f)));
        builder.Children.Add(CreatePointBonusLineRedBuilder());
        builder.Children.Add(CreateTitleLabelBuilder());
        builder.Children.Add(CreateSubTitleLabelBuilder());
        builder.Children.Add(CreateScrollBaseBuilder());
        builder.Children.Add(CreateScrollFrameBarPanelBuilder());

        // The predicate reads the static field at call time rather than capturing a value, so
        // later writes to IsDestroy reach panels that already exist.
        builder.IsDestroy += () => IsDestroy;
        // This callback is the only place BaseGameObject receives a value; until the builder
        // invokes it, the field stays null.
        builder.AddSetting += (GameObject gameObject) =>
        {
            BaseGameObject = gameObject;
        };
        builder.Animation = new PopupAnimation();
        return builder;
    }

    private static IVFPanelBuilder CreateMaskPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.Name = "BonusPopupMask";
        // ポップアップ本体の1個下の階層を指定する
        builder.Depth = 4000;
        builder.Children.Add(CreateMaskBuilder());
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }

    /// <summary>背景をつくる</summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(string backgroundFileName)
    {
        return new VFGameObjectBuilder() {
            NameAndDepth = EventBonusDepth.Background,
            Texture = new DlTexture(backgroundFileName),
            LocalPosition = new VFPosition(0, -13f, 0),
            HasBoxCollider = false
        };
    }

    /// <summary>閉じるボタンを作る</summary>
    private static IVFGameObjectBuilder CreateCloseButton()
    {
        return new ButtonBuilder() {
            NameAndDepth = EventBonusDepth.CloseButton,
            Position = new VFPosition(0, -378.0f, 0),
            Sprite = EventBonusAtlas.ButtonPopupBrown,
            ExternalTextKey = "common_button_close",
            SE = ResourceSE.SE_02,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 54,
            Width = 120,
            AddSetting = (GameObject gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // Only the flag is raised here. Unlike DestroyBasePopup, the close button leaves
                // BaseGameObject as it is.
                IsDestroy = true;
            }
        };
    }

    // マスクを作る
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Centered at the origin and sized by ScreenUtil.MaskWidth and MaskHeight, in the panel
        // one depth below the popup body.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = EventBonusDepth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    private static VFGameObjectBuilder CreateCharmBuilder(VFPosition position)
    {
        // The constructor's action sets the widget pivot to Top. The position passed in, (185,
        // 276) from the base panel, therefore places the charm's top-center point.
        return new VFGameObjectBuilder(
            (GameObject gameObject) =>
            {
                UIWidget widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
        }) {
            NameAndDepth = EventBonusDepth.Charm,
            Sprite = EventBonusAtlas.Charm,
            Position = position,
            Animation = new CharmRightAnimation()
        };
    }

    private static IVFGameObjectBuilder CreateScrollBaseBuilder()
    {
        // This 410x500 frame at y -72 surrounds the 374x483 list view that
        // EventPointBonusListHelper places at y -70.
        return new VFGameObjectBuilder { 
            NameAndDepth = EventBonusDepth.ScrollBase,
            Sprite = ChallengeAtlas.ScrollBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 410,
            Height = 500,
            Position = new VFPosition(-1f, -72f, 0)
        };
    }

    private static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        // The title at y 275 and the subtitle at y 237 sit on either side of the red line at y
        // 258. Both texts are fetched from ExternalTextController when the builder is created.
        return new LabelBuilder() {
            NameAndDepth = EventBonusDepth.RewardItemName,
            Height = 50,
            Width = 300,
            Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("event_bonus_label_title"),
            Font = ResourceFont.MainFont,
            FontSize = 22,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Center,
            LocalPosition = new VFPosition(0, 275, 0)
        };
    }

    private static IVFGameObjectBuilder CreateSubTitleLabelBuilder()
    {
        return new LabelBuilder() {
            NameAndDepth = EventBonusDepth.RewardItemName,
            Height = 50,
            Width = 400,
            Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("event_bonus_label_subtitle"),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Center,
            LocalPosition = new VFPosition(0, 237, 0)
        };
    }

    private static VFGameObjectBuilder CreatePointBonusLineRedBuilder()
    {
        return new VFGameObjectBuilder() {
            LocalPosition = new VFPosition(0, 258, 0),
            NameAndDepth = EventBonusDepth.LineRed,
            HasBoxCollider = false,
            Width = 392,
            Sprite = EventBonusAtlas.LineRed,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>バー飾りをセットした共通のパネルを作る</summary>
    private static IVFGameObjectBuilder CreateScrollFrameBarPanelBuilder()
    {
        // The two decoration bars, at y 178 and y -317, go into their own child panel with depth
        // NewPanelDepth.SemiPopupForeground rather than into the base panel directly.
        return new VFPanelBuilder() {
            NameAndDepth = NewPanelDepth.SemiPopupForeground,
            Children = { CreateScrollFrameBarBuilder(178), CreateScrollFrameBarBuilder(-317) }
        };
    }

    /// <summary>バー飾りをつくる</summary>
    private static IVFGameObjectBuilder CreateScrollFrameBarBuilder(float positionY)
    {
        return new VFGameObjectBuilder {
            NameAndDepth = EventBonusDepth.ScrollDecorationBar,
            LocalPosition = new VFPosition(0, positionY, 0),
            Sprite = EventBonusAtlas.ScrollFrameBar
        };
    }
}

public static class EventBonusListPopupBuildHelper
{
    public enum BonusType { POINT = 1, RANKING = 2 }

    /// <summary>
    /// The tab currently shown. The download callback reads it to choose a DAO, and CreateTabs
    /// reads it to decide which tab is active.
    /// </summary>
    public static BonusType _BonusType = BonusType.POINT;

    /// <summary>
    /// Read by the tab container's IsDestroy predicate. CreatePopup sets it to true, and the
    /// container's AfterDestroy sets it back to false.
    /// </summary>
    private static bool IsTabDestroy = false;
    private const string POPUP_BACKGROUND = "bg_event_bonus_popup.png";

    /// <summary>
    /// The int is cast straight to BonusType. 1 takes the point branch and any other value takes
    /// the ranking branch, but CreateTabs adds tab buttons only for 1 and 2.
    /// </summary>
    public static void CreatePopup(int bonusType)
    {
        _BonusType = (BonusType)bonusType;
        // The tab flag and both list flags are raised before the download, so the previous tabs
        // and lists are told to go before the new data is drawn.
        IsTabDestroy = true;
        EventPointBonusListHelper.DestroyListView();
        EventRankingBonusListHelper.DestroyListView();
        // The background is queued for persistent storage. The data request runs inside the
        // pre-download callback, which does not read its result argument.
        SingletonBehaviour<ImageLoader>.Instance.AddPreDownloadGeneralImage(SrcServer.EventRanking + POPUP_BACKGROUND, ImageLoader.SaveDirectoryType.PERSISTENT);
        SingletonBehaviour<ImageLoader>.Instance.StartPreDownload(
           (bool result) => {
               if(_BonusType == BonusType.POINT)
               {
                   new EventPointBonusListDao((EventPointBonusListDto dto) =>
                   {
                       // Drawing runs as a coroutine on the scene controller because it pauses
                       // between building the base and building the list.
                       VFSceneManager.SceneController.StartCoroutine(DrawPointBonus(dto));
                   }).Execute();
               }
               else
               {
                   new EventRankingBonusListDao((EventRankingBonusListDto dto) =>
                   {
                       VFSceneManager.SceneController.StartCoroutine(DrawRankingBonus(dto));
                   }).Execute();
               }
           }
       );
    }

    private static System.Collections.IEnumerator DrawPointBonus(EventPointBonusListDto dto)
    {
        // On the first open, or after DestroyBasePopup, this builds the base, mask and tabs. On a
        // tab switch BaseGameObject is still set, so only the list is built here and the tabs
        // rebuild through their AfterDestroy.
        if (EventBonusListPopupBaseHelper.BaseGameObject == null)
        {
            EventBonusListPopupBaseHelper.Create(SrcServer.EventRanking + POPUP_BACKGROUND);
            CreateTabs();
        }

        // WaitForSeconds resumes on a later frame, so CreateListView, which parents to
        // BaseGameObject, runs at least one frame after Create above.
        yield return new WaitForSeconds(0.02f);

        EventPointBonusListHelper.CreateListView(dto);
    }

    private static System.Collections.IEnumerator DrawRankingBonus(EventRankingBonusListDto dto)
    {
        if (EventBonusListPopupBaseHelper.BaseGameObject == null)
        {
            EventBonusListPopupBaseHelper.Create(SrcServer.EventRanking + POPUP_BACKGROUND);
            CreateTabs();
        }

        yield return new WaitForSeconds(0.02f);

        EventRankingBonusListHelper.CreateListView(dto.ranking_bonus_list);
    }

    private static void CreateTabs()
    {
        // The tabs are never updated in place. When IsTabDestroy makes the container go,
        // AfterDestroy lowers the flag and calls CreateTabs again, rebuilding both buttons for the
        // _BonusType stored at that moment.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = EventBonusDepth.Tab;
        builder.LocalPosition = new VFPosition(0, -150f, 0);
        builder.IsDestroy = () => {
            return IsTabDestroy;
        };
        builder.AfterDestroy = () =>
        {
            IsTabDestroy = false;
            CreateTabs();
        };

        // The active tab is built with true and the other with false. An unlisted enum value
        // leaves the container without children.
        switch (_BonusType)
        {
            case BonusType.POINT:
                builder.Children.Add(CreatePointBonusTabBuilder(true));
                builder.Children.Add(CreateRankingBonusTabBuilder(false));
                break;
            case BonusType.RANKING:
                builder.Children.Add(CreatePointBonusTabBuilder(false));
                builder.Children.Add(CreateRankingBonusTabBuilder(true));
                break;
        }

        builder.Create(EventBonusListPopupBaseHelper.BaseGameObject);
    }
    /// <summary>
    /// The active tab uses the larger 240x70 sprite, font size 19, at (-83, 340), with no click
    /// handler. The inactive tab is smaller, sits lower and farther out at (-110, 337), and its
    /// click calls CreatePopup with POINT, which triggers the tab rebuild and list swap.
    /// </summary>
    private static IVFGameObjectBuilder CreatePointBonusTabBuilder(bool isTabOn)
    {
        var builder = new ButtonBuilder {
            NameAndDepth = EventBonusDepth.PointTab,
            ExternalTextKey = "event_ranking_tab_label_point_bonus",
            SpriteType = UIBasicSprite.Type.Sliced
        };
        // タブの状態( on, off )でセットする数値が違うので分岐して表示する
        if (isTabOn)
        {
            builder.Sprite = EventBonusAtlas.ButtonTabOn;
            builder.Width = 240;
            builder.Height = 70;
            builder.FontSize = 19;
            builder.LocalPosition = new VFPosition(-83, 340, 0);
            builder.LabelPosition = new VFPosition(-9, 6, 0);
        }
        else
        {
            builder.Sprite = EventBonusAtlas.ButtonTabOff;
            builder.Height = 50;
            builder.Width = 184;
            builder.FontSize = 15;
            builder.LocalPosition = new VFPosition(-110, 337, 0);
            builder.LabelPosition = new VFPosition(-7, 3, 0);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
            {
                CreatePopup((int)BonusType.POINT);
            };
        }
        return builder;
    }

    /// <summary>
    /// Mirrors the point tab on the right side. When active it sits at (87, 340); when inactive it
    /// is 178 wide at (110, 337), and clicking it calls CreatePopup with RANKING.
    /// </summary>
    private static IVFGameObjectBuilder CreateRankingBonusTabBuilder(bool isTabOn)
    {
        var builder = new ButtonBuilder {
            NameAndDepth = EventBonusDepth.RankingTab,
            ExternalTextKey = "event_ranking_tab_label_ranking_bonus",
            SpriteType = UIBasicSprite.Type.Sliced
        };
        if (isTabOn)
        {
            builder.Sprite = EventBonusAtlas.ButtonTabOn;
            builder.Width = 240;
            builder.Height = 70;
            builder.FontSize = 19;
            builder.LocalPosition = new VFPosition(87, 340, 0);
            builder.LabelPosition = new VFPosition(-9, 6, 0);
        }
        else
        {
            builder.Sprite = EventBonusAtlas.ButtonTabOff;
            builder.Width = 178;
            builder.Height = 50;
            builder.FontSize = 15;
            builder.LocalPosition = new VFPosition(110, 337, 0);
            builder.LabelPosition = new VFPosition(-7, 3, 0);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
            {
                CreatePopup((int)BonusType.RANKING);
            };
        }
        return builder;
    }
}

/// <summary>
/// Cgi selects WebCgi.EventPointBonusListCgi. The base class delivers the result to the callback,
/// which CreatePopup uses to start DrawPointBonus.
/// </summary>
public class EventPointBonusListDao : AbstractVFHttpConnectLitDao<EventPointBonusListDto>
{
    public EventPointBonusListDao(Action<EventPointBonusListDto> callback) : base(callback) { }
    protected override IVFCgi Cgi { get { return WebCgi.EventPointBonusListCgi; } }
}

public static class EventPointBonusListHelper
{
	/// <summary>
	/// Copied from the DTO by CreateListView and read while the rows are built.
	/// </summary>
	private static int CurrentPoint;
	private static List<EventPointBonusDto> PointBonusList;
    /// <summary>
    /// Set in the scroll view's AddSetting and read in the scrollbar's AddSetting, so the scroll
    /// view must be created first.
    /// </summary>
    private static GameObject ScrollObject;
    private static GameObject ScrollbarPrefabObject;
    /// <summary>
    /// The view is 374x483. Rows are 80 tall and placed 88 apart.
    /// </summary>
    private static int ScrollViewHeight = 483;
    private static int ScrollViewWidth = 374;
    private static int ItemHeight = 88;
    /// <summary>
    /// Read by the IsDestroy predicates of both the scroll view and the scrollbar. DestroyListView
    /// raises it and CreateListView lowers it.
    /// </summary>
    private static bool IsDestroy = false;

    public static void CreateListView(EventPointBonusListDto pointBonusData)
    {
        IsDestroy = false;
        CurrentPoint = pointBonusData.current_point;
        PointBonusList = pointBonusData.point_bonus_list;

        // An empty list builds neither the scroll view nor the scrollbar, leaving only the frame;
        // a null list throws here. The scroll view is created before the scrollbar because the
        // scrollbar's setup reads ScrollObject.
        if (PointBonusList.Count > 0)
        {
            CreateScrollViewBuilder().Create(EventBonusListPopupBaseHelper.BaseGameObject);
            CreateScrollBarPrefabBuilder().Create(EventBonusListPopupBaseHelper.BaseGameObject);
        }
    }

    public static void DestroyListView()
    {
        IsDestroy = true;
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        return new VFScrollViewBuilder
        {
            Depth = 4002,
            Name = "BonusListView",
            Height = ScrollViewHeight,
            Width = ScrollViewWidth,
            MarginTop = 10000,
            MarginBottom = 10000,
            DisableDragIfFits = true,
            DragEffect = UIScrollView.DragEffect.Momentum,
            LocalPosition = new VFPosition(0, -70, 0),
            Softness = new Vector2(0, 10),
            IsDestroy = delegate { return IsDestroy; },
            AddSetting = delegate(GameObject gameObject)
            {
                // The created scroll object is kept for the scrollbar and immediately filled with
                // one row per bonus as direct children.
                ScrollObject = gameObject;
                CreateContentListBuilder(ScrollObject);
            }
        };
    }

    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        LoadVerticalScrollbarPrefab loadPrefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = loadPrefab;
        builder.LocalPosition = new VFPosition(198f, -71, 0);
        builder.NameAndDepth = EventBonusDepth.ScrollBar;
        builder.IsDestroy += () => { return IsDestroy; };
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ScrollbarPrefabObject = gameObject;
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
            UIWidget uiWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // The bar is 483 - 10 = 473 tall. Its x of 198 places it just right of the view, whose
            // half-width is 187.
            uiWidget.height = ScrollViewHeight - 10;
            UIScrollBar scrollbar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
            UISprite bg = ScrollbarPrefabObject.GetComponentInChildren<UISprite>();
            bg.depth = 5002;
            // The bar is linked to the view before ResetPosition, so the reset also positions the
            // newly attached bar.
            scrollView.verticalScrollBar = scrollbar;
            scrollView.ResetPosition();
        };
        return builder;
    }

    private static void CreateContentListBuilder(GameObject parent)
    {
		// Rows descend from y 190 in steps of ItemHeight (88): row 0 at 190, row 1 at 102, row 2
		// at 14, row 5 at -250. With rows 80 tall, this leaves an 8-unit gap between them.
		float itemPositionY = 190.0f;
		foreach(EventPointBonusDto bonusData in EventPointBonusListHelper.PointBonusList)
		{
			var builder = CreatePointBonusContentBuilder(bonusData, itemPositionY);
			builder.Create(parent);

			itemPositionY -= EventPointBonusListHelper.ItemHeight;
		}
    }

	private static VFGameObjectBuilder CreatePointBonusContentBuilder(EventPointBonusDto dto, float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.Position = new VFPosition(0, positionY, 0);
		builder.NameAndDepth = EventBonusDepth.Contents;
        builder.HasBoxCollider = true;
        builder.Width = EventPointBonusListHelper.ScrollViewWidth;
        builder.Height = 80;
        builder.Sprite = EventBonusAtlas.ItemBase; 
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        builder.AddSetting += delegate (GameObject gameObject)
        {
            // UIDragScrollView lets a drag that starts on a row scroll the list. The collider's
            // height is then increased by 20 over the size the builder gave it.
            gameObject.AddComponent<UIDragScrollView>();

            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            collider.size += new Vector3(0, 20);
        };

		builder.Children.Add(CreateRewardItemIconBuilder(dto));

        // With clear_point 0, neither the number nor the unit label is added.
        if(dto.clear_point != 0) 
        {
			builder.Children.Add(CreateRewardPointLabelBuilder(dto.clear_point));
			builder.Children.Add(CreateRewardPointPtLabelBuilder());
        }

        builder.Children.Add(CreateCaptionLabelBuilder(dto.caption));

		// Example: with CurrentPoint 1500, a row with clear_point 1000 gets the shadow and the get
		// icon, while one with clear_point 2000 does not. A row with clear_point 0 is never
		// marked.
		if(dto.clear_point != 0 && CurrentPoint >= dto.clear_point) {
            builder.Children.Add(CreatePointBonusGetItemShadowBuilder());
            builder.Children.Add(CreatePointBonusGetIconBuilder());
        }

        return builder;
    }

    private static VFGameObjectBuilder CreateRewardItemIconBuilder(EventPointBonusDto dto)
    {
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.LocalPosition = new VFPosition(-40f, -1f, 0);
        builder.NameAndDepth = EventBonusDepth.RewardItemIcon;

        builder.AddSetting += delegate (GameObject gameObject)
        {
            // The texture is added in the setup callback rather than through builder properties,
            // at depth 13. Its size is set to 60x60 after the image request is issued, and it also
            // gets UIDragScrollView so drags on the icon still scroll.
            UITexture uiTexture = gameObject.AddComponent<UITexture>();
            uiTexture.name = EventBonusDepth.RewardItemIcon.ToString();
            uiTexture.depth = 13;

            if(!string.IsNullOrEmpty(dto.icon_image_file_name))
            {
                SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(uiTexture, SrcServer.Item + dto.icon_image_file_name, null, ImageLoader.SaveDirectoryType.PERSISTENT);
            }
            else
            {
                SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, uiTexture, dto.m_card_id, dto.evolve_illust_flag);
            }

            uiTexture.width = 60;
            uiTexture.height = 60;
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateRewardPointLabelBuilder(int clearPoint)
    {
        // "[b]" is NGUI bold markup. The number is right-aligned at x -148, and the unit label
        // below it at y -9 uses the same alignment and position.
        return new LabelBuilder() {
            NameAndDepth = EventBonusDepth.RewardItemName,
			Height = 50,
			Width = 100,
			Text = "[b]" + clearPoint.ToString(),
            Font = ResourceFont.MainFont,
            FontSize = 17,
            FontColor = Color.white,
			Effect = UILabel.Effect.Shadow,
			EffectColor = Color.black,
            Alignment = NGUIText.Alignment.Right,
			LocalPosition = new VFPosition(-148, 0, 0)
        };
    }

	private static IVFGameObjectBuilder CreateRewardPointPtLabelBuilder()
    {
        return new LabelBuilder() {
			NameAndDepth = EventBonusDepth.RewardItemName,
			Height = 50,
			Width = 100,
			Text = "[b]" + SingletonBehaviour<ExternalTextController>.Instance.GetText("event_bonus_label_pt"),
			Font = ResourceFont.MainFont,
			FontSize = 17,
			FontColor = Color.white,
			Effect = UILabel.Effect.Shadow,
			EffectColor = Color.black,
			Alignment = NGUIText.Alignment.Right,
			LocalPosition = new VFPosition(-148, -9, 0)
        };
    }

	private static IVFGameObjectBuilder CreateCaptionLabelBuilder(string title)
    {
        return new LabelBuilder {
			NameAndDepth = EventBonusDepth.BonusTitle,
			Height = 50,
			Width = 186,
			Text = title,
			Font = ResourceFont.MainFont,
			FontSize = 16,
			FontColor = Color.black,
			Alignment = NGUIText.Alignment.Left,
			LocalPosition = new VFPosition(89, 0, 0)
        };
    }

    private static VFGameObjectBuilder CreatePointBonusGetItemShadowBuilder()
    {
        // Centered at x 43 with width 288, the shadow spans x -101 to 187. Its right edge meets
        // the row's right edge at 374 / 2.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition(43, 0, 0),
            NameAndDepth = EventBonusDepth.GetItemShadow,
            HasBoxCollider = false,
            Width = 288,
            Height = 80,
            Sprite = EventBonusAtlas.GetItemShadow, 
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    private static VFGameObjectBuilder CreatePointBonusGetIconBuilder()
    {
        // The get icon is placed at x 143, inside the right part of the shadow.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition(143, 0, 0),
            NameAndDepth = EventBonusDepth.GetIcon,
            HasBoxCollider = false,
            Sprite = EventBonusAtlas.GetIcon,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }
}

/// <summary>
/// Cgi selects WebCgi.EventRankingBonusListCgi. CreatePopup's callback on this DAO starts
/// DrawRankingBonus.
/// </summary>
public class EventRankingBonusListDao : AbstractVFHttpConnectLitDao<EventRankingBonusListDto>
{
    public EventRankingBonusListDao(Action<EventRankingBonusListDto> callback) : base(callback) { }
    protected override IVFCgi Cgi { get { return WebCgi.EventRankingBonusListCgi; } }
}
