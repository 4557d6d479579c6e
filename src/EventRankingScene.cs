/*
 * Builds the event ranking screen: a fixed panel with the player's rank, event points, partner
 * thumbnail and buttons, and a control panel with a border pull-down and a scrolling list of
 * ranked users. The Dao callback stores the fetched EventRankingDto in Dto and picks the border to
 * show into NowDisplayBorder and the session BorderId. Init then waits one frame in a coroutine
 * before building the ranking part. Choosing a border in the pull-down sets IsDestroy, which tears
 * down every list part that polls it, fetches the ranking again, and rebuilds the list and its
 * scrollbar under Parent. The static RankingScrollObject links the list to the scrollbar, so the
 * list must be created first.
 */
using LANNEZO.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * イベントランキング画面
 */
public class EventRankingScene : AbstractVFScene
{
    //ランキングのリストアイテムの高さ
    private const int ItemHeight = 48;

    //ランキングのリストアイテムの幅
    private const int ItemWidth = 230;

    //リストアイテムのハイライト幅
    private const int HighLightWidth = 209;

    //ユーザフレームの高さ
    private const int UserFrameHeight = 77;

    //ユーザフレーム同士のマージン
    private const int MarginHeight = 7;

    //ここから下BorderImageヘッダ

    //ボーダー画像の高さ
    private const int BorderImageHeight = 19;

    /// <summary>
    /// Border下スクロール時の位置
    /// </summary>
    public enum BorderPositionType
    {
        /// <summary>自分のところまでランキング下スクロール</summary>
        Mine = 1,
        /// <summary>一番上のランキングまでスクロール</summary>
        Top = 2,
        /// <summary>ボーダーを基準としたスクロール</summary>
        FocusBorder = 3
    }
    #region enum -------------------------------------

    /// <summary>
    /// Pull-down animation state. A tap on the pull-down moves Closed or Closing to Opening and
    /// Opening or Opened to Closing; the list's Update finishes the move to Opened or Closed.
    /// </summary>
    private enum PullDownStatus
    {
        Closed,
        Opening,
        Opened,
        Closing,
    }

    /// <summary>
    /// Passed as NameAndDepth to the builders; several builders share one member (MyPartner,
    /// BonusButton, MyRank, UserPointLabel, WithinBonusRange).
    /// </summary>
    private enum Depth
    {
        Background,
        TitleBase,
        TitleLabel,
        WhatsRanking,
        WithinBonusRange,
        MyRankingLabel,
        MyEventPointLabel,
        MyPartner,
        BonusButton,
        BorderCheckButton,
        CalculatingImage,
        CalculatingLabel,
        UpdateDate,
        MaskButton,
        PullDownList,
        PullDownLine,
        PullDownHighLight,
        ItemLabel,
        PullDown,
        PullDownLabel,
        UserFrame,
        Border,
        RankImage,
        RankLabel,
        MyPartnerFile,
        UserNameLabel,
        UserPointLabel,
        MyRank
    }


    /// <summary>
    /// ボトムメニュータブタイプ
    /// 1.ボトムメニュー→イベントランキング(デフォルト表示)
    /// 2.イベントランキングボタン → ランキングBonus
    /// </summary>
    private enum TabType
    {
        EventRanking = 1,
        RankingBonus = 2,
    }

    #endregion

    /// <summary>
    /// Ranking data from the last fetch; it is replaced in the pull-down item click callback, and
    /// every builder below reads it when it runs.
    /// </summary>
    private EventRankingDto Dto;

    /// <summary>
    /// マイファイルの更新があった場合は、true
    /// マイファイルに戻るを克服するために、内部で切り替える
    /// どこでこのフラグを切り替えるかによって遷移及び表示仕方が変更になる
    /// </summary>
    bool IsMyFileChanged = false;

    /// <summary>
    /// ScrollView下部のマイファイルのクリック時に切り替える
    /// ランキング→マイファイル：true
    /// マイファイル→ランキング：false
    /// </summary>
    bool IsScrollMyFileChanged = false;
    #region static ------------------------------
    /// <summary>
    /// スクロール用のprefabのインスタンス　
    /// </summary>
    private static GameObject RankingScrollbarPrefabObject;

    /// <summary>
    /// 現在表示しているランキング
    /// </summary>
    private EventRankingBorderDto NowDisplayBorder;

    /// <summary>
    /// ランキングスクロールビュー
    /// </summary>
    static GameObject RankingScrollObject = null;
    #endregion

    /// <summary>
    /// Shared by the pull-down button, its list, mask and caption label; each reads or moves it on
    /// tap or per frame.
    /// </summary>
    private PullDownStatus Status;
    /// <summary>
    /// While true, the ranking scroll view, its scrollbar and the pull-down item scroll view are
    /// destroyed; it is set on a border choice and cleared once the new data arrives.
    /// </summary>
    private bool IsDestroy = false;
    /// <summary>
    /// Control panel object captured when it is created, so that the rebuilt list and scrollbar can
    /// be attached to it later.
    /// </summary>
    private GameObject Parent;

    /// <summary>
    /// Each read resets the session BorderId to 0 and returns a new Dao whose callback fills Dto
    /// and NowDisplayBorder.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            // Stays 0 when no border matches display_target_range_type, since the loop below only
            // writes it on a match.
            SessionManager.EventRanking.BorderId = 0;
            // The callback stores the whole response first, because the border lookup and every
            // builder read from Dto.
            return new EventRankingDao((dto) =>
            {
                Dto = dto;

                //表示に必要な情報の取得
                foreach (var border in dto.border_list)
                {
                    //表示ボーダー取得
                    if (border.target_range_type == dto.display_target_range_type)
                    {
                        //in Sessionに格納
                        SessionManager.EventRanking.BorderId = dto.display_target_range_type;
                        // If more than one border matches, the last one in border_list wins.
                        NowDisplayBorder = border;
                    }
                }

                // No border matched the display type, so the first entry is shown; the session
                // BorderId is then left at 0.
                if (NowDisplayBorder == null)
                {
                    // Assumes border_list has at least one entry.
                    NowDisplayBorder = dto.border_list[0];
                }

            });
        }
    }

    /// <summary>
    /// BGMの取得
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                EventHeaderBuildHelper.CreateCommonHeaderPanel(false),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,FooterBuildHelper.AllButtonsEnableState,false),
                this.CreateBackgroundPanelBuilder()
            };
        }

    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public override void Init()
    {
        // The coroutine waits one frame before building, so the ranking panel is created after the
        // scene's own panels.
        VFSceneManager.SceneController.StartCoroutine(this.CreateRankingTab());
    }

    #region Background

    /// <summary>
    /// Holds the fixed top part of the screen; the unset icon and the within-range balloon are
    /// added only when the Dto flags call for them.
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();

        panelBuilder.NameAndDepth = NewPanelDepth.SceneBase;

        panelBuilder.Children.Add(CreateBackgroundBuilder());

        panelBuilder.Children.Add(CreateTitleBaseBuilder());

        panelBuilder.Children.Add(CreateWhatsEventRankingButtonBuilder());

        panelBuilder.Children.Add(CreateRankingLabelBuilder());

        panelBuilder.Children.Add(CreateEventPointLabelBuilder());

        // When no partner is set, the unset icon is added and the partner button below is still
        // added at the same spot and size.
        if (Dto.my_partner_set_flag == false)
        {
            panelBuilder.Children.Add(CreateUnsetIconBuilder());
        }

        panelBuilder.Children.Add(CreateMyPartnerBuilder());

        panelBuilder.Children.Add(CreateBonusButtonBuilder());

        panelBuilder.Children.Add(CreateBorderCheckButtonBuilder());

        panelBuilder.Children.Add(CreateBackButtonBuilder());

        // The balloon telling the player they are within the bonus range appears only when the
        // server flag is set.
        if (Dto.within_bonus_range_flag)
        {
            panelBuilder.Children.Add(CreateWithinBonusRangeRootBuilder());
        }

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = EventRankingAtlas.Background
        };
    }

    /// <summary>
    /// Advanced sprite with a tiled centre, so the 320 wide title base repeats its middle instead
    /// of stretching it.
    /// </summary>
    private IVFGameObjectBuilder CreateTitleBaseBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TitleBase;
        builder.Sprite = EventRankingAtlas.TitleBase;
        builder.Position = new VFPosition(-81, 322);
        builder.Width = 320;
        builder.SpriteType = UIBasicSprite.Type.Advanced;
        builder.AddSetting += (gameObject) =>
        {
            var sprite = gameObject.GetComponent<UISprite>();
            sprite.centerType = UIBasicSprite.AdvancedType.Tiled;
        };

        builder.Children.Add(CreateTitleLabelBuilder());

        return builder;

    }

    private IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TitleLabel;
        builder.Message = new VFMessage("イベントランキング");
        builder.Height = 30;
        builder.Width = 200;
        builder.LocalPosition = new VFPosition(39, -1);
        builder.FontColor = Color.white;
        builder.Effect = UILabel.Effect.Shadow;
        builder.FontSize = 22;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.AddSetting += (gameObject) =>
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            // Half-transparent black shadow offset by 2 pixels right and 2 down.
            label.effectColor = new Color(0, 0, 0, 0.5f);
            label.effectDistance = new Vector2(2, 2);
        };

        return builder;
    }

    /// <summary>
    /// Tappable partner thumbnail that leads to the partner screen.
    /// </summary>
    private IVFGameObjectBuilder CreateMyPartnerBuilder()
    {
        UITexture texture = null;

        // The setup callback names the texture, puts it at depth 13 and starts loading the card's
        // square thumbnail with the evolved-illustration flag.
        VFButtonBuilder builder = new VFButtonBuilder(
        gameObject =>
        {
            texture = (UITexture)gameObject.GetComponent<UITexture>();
            texture.name = EventBonusDepth.RewardItemIcon.ToString();
            texture.depth = 13;

            SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
            ImageLoader.CardImageType.THUMB_SQUARE,
            texture,
            Dto.my_partner_card_id,
            Dto.my_partner_evolve_illust_flag);
        });

        builder.NameAndDepth = Depth.MyPartner;
        builder.SE = ResourceSE.SE_01;
        builder.Width = 90;
        builder.Height = 90;
        builder.LocalPosition = new VFPosition(-136, 231);
        builder.OnClick += () =>
        {
            Scene.MyPartner.Move();
        };

        return builder;
    }


    /// <summary>
    /// Placeholder drawn at the same position and size as the partner button when Dto says no
    /// partner is set.
    /// </summary>
    private IVFGameObjectBuilder CreateUnsetIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.MyPartner;
        builder.Sprite = builder.Sprite = EventRankingAtlas.PatnerUnSetIcon;
        builder.Width = 90;
        builder.Height = 90;
        builder.LocalPosition = new VFPosition(-136, 231);

        return builder;
    }

    /// <summary>
    /// Question-mark button that opens a web view on the event ranking explanation.
    /// </summary>
    private IVFGameObjectBuilder CreateWhatsEventRankingButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.WhatsRanking;
        builder.Width = 45;
        builder.Height = 41;
        builder.Sprite = EventRankingAtlas.WhatEventRanking;
        builder.Position = new VFPosition(197, 327);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            // The URL is the shared banner web address with a fixed query string appended.
            new WebViewBuilder(0)
            {
                Url = WebCgi.FlickBannerToWeb.Url +
                "&tf=51aG93W3QuW3BsYWlfZWZlbnQfdmEva2lvZw"
            }.Create();
        };

        return builder;
    }

    /// <summary>
    /// 範囲内表示画像
    /// </summary>
    private IVFGameObjectBuilder CreateWithinBonusRangeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.WithinBonusRange;
        builder.LocalPosition = new VFPosition(20.5f, 25);
        builder.Sprite = EventRankingAtlas.WithinBonusRange;
        return builder;
    }

    /// <summary>
    /// Root of the balloon; it carries the animation, and its child holds the image at a small
    /// offset.
    /// </summary>
    private IVFGameObjectBuilder CreateWithinBonusRangeRootBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.WithinBonusRange;
        builder.Animation = new EventRankingBalloonEffectAnimation();
        builder.Position = new VFPosition(171, 240, 0);
        builder.Animation = new EventRankingBalloonEffectAnimation();
        builder.Children.Add(CreateWithinBonusRangeBuilder());
        return builder;
    }

    private IVFGameObjectBuilder CreateRankingLabelBuilder()
    {
        // A rank of 0 shows the external unranked text instead of a number.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.MyRankingLabel,
            Message = Dto.rank == 0 ? new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_bonus_label_unranked")) : new VFMessage(Dto.rank.ToString()),
            Font = ResourceFont.StatusFont,
            FontSize = 35,
            Height = 50,
            Width = 200,
            LocalPosition = new VFPosition(20, 240),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    private IVFGameObjectBuilder CreateEventPointLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.MyEventPointLabel,
            Message = new VFMessage(Dto.event_point.ToString()),
            Font = ResourceFont.StatusFont,
            FontSize = 30,
            Height = 25,
            Width = 100,
            LocalPosition = new VFPosition(118, 190),
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// Opens the bonus list popup, passing 2 to the helper.
    /// </summary>
    private IVFGameObjectBuilder CreateBonusButtonBuilder()
    {
        ButtonBuilder builder = new ButtonBuilder();
        builder.NameAndDepth = Depth.BonusButton;
        builder.Sprite = EventRankingAtlas.CommonRedLargeButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(-98, -298);
        builder.ExternalTextKey = "button_event_ranking_bonus_list";
        builder.SE = ResourceSE.SE_01;
        builder.Width = 190;
        builder.OnClick += () =>
        {
            EventBonusListPopupBuildHelper.CreatePopup(2);
        };

        return builder;
    }

    /// <summary>
    /// Opens the border check popup.
    /// </summary>
    private IVFGameObjectBuilder CreateBorderCheckButtonBuilder()
    {
        ButtonBuilder builder = new ButtonBuilder();
        builder.NameAndDepth = Depth.BorderCheckButton;
        builder.Sprite = EventRankingAtlas.CommonRedLargeButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(101, -298);
        builder.ExternalTextKey = "button_event_ranking_border_check";
        builder.SE = ResourceSE.SE_01;
        builder.Width = 190;
        builder.OnClick += () =>
        {
            BorderCheckPopupBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// ランキングタブの生成
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreateRankingTab()
    {
        yield return 0;

        // Builds the ranking part and creates it at once, outside the scene's PanelList.
        CreateRankingTabPanelBuilder().Create();
    }

    /// <summary>
    /// ランキングの描画部分
    /// </summary>
    private IVFPanelBuilder CreateRankingTabPanelBuilder()
    {
        //idから、現在表示するランキングを見つける。
        foreach (var border in Dto.border_list)
        {
            //表示ボーダー取得
            if (border.target_range_type == SessionManager.EventRanking.BorderId)
            {
                NowDisplayBorder = border;
            }
        }
        // The callback keeps the created panel in Parent for rebuilding the list after a border
        // change.
        VFPanelBuilder parent = new VFPanelBuilder(gameObject => { Parent = gameObject; });
        parent.NameAndDepth = NewPanelDepth.Control;

        //ランキング集計中は表示させない
        if (SessionManager.EventCommon.ranking_calculating_flag == false)
        {
            parent.Children.Add(CreatePullDownPanelBuilder());
            parent.Children.Add(CreateRankingScrollViewBuilder());
            parent.Children.Add(CreateRankingScrollBarPrefabBuilder());
            parent.Children.Add(CreateUpdateDateLabelBuilder());
        }
        else
        {
            parent.Children.Add(CreateCalculatingImageBuilder());
            parent.Children.Add(CreateCalculatingLabelBuilder());
        }

        return parent;
    }

    private IVFGameObjectBuilder CreateCalculatingImageBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CalculatingImage,
            Sprite = EventRankingAtlas.CalculatingImage,
            Position = new VFPosition(0, -100)
        };
    }

    /// <summary>
    /// Announcement text under the calculating image, up to four lines in a 410 by 77 box.
    /// </summary>
    private IVFGameObjectBuilder CreateCalculatingLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.CalculatingLabel,
            Position = new VFPosition(0, -225),
            Message = new VFMessage(Dto.announce_date),
            FontSize = 18,
            Width = 410,
            Height = (int)UserFrameHeight,
            MaxLine = 4,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor("#8294a3", null)
        };

    }

    /// <summary>
    /// バックボタン
    ///
    /// マイファイルからランキングへ画面遷移した時はマイファイルへ
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBackButtonBuilder()
    {
        // Reuses the BonusButton depth; a tap always moves to the event my page scene.
        ButtonBuilder builder = new ButtonBuilder();
        builder.NameAndDepth = Depth.BonusButton;
        builder.Sprite = EventRankingAtlas.BackButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(-189, 321);
        builder.LabelPosition = new VFPosition(3, 0, 0);
        builder.FontSize = 18;
        builder.ExternalTextKey = "common_button_back_top";
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            Scene.EventMypage.Move();
        };

        return builder;
    }

    /// <summary>
    /// ボーダー選択プルダウンの生成
    /// </summary>
    private IVFPanelBuilder CreatePullDownPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = NewPanelDepth.Foreground,
            Children =
                     {
                         CreateSortPullDownBuilder()
                     }
        };
    }

    /// <summary>
    /// 画面上部のプルダウン
    /// </summary>
    private IVFGameObjectBuilder CreateSortPullDownBuilder()
    {
        GameObject parent = null;

        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            parent = gameObject;
        });

        builder.NameAndDepth = Depth.PullDown;
        builder.Width = (int)ItemWidth;
        builder.Height = 34;
        builder.LocalPosition = new VFPosition(-118, 125);
        builder.SE = ResourceSE.SE_01;
        builder.Sprite = EventRankingAtlas.PulldownBase;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        builder.Children.Add(CreateCurrentSelectedSortTypeLabelBuilder());

        builder.OnClick += () =>
        {
            // Closing is turned back into Opening, so a tap during the close animation reopens the
            // list instead of waiting for it to finish.
            switch (this.Status)
            {
                case PullDownStatus.Closed:
                case PullDownStatus.Closing:
                    Status = PullDownStatus.Opening;
                    break;
                case PullDownStatus.Opening:
                case PullDownStatus.Opened:
                    Status = PullDownStatus.Closing;
                    break;
            }

            // First open, or open after the list was destroyed on reaching Closed: both the list
            // and a fresh mask are built under the button.
            if (Status == PullDownStatus.Opening && parent.transform.childCount == 1)
            {
                CreateListBaseBuildHelper().Create(parent);
                CreateMaskButtonBuilder().Create(parent);
            }
            // A tap while closing keeps the list, but its mask is already gone, so only the mask
            // is rebuilt.
            else if (Status == PullDownStatus.Opening && parent.transform.Find(Depth.MaskButton.ToString()) == null)
            {
                CreateMaskButtonBuilder().Create(parent);
            }
        };

        return builder;
    }

    /// <summary>
    /// Shows the display text of the current border on the pull-down button.
    /// </summary>
    private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();;
        builder.NameAndDepth = Depth.PullDownLabel;
        builder.LocalPosition = new VFPosition(-12.2f, 1);
        builder.Message = new VFMessage(NowDisplayBorder.display_text);
        builder.FontSize = 17;
        builder.FontColor = Color.white;
        builder.Width = 185;
        builder.Height = 17;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        // Only while Closing does it return a message, the current border's text; in every other
        // state it returns null, so a new choice shows up as the list closes.
        builder.UpdateText += () =>
        {
            if (Status != PullDownStatus.Closing) return null;
            return new VFMessage(NowDisplayBorder.display_text);
        };

        return builder;
    }

    /// <summary>
    /// MaskButtonを作成
    /// </summary>
    private IVFGameObjectBuilder CreateMaskButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.MaskButton;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Position = ScreenUtil.BodyAreaPosition;
        builder.OnClick += () =>
        {
            Status = PullDownStatus.Closing;
        };
        // The mask is destroyed as soon as Closing starts, while the list itself stays until its
        // animation ends.
        builder.IsDestroy += () => Status == PullDownStatus.Closing;

        return builder;
    }

    /// <summary>
    /// データ更新日時の生成
    /// </summary>
    private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
    {
        // Update time of the ranking data, filled into an external format text.
        return new LabelBuilder()
        {
            NameAndDepth = Depth.UpdateDate,
            LocalPosition = new VFPosition(140, 123),
            Text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_ranking_update_date"), Dto.ranking_update_date),
            FontSize = 12,
            Width = 150,
            Height = 40,
            SpacingY = 3,
            Alignment = NGUIText.Alignment.Right,
            FontColor = new Color(0.5f, 0.5f, 0.5f)
        };
    }

    /// <summary>
    /// Pull-down list base; its Update drives the Opening and Closing timers and it is destroyed
    /// once the state reaches Closed.
    /// </summary>
    private IVFGameObjectBuilder CreateListBaseBuildHelper()
    {
        // Elapsed open time in seconds, kept between 0 and 0.1; at about 60 frames a second the
        // open or close takes about six frames.
        float progress = 0;

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PullDownList;
        builder.Width = ItemWidth;
        builder.Height = 360;
        builder.LocalPosition = new VFPosition(0, -18);
        builder.LocalScale = new Vector3(1, 1, 1);
        builder.Sprite = EventRankingAtlas.PulldownList;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.AddSetting += (gameObject) =>
        {
            var sprite = gameObject.GetComponent<UISprite>();
            // Top pivot, so the 360 high list hangs down from its anchor under the button.
            sprite.pivot = UIWidget.Pivot.Top;
        };
        builder.Update += () =>
        {
            switch (Status)
            {
                case PullDownStatus.Closed:
                    break;
                case PullDownStatus.Closing:

                    progress -= Time.deltaTime;

                    // Clamped to 0 so a later open starts from a closed value.
                    if (progress <= 0)
                    {
                        progress = 0;

                        Status = PullDownStatus.Closed;
                    }

                    break;
                case PullDownStatus.Opened:
                    break;
                case PullDownStatus.Opening:

                    progress += Time.deltaTime;

                    // Clamped to 0.1 so a close started now takes the full 0.1 seconds back to 0.
                    if (progress >= 0.1f)
                    {
                        progress = 0.1f;

                        Status = PullDownStatus.Opened;
                    }

                    break;
            }
        };
        builder.UpdateAlpha += () => 1;
        builder.IsDestroy += () => Status == PullDownStatus.Closed;

        builder.Children.Add(CreatePullDownScrollViewBuilder());

        return builder;
    }

    /// <summary>
    /// Scroll view with one button per border; it numbers each entry in order, and the item builder
    /// uses that number for placement.
    /// </summary>
    private IVFGameObjectBuilder CreatePullDownScrollViewBuilder()
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = NewPanelDepth.SemiPopupScrollView;
        builder.Width = ItemWidth;
        builder.Height = 354;
        builder.LocalPosition = new VFPosition(0, -180);
        builder.LocalScale = new Vector3(1, 1, 1);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        if (Dto.border_list != null)
        {
            for (int i = 0; i < Dto.border_list.Count; i++)
            {
                // SortNumber must be set before the item builder runs, since its Y position is
                // computed from it.
                Dto.border_list[i].SortNumber = i;

                // The last item gets no separator line below it.
                builder.Children.Add(CreateItemButtonBuilder(Dto.border_list[i], i == Dto.border_list.Count - 1));
            }
        }
        // Destroyed together with the ranking list on a border change, so a reopened pull-down is
        // built from the new data.
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    private IVFGameObjectBuilder CreateItemButtonBuilder(EventRankingBorderDto dto, bool isLastItem)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.PullDownHighLight;
        builder.SE = ResourceSE.SE_01;

        // Unselectable borders get the mask sprite, a 20 percent alpha disabled tint and IsEnabled
        // returning false; the current border gets the highlight; the rest are transparent.
        if (dto.selectable_flag == false)
        {
            builder.Sprite = PopUpAtlas.CommonMaskBackground;
            builder.Disabled = new Color(1, 1, 1, 0.2f);
        }
        else if (dto.target_range_type == NowDisplayBorder.target_range_type)
        {
            builder.Sprite = EventRankingAtlas.PulldownHighLight;
        }
        else
        {
            builder.Sprite = EventRankingAtlas.Transparent;
        }
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = (int)HighLightWidth;
        builder.Height = 34;
        builder.Pressed = Color.white;

        if (dto.selectable_flag == false)
        {
            builder.IsEnabled += () => false;
        }
        builder.AddSetting += (gameobject) =>
        {
            BoxCollider boxCollider = gameobject.GetComponent<BoxCollider>();

            // Makes the hit area 20 taller than the 34 high button to cover the gap between rows.
            boxCollider.size += new Vector3(0, 20);
        };

        // Rows step down by 48 from 180 with small offsets; with five borders, item 0 sits at
        // 180-48+24-1=155, item 1 at 180-96+24+3=111 and item 4 at 180-240+24+7=-29.
        float baseHeight = 180;

        // A list with one border takes this first branch, since its only entry has SortNumber 0.
        if (dto.SortNumber == 0)
        {
            builder.LocalPosition = new VFPosition(-2, baseHeight + (-ItemHeight * (dto.SortNumber + 1) + ItemHeight / 2 - 1));
        }
        else if (dto.SortNumber == Dto.border_list.Count - 1)
        {
            builder.LocalPosition = new VFPosition(-2, baseHeight + (-ItemHeight * (dto.SortNumber + 1) + ItemHeight / 2 + 7));
        }

        else
        {
            builder.LocalPosition = new VFPosition(-2, baseHeight + (-ItemHeight * (dto.SortNumber + 1) + ItemHeight / 2 + 3));
        }

        // Picks this border, starts closing, stores it in the session and sets IsDestroy so the
        // old list, scrollbar and pull-down items are removed before the fetch.
        builder.OnClick += () =>
        {
            NowDisplayBorder = dto;
            this.Status = PullDownStatus.Closing;
            SessionManager.EventRanking.BorderId = dto.target_range_type;
            IsDestroy = true;
            // On reply the new Dto replaces the old, the border is matched again against
            // display_target_range_type, IsDestroy is cleared and the list and scrollbar are
            // rebuilt under Parent in that order.
            new EventRankingDao(ranking =>
            {
                Dto = ranking;

                foreach (var border in ranking.border_list)
                {
                    //表示ボーダー取得
                    if (border.target_range_type == ranking.display_target_range_type)
                    {
                        SessionManager.EventRanking.BorderId = ranking.display_target_range_type;
                        // When nothing matches, NowDisplayBorder stays the clicked border and the
                        // session keeps its type.
                        NowDisplayBorder = border;
                    }
                }
                IsDestroy = false;
                // Must come before the scrollbar, whose setup reads the RankingScrollObject this
                // list stores.
                CreateRankingScrollViewBuilder().Create(Parent);
                CreateRankingScrollBarPrefabBuilder().Create(Parent);
            }).Execute();
        };

        builder.Children.Add(CreateItemLabelBuilder(new VFMessage(dto.display_text)));

        if (!isLastItem)
        {
            builder.Children.Add(CreatePullDownLineBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ItemLabel,
            Message = text,
            FontSize = 16,
            Height = 16,
            Width = 200,
            Alignment = NGUIText.Alignment.Left
        };
    }

    private IVFGameObjectBuilder CreatePullDownLineBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PullDownLine,
            LocalPosition = new VFPosition(0, -22),
            Width = (int)HighLightWidth,
            HasBoxCollider = false,
            Sprite = EventRankingAtlas.PulldownLine,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// ランキングリストのスクロールビューの生成
    ///
    /// </summary>
    private IVFGameObjectBuilder CreateRankingScrollViewBuilder()
    {
        // Y position of the view; the FocusBorder case puts the view back here on its first
        // Update.
        float positionY = -76;
        // Shift for the Mine case; it is set in the loop below, after the Update lambda is made,
        // and the lambda reads the captured variable so it sees that value.
        float mineY = 0;
        VFScrollViewBuilder builder = new VFScrollViewBuilder();

        builder.NameAndDepth = NewPanelDepth.ScrollView;
        builder.Width = 430;
        builder.Height = 354;
        // Very large top and bottom margins, so the rows placed by absolute Y are not limited by
        // the content bounds.
        builder.MarginTop = 10000;
        builder.MarginBottom = 10000;
        builder.Position = new VFPosition(0, positionY);
        builder.IsDestroy += () => IsDestroy;
        builder.AddSetting += (gameObject) =>
        {
            RankingScrollObject = gameObject;
        };

        // The adjustment runs on the first Update only, after the view object exists.
        bool positionRedrawFlag = false;
        builder.Update += () =>
        {
            if (positionRedrawFlag == false)
            {
                //1.ボーダー基準スクロール
                if (NowDisplayBorder.scroll_view_position_type == (int)BorderPositionType.FocusBorder)
                {
                    var dis = RankingScrollObject.GetComponent<UIPanel>();
                    dis.clipOffset = new Vector2(0, 0);
                    RankingScrollObject.transform.localPosition = new Vector3(0, positionY);
                }
                //2.マイファイル基準スクロール
                else if (NowDisplayBorder.scroll_view_position_type == (int)BorderPositionType.Mine)
                {
                    var dis = RankingScrollObject.GetComponent<UIPanel>();
                    // Moving the panel up by mineY and the clip offset down by the same amount
                    // keeps the drawn area where it is while the content shifts.
                    dis.clipOffset -= new Vector2(0, mineY);
                    RankingScrollObject.transform.localPosition += new Vector3(0, mineY);
                }

                positionRedrawFlag = true;
            }
        };

        // With no users the view is returned empty; its Update still runs on the first frame.
        if (Dto.user_rank_list == null || Dto.user_rank_list.Count <= 0)
        {
            return builder;
        }

        // Borderの位置までスクロールさせる
        float scrollViewYPosition = 0;

        //マイファイルを基準に表示の場合の表示位置
        if (NowDisplayBorder.scroll_view_position_type == (int)BorderPositionType.Mine)
        {
            //自分の居場所を見つける
            int meNumber = 0;
            for (int i = 0; i < Dto.user_rank_list.Count; i++)
            {
                var rankElem = Dto.user_rank_list[i];
                if (rankElem.myrank_flag)
                {
                    meNumber = i;
                    mineY = i * 84; //fillerのY位置の変更に使用する
                }
                if (rankElem.prev_border_flag)
                {
                    scrollViewYPosition += 26; //補正
                }
            }

            // Player in the top two rows (or not found): start Y is (354-84)/2=135, the same as
            // Top.
            if (meNumber == 0 || meNumber == 1)
            {
                scrollViewYPosition = (builder.Height - 84) / 2;
            }
            else
            {
                // Example: player at index 5 with one border gives 26+5*84=446.
                scrollViewYPosition += meNumber * 84;
            }
        }
        //一番上ならScrollはマイファイルへ動かさない
        else if (NowDisplayBorder.scroll_view_position_type == (int)BorderPositionType.Top)
        {
            // 一番上
            scrollViewYPosition = ((builder.Height - 84) / 2);
        }
        else
        {
            // Index of the last row that follows a border; with none it stays 0.
            int borderNumber = 0;
            for (int i = 0; i < Dto.user_rank_list.Count; i++)
            {
                var rankElem = Dto.user_rank_list[i];
                if (rankElem.prev_border_flag)
                {
                    borderNumber = i;
                }
            }

            scrollViewYPosition += borderNumber * 84;

            // A border before row 0, or no border, gives 0 and falls back to the top value 135.
            if (scrollViewYPosition == 0)
            {
                scrollViewYPosition = ((builder.Height - 84) / 2);
            }
        }

        // Each border row lowers all later rows by 26; with a start of 135, row 1 sits at 51, a
        // border before row 2 at 135-1.5*84-13=-4, and row 2 at 109-168=-59.
        for (int i = 0; i < Dto.user_rank_list.Count; i++)
        {
            if (Dto.user_rank_list[i].prev_border_flag)
            {
                builder.Children.Add(CreateBorderBuilder(scrollViewYPosition - ((i - 0.5f) * 84) - 13));
                scrollViewYPosition -= 26;
            }

            builder.Children.Add(CreateRankFrameBuilder(Dto.user_rank_list[i], scrollViewYPosition - (i * 84)));
        }

        return builder;
    }

    /// <summary>
    /// One user row: frame, partner icon, name, points and rank, with extra overlay and tap icon
    /// when it is the player's row.
    /// </summary>
    private IVFGameObjectBuilder CreateRankFrameBuilder(EventRankingUserDto dto, float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.UserFrame;
        builder.LocalPosition = new VFPosition(0, positionY);
        builder.Sprite = EventRankingAtlas.UserFrame;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 429;
        builder.Height = (int)UserFrameHeight;
        builder.HasBoxCollider = true;
        builder.AddSetting += gameobject =>
        {
            BoxCollider collider = gameobject.GetComponent<BoxCollider>();
            // The hit box is moved down 3.5 and set to 436 by 84, the full row pitch, so the row
            // can be hit across its margin.
            collider.center += new Vector3(0, -3.5f);
            collider.size = new Vector3(436, 84);
        };
        // The player's own row gets a pressable partner icon that opens the partner screen, the
        // MyRank overlay and the tap icon; other rows get a plain icon.
        if (dto.myrank_flag)
        {
            builder.Children.Add(CreateRankSelfMyPartnerBuilder(dto.m_card_id, dto.evolve_illust_flag));
            builder.Children.Add(CreateMyRankBuilder());
            builder.Children.Add(CreateMyRankTapBuilder());
        }
        else
        {
            builder.Children.Add(SetRankMyPartnerInfo(new VFGameObjectBuilder(), dto.m_card_id, dto.evolve_illust_flag));
        }

        builder.Children.Add(CreateUserNameLabelBuilder(new VFMessage(dto.name)));
        builder.Children.Add(CreateEventPointScoreBuilder(dto.event_point));

        // Ranks 1 to 3 use medal images; any other rank shows the rank caption and the number.
        if (dto.rank == 1)
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.No1));
        }
        else if (dto.rank == 2)
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.No2));
        }
        else if (dto.rank == 3)
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.No3));
        }
        else
        {
            builder.Children.Add(CreateRankImageLabelBuilder());
            builder.Children.Add(CreateRankLabelBuilder(dto.rank));
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.UserNameLabel,
            Message = text,
            FontSize = 17,
            Height = 17,
            Width = 200,
            LocalPosition = new VFPosition(-30, 13),
            Alignment = NGUIText.Alignment.Left
        };
    }

    /// <summary>
    /// Rank number in grey, right-aligned and shrunk to fit 150 wide.
    /// </summary>
    private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RankLabel,
            Message = new VFMessage(rank.ToString()),
            FontSize = 32,
            Height = 32,
            Width = 150,
            FontColor = StringUtil.HexToColor("#888888", null),
            LocalPosition = new VFPosition(125, -15),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// Points filled into an external format text in the site main colour.
    /// </summary>
    private IVFGameObjectBuilder CreateEventPointScoreBuilder(int score)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.UserPointLabel,
            Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_ranking_list_event_point"), score)),
            FontSize = 25,
            Height = 25,
            Width = 180,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(-40, -14),
            Alignment = NGUIText.Alignment.Left
        };
    }

    private IVFGameObjectBuilder CreateMyRankBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.MyRank,
            HasBoxCollider = false,
            Sprite = EventRankingAtlas.MyRank,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 429,
            Height = (int)UserFrameHeight
        };
    }

    private IVFGameObjectBuilder CreateMyRankTapBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.MyRank,
            Sprite = EventRankingAtlas.RankingMyfileTapIcon,
            Width = 24,
            Height = 24,
            HasBoxCollider = false,
            LocalPosition = new VFPosition(-152, 22)
        };
    }

    /// <summary>
    /// ボーダ線画像を生成
    /// </summary>
    private IVFGameObjectBuilder CreateBorderBuilder(float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Border;
        builder.LocalPosition = new VFPosition(0, positionY);
        builder.Sprite = EventRankingAtlas.Border;

        return builder;
    }

    /// <summary>
    /// ランキング表示画像を作成
    /// </summary>
    private IVFGameObjectBuilder CreateRankImageBuilder(IVFSprite sprite)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RankImage,
            LocalPosition = new VFPosition(175, 1),
            HasBoxCollider = false,
            Sprite = sprite
        };
    }

    /// <summary>
    /// Caption shown beside the rank number for ranks from 4 on; it reuses the UserPointLabel
    /// depth.
    /// </summary>
    private IVFGameObjectBuilder CreateRankImageLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.UserPointLabel,
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_ranking_rank_label")),
            FontSize = 18,
            Height = 22,
            Width = 60,
            FontColor = StringUtil.HexToColor("#888888", null),
            LocalPosition = new VFPosition(186, 12),
            Alignment = NGUIText.Alignment.Left
        };
    }

    /// <summary>
    /// Partner icon for the player's own row: a button with the pressed scale effect that moves to
    /// the partner screen, then sized and filled by SetRankMyPartnerInfo.
    /// </summary>
    private IVFGameObjectBuilder CreateRankSelfMyPartnerBuilder(int card_id, bool evolve_illust_flag)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        UITexture texture = null;
        builder.Pressed = Color.white;
        builder.AddSetting += gameobject =>
        {
            texture = gameobject.GetComponent<UITexture>();
            ButtonUtility.PressedScaleUpEffect(gameobject);
        };
        builder.OnClick += () =>
        {
            Scene.MyPartner.Move();
        };

        return SetRankMyPartnerInfo(builder, card_id, evolve_illust_flag);
    }

    /// <summary>
    /// Shared by both row icon kinds: sets name, 66 square size and position, then uses the unset
    /// icon sprite when card_id is 0.
    /// </summary>
    private IVFGameObjectBuilder SetRankMyPartnerInfo(VFGameObjectBuilder builder, int card_id, bool evolve_illust_flag)
    {
        builder.NameAndDepth = Depth.MyPartnerFile;
        builder.Width = 66;
        builder.Height = 66;
        builder.LocalPosition = new VFPosition(-175, 0);

        if (card_id == 0)
        {
            builder.Sprite = EventRankingAtlas.PatnerUnSetIcon;
        }

        builder.AddSetting += (gameobject) =>
        {
            // Only a non-zero card loads a thumbnail, into a texture at depth 24.
            if (card_id != 0)
            {
                var texture = gameobject.GetComponent<UITexture>();
                texture.depth = 24;
                texture.name = Depth.MyPartnerFile.ToString();

                SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE,
                                                                       texture,
                                                                       card_id,
                                                                       evolve_illust_flag
                                );
            }
        };

        return builder;
    }


    /// <summary>
    /// スクロールバープレハブの生成
    /// </summary>
    private IVFGameObjectBuilder CreateRankingScrollBarPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        LoadVerticalScrollbarPrefab prefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(234, -75);
        builder.NameAndDepth = EventBonusDepth.ScrollBar;
        builder.IsDestroy += () => IsDestroy;
        builder.AddSetting += (gameObject) =>
        {
            RankingScrollbarPrefabObject = gameObject;
            // Reads the static list object, so the scroll view must already be created; attaching
            // the bar and resetting the position sizes the bar to the 340 high track.
            UIScrollView panel = RankingScrollObject.GetComponent<UIScrollView>();
            UIWidget wid = RankingScrollbarPrefabObject.GetComponent<UIWidget>();
            wid.height = 340;
            UIScrollBar bar = RankingScrollbarPrefabObject.GetComponent<UIScrollBar>();
            UISprite scrollbar_sprite = RankingScrollbarPrefabObject.GetComponentInChildren<UISprite>();
            scrollbar_sprite.depth = 5002;
            panel.verticalScrollBar = bar;
            panel.ResetPosition();
        };

        return builder;
    }
    #endregion



}
