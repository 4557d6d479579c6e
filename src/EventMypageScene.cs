/*
 * Builds the event my-page scene: a shared event header, a footer, and one scene panel whose child
 * builders are chosen from the loaded Dto and from SessionManager.EventCommon. The Dao callback
 * must store Dto before PanelList or Init is read, because both dereference it. Init then opens a
 * chain of startup popups (how-to-play, point bonuses, story release, ranking notice, tutorial),
 * each one starting the next from its close callback. Two popups and a countdown talk to the built
 * UI only through the bool fields IsOfferButtonDestroy and IsUnreadBadgeDestroy, which the
 * builders' IsDestroy delegates read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public class EventMypageScene : AbstractVFScene
{
    /// <summary>
    /// Each member is assigned to a builder's NameAndDepth, so declaration order fixes its integer
    /// value, from Background as 0 to Guide as 27. Reordering members changes those values. Some
    /// members are shared: NextHurdleLabel by two labels, RankingLabel by four, UnreadBadge by the
    /// badge and its root.
    /// </summary>
    private enum Depth
    {
        Background,
        EndDateLabel,
        HowToPlay,
        OfferButton,
        OfferLimitLabel,
        PointFrame,
        NextBonusPoint,
        CurrentPointLabel,
        ItemThumbnail,
        AllClearLabel,
        NextHurdleLabel,
        NextItemLabel,
        EventEndLabel,
        RankingFrame,
        RankingLabel,
        RankingButton,
        BonusButton,
        StoryButton,
        UnreadBadge,
        RoutineButton,
        RoutineButtonEffect,
        StaminaGauge,
        StaminaBar,
        StaminaIcon,
        StaminaBalloon,
        StaminaLabel,
        NeedStaminaLabel,
        Guide
    }

    /// <summary>
    /// Assigned only inside the Dao callback. Stays null until the load finishes, and every builder
    /// method reads it.
    /// </summary>
    private EventMypageDto Dto;

    /// <summary>
    /// Position in Dto.get_point_bonus_list of the bonus popup now showing. Init resets it to 0 and
    /// the popup close callback advances it.
    /// </summary>
    private int BonusPopupIndex;

    /// <summary>
    /// Becomes true once a Story-type bonus popup is created and is never cleared outside Init.
    /// After the last bonus popup closes, it decides whether the story release popup follows.
    /// </summary>
    private bool IsStoryRelease;

    /// <summary>
    /// Set by the offer countdown when its remaining time reaches zero. The offer button's
    /// IsDestroy delegate returns this value.
    /// </summary>
    private bool IsOfferButtonDestroy;

    /// <summary>
    /// Set by the story release popup's second callback. The unread badge root's IsDestroy delegate
    /// returns this value.
    /// </summary>
    private bool IsUnreadBadgeDestroy;

    /// <summary>
    /// Builds a fresh list on every get. Its third entry calls CreatePanelBuilder, which reads Dto,
    /// so this must not be read before the Dao has delivered data.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                EventHeaderBuildHelper.CreateCommonHeaderPanel(true),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,
                FooterBuildHelper.AllButtonsEnableState, false),
                CreatePanelBuilder()
            };
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    /// <summary>
    /// Each get creates a new dao whose callback keeps the received dto in the Dto field for the
    /// rest of the scene.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            return new EventMypageDao(
                dto =>
                {
                    Dto = dto;
                }
            );
        }
    }

    /// <summary>
    /// Resets the popup and destroy flags, then opens at most one startup branch, checked in
    /// priority order. Example: with how_to_play_noticed_flag false and two pending bonuses, only
    /// the how-to-play popup opens, and the bonuses are not shown by this call.
    /// </summary>
    public override void Init()
    {
        BonusPopupIndex = 0;
        IsStoryRelease = false;
        IsOfferButtonDestroy = false;
        IsUnreadBadgeDestroy = false;
        if (!Dto.how_to_play_noticed_flag)
        {
            // Runs after the how-to-play popup closes. Registration step 0 starts the tutorial;
            // any other step opens deck editing, with IsDeckFixed passed as a delegate rather than
            // as a result.
            EventHowToPlayPopupBuildHelper.Create(Dto.how_to_play_image_name_list, () =>
            {
                if (SessionManager.EventCommon.reg_step == 0)
                {
                    EventMypageTutorialHelper.Create();
                }
                else
                {
                    EventDeckEditPopupBuildHelper.CreateDeckEdit(IsDeckFixed, Scene.EventMypage);
                }
            });
        }
        else if (Dto.get_point_bonus_list != null && Dto.get_point_bonus_list.Count > 0)
        {
            CreateBonusPopup();
        }
        else if (!Dto.event_ranking_noticed_flag)
        {
            EventRankingNoticePopupBuildHelper.Create(Dto.ranking, null);
        }
        else if (SessionManager.EventCommon.event_open_flag)
        {
            // The tutorial runs only for reg_step 20 or below, or exactly 30, 40 or 60. For
            // example, step 25 or 50 opens nothing here.
            if (SessionManager.EventCommon.reg_step <= 20 ||
                SessionManager.EventCommon.reg_step == 60 ||
                SessionManager.EventCommon.reg_step == 40 ||
                SessionManager.EventCommon.reg_step == 30)
            {
                EventMypageTutorialHelper.Create();
            }
        }
    }

    /// <summary>
    /// Shows the bonus at BonusPopupIndex. The close callback advances the index and calls this
    /// method again, so the bonuses are shown one after another. It needs a valid index; Init only
    /// calls it when the list has at least one entry.
    /// </summary>
    private void CreateBonusPopup()
    {
        PointBonusPopupBuildHelper.Create(Dto.get_point_bonus_list[BonusPopupIndex], ()=>
        {
            BonusPopupIndex++;
            // Example: with three bonuses, the callbacks after indexes 0 and 1 open the next
            // popup. After index 2, the index becomes 3, which fails this check, and control moves
            // to the story or tutorial branches.
            if (BonusPopupIndex < Dto.get_point_bonus_list.Count)
            {
                CreateBonusPopup();
            }
            else if (IsStoryRelease)
            {
                // Shown once, after the final bonus, if any earlier bonus was a Story bonus. Its
                // first callback may start the tutorial for steps 30, 40 or 60. Its second
                // callback marks the unread badge for removal.
                var popup = new EventStoryReleasePopup();
                popup.Create(() =>
                {
                    if (SessionManager.EventCommon.reg_step == 60 ||
                        SessionManager.EventCommon.reg_step == 40 ||
                        SessionManager.EventCommon.reg_step == 30)
                    {
                        EventMypageTutorialHelper.Create();
                    }
                }, () =>
                {
                    IsUnreadBadgeDestroy = true;
                });
            }
            else if (SessionManager.EventCommon.reg_step == 60 ||
                     SessionManager.EventCommon.reg_step == 40 ||
                     SessionManager.EventCommon.reg_step == 30)
            {
                EventMypageTutorialHelper.Create();
            }
        });
        // Checks the bonus just passed to the popup. IsStoryRelease only ever turns on here, so
        // one Story bonus anywhere in the list is enough.
        if (Dto.get_point_bonus_list[BonusPopupIndex].bonus_type == PointBonusType.Story)
        {
            IsStoryRelease = true;
        }
    }

    /// <summary>
    /// Adds children in a fixed order. The offer button needs offer_flag, the routine button and
    /// stamina icon need the event to be open, and the banner needs a non-empty flick_banner list.
    /// The routine button is added before the stamina icon; this matters because the routine
    /// builder can write the guide flag that the stamina gauge builder reads later in the same
    /// build.
    /// </summary>
    private IVFPanelBuilder CreatePanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder(null);

        builder.NameAndDepth = NewPanelDepth.SceneBase;

        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateHowToPlayButtonBuilder());
        if (Dto.offer_flag)
        {
            builder.Children.Add(CreateOfferButtonBuilder());
        }
        builder.Children.Add(CreatePointFrameBuilder());
        builder.Children.Add(CreateRankingFrameBuilder());
        builder.Children.Add(CreateEventEndDateLabelBuilder());
        builder.Children.Add(CreateRankingButtonBuilder());
        builder.Children.Add(CreateBonusButtonBuilder());
        builder.Children.Add(CreateStoryButtonBuilder());
        if (SessionManager.EventCommon.event_open_flag)
        {
            builder.Children.Add(CreateRoutineButtonBuilder());
            builder.Children.Add(CreateStaminaIconBuilder());
        }
        // Both a null list and an empty list skip the banner.
        if (Dto.flick_banner != null && Dto.flick_banner.Count != 0)
        {
            VFPosition scrollPosition = new VFPosition(15f, 43f);
            builder.Children.Add(MyPageFlickBannerHelper.Create(Dto.flick_banner, scrollPosition));
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Background;
        builder.Texture = EventMypageTexture.Background;

        return builder;
    }

    private IVFGameObjectBuilder CreateEventEndDateLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.EndDateLabel;
        builder.LocalPosition = new VFPosition(-129f, 330f);
        // The localized text is used as a format string, with event_end_date filling its first
        // placeholder.
        builder.Text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_mypage_end_date"), SessionManager.EventCommon.event_end_date);
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Width = 200;
        builder.Height = 16;
        builder.FontSize = 16;

        return builder;
    }

    private IVFGameObjectBuilder CreateHowToPlayButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.HowToPlay;
        builder.Sprite = EventMypageAtlas.HowToPlayButton;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(194f, 195f);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Passes a null callback, so reopening the help from this button starts neither the
        // tutorial nor deck editing, unlike the startup call in Init.
        builder.OnClick += () =>
        {
            EventHowToPlayPopupBuildHelper.Create(Dto.how_to_play_image_name_list, null);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateOfferButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.OfferButton;
        builder.Sprite = EventMypageAtlas.OfferButton;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(188f, -291f);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // During registration steps 30 and 40 the tutorial number is recorded before the scene
        // changes, so it is stored even though this scene is left right away.
        builder.OnClick += () =>
        {
            if (SessionManager.EventCommon.reg_step == 30 ||
                SessionManager.EventCommon.reg_step == 40)
            {
                EventMypageTutorialHelper.SetTutorialNumber(EventMypageTutorialHelper.Tutorial.EventOfferTutorialEnd);
            }
            Scene.EventBattleOffer.Move();
        };
        builder.Children.Add(CreateOfferLimitLabelBuilder());
        builder.Children.Add(CreateOfferButtonEffectPrefabBuilder());
        // The button and its children (countdown label and effect) disappear together once the
        // countdown sets IsOfferButtonDestroy.
        builder.IsDestroy += () =>
        {
            return IsOfferButtonDestroy;
        };

        return builder;
    }

    /// <summary>
    /// The countdown measures elapsed time from realtimeSinceStartup, captured when this builder is
    /// created, and the closure keeps that value. Example: offer_limit_time 125.3 rounds up to 126
    /// s, shown as 2 minutes 6 seconds. After 125.3 real seconds, remainTime is 0 or less and the
    /// destroy flag is set.
    /// </summary>
    private IVFGameObjectBuilder CreateOfferLimitLabelBuilder()
    {
        float timeStamp = Time.realtimeSinceStartup;
        float remainTime = Dto.offer_limit_time;
        TimeSpan timeFormat = TimeSpan.FromSeconds(Math.Ceiling(remainTime));
        string strFormat = SingletonBehaviour<ExternalTextController>.Instance.GetText("event_offer_limit_time");

        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.OfferLimitLabel;
        builder.LocalPosition = new VFPosition(-2f, -24f);
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Width = 80;
        builder.Height = 12;
        builder.FontSize = 12;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = Color.black;
        // Steps 40 and below show fixed unlimited text and attach no UpdateText, so this label
        // never sets the destroy flag.
        if (SessionManager.EventCommon.reg_step <= 40)
        {
            builder.ExternalTextKey = "event_tutorial_offer_unlimited";
        }
        else
        {
            // Sets the starting text immediately, so the label is filled before the first
            // UpdateText call.
            builder.Text = string.Format(strFormat, timeFormat.Minutes, timeFormat.Seconds);
            builder.UpdateText += () =>
            {
                // Recomputed from the original limit on every update instead of being decremented,
                // so irregular update timing does not build up drift.
                remainTime = Dto.offer_limit_time - (Time.realtimeSinceStartup - timeStamp);
                timeFormat = TimeSpan.FromSeconds(Math.Ceiling(remainTime));
                if (remainTime <= 0f)
                {
                    IsOfferButtonDestroy = true;
                }
                return new VFMessage(string.Format(strFormat, timeFormat.Minutes, timeFormat.Seconds));
            };
        }

        return builder;
    }

    /// <summary>
    /// Static, because it reads no scene state. The effect is identified by its Name instead of a
    /// Depth value.
    /// </summary>
    private static IVFGameObjectBuilder CreateOfferButtonEffectPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        EventMypageOfferButtonEffectPrefab prefab = new EventMypageOfferButtonEffectPrefab();
        builder.LocalPosition = new VFPosition(-192f, -107f);
        builder.Name = "OfferButtonEffect";
        builder.Prefab = prefab;

        return builder;
    }

    /// <summary>
    /// Picks one of three layouts. If the event is open and next_reward_point is above 0, it shows
    /// next-reward details. If the event is closed, it shows the end label. If the event is open
    /// with no next reward point, it shows the all-clear label. The current point label is added in
    /// every case.
    /// </summary>
    private IVFGameObjectBuilder CreatePointFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.PointFrame;
        builder.Sprite = EventMypageAtlas.PointFrame;
        builder.LocalPosition = new VFPosition(-115f, -180f);
        builder.Children.Add(CreateCurrentPointLabelBuilder());
        if (SessionManager.EventCommon.event_open_flag && Dto.next_reward_point > 0)
        {
            builder.Children.Add(CreateNextHurdleLabelBuilder());
            builder.Children.Add(CreateItemNameLabelBuilder());
            builder.Children.Add(CreateItemThumbnailBuilder());
            builder.Children.Add(CreateNextPointImageBuilder());
            builder.Children.Add(CreateNextHurdlePtLabelBuilder());
        }
        else if (!SessionManager.EventCommon.event_open_flag)
        {
            builder.Children.Add(CreateEventEndLabelBuilder());
        }
        else
        {
            builder.Children.Add(CreateAllClearLabelBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateNextPointImageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.NextBonusPoint;
        builder.Sprite = EventMypageAtlas.NextBonusPoint;
        builder.LocalPosition = new VFPosition(-42f, 17f);

        return builder;
    }

    private IVFGameObjectBuilder CreateCurrentPointLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.CurrentPointLabel;
        builder.LocalPosition = new VFPosition(30f, 48f, 0f);
        // Comes from the session's event point, not from Dto, so it shows whatever value the
        // session holds when the panel is built.
        builder.Text = SessionManager.EventCommon.event_point.ToString();
        builder.Font = ResourceFont.StatusFont;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Width = 100;
        builder.Height = 40;
        builder.FontSize = 30;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = Color.white;

        return builder;
    }

    private IVFGameObjectBuilder CreateNextHurdleLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.NextHurdleLabel;
        builder.LocalPosition = new VFPosition(35f, 17f, 0f);
        // Only called when next_reward_point is above 0, from the first branch of
        // CreatePointFrameBuilder.
        builder.Text = Dto.next_reward_point.ToString();
        builder.Font = ResourceFont.StatusFont;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Width = 60;
        builder.Height = 21;
        builder.FontSize = 21;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = StringUtil.HexToColor("#967D18");

        return builder;
    }

    private IVFGameObjectBuilder CreateNextHurdlePtLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        // Shares the NextHurdleLabel depth with the number label it sits beside.
        builder.NameAndDepth = Depth.NextHurdleLabel;
        builder.LocalPosition = new VFPosition(85f, 18f, 0f);
        builder.ExternalTextKey = "event_mypage_point";
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Width = 30;
        builder.Height = 14;
        builder.FontSize = 14;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.FontColor = StringUtil.HexToColor("#967D18");

        return builder;
    }

    private IVFGameObjectBuilder CreateItemNameLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.NextItemLabel;
        builder.LocalPosition = new VFPosition(37f, -28f, 0f);
        // ClampContent with a 60-pixel height and 3-pixel line spacing lets long item names wrap
        // to several lines rather than shrink.
        builder.Text = Dto.next_reward_item_name;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.Width = 120;
        builder.Height = 60;
        builder.FontSize = 12;
        builder.SpacingY = 3;
        builder.Alignment = NGUIText.Alignment.Left;

        return builder;
    }

    private IVFGameObjectBuilder CreateEventEndLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.EventEndLabel;
        builder.LocalPosition = new VFPosition(0f, -27f, 0f);
        builder.ExternalTextKey = "event_mypage_end_event";
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.Width = 210;
        builder.Height = 100;
        builder.FontSize = 15;
        builder.SpacingY = 1;
        builder.FontColor = new Color(0.3f, 0.3f, 0.3f);

        return builder;
    }

    private IVFGameObjectBuilder CreateAllClearLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.AllClearLabel;
        builder.LocalPosition = new VFPosition(0f, -19f, 0f);
        builder.ExternalTextKey = "event_mypage_all_clear";
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.Width = 210;
        builder.Height = 100;
        builder.FontSize = 15;
        builder.SpacingY = 1;
        builder.FontColor = new Color(0.3f, 0.3f, 0.3f);

        return builder;
    }

    /// <summary>
    /// The image is loaded inside AddSetting, which receives the created object and needs a
    /// UITexture component on it. A card id above 0 loads a square card thumbnail; otherwise the
    /// item file name is appended to SrcServer.Item. Either load assigns the texture from its
    /// callback.
    /// </summary>
    private IVFGameObjectBuilder CreateItemThumbnailBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.ItemThumbnail;
        builder.LocalPosition = new VFPosition(-64f, -29f, 0f);
        builder.Width = 65;
        builder.Height = 65;
        builder.AddSetting += gameObject =>
        {
            if (Dto.next_reward_card_id > 0)
            {
                UITexture texture = gameObject.GetComponent<UITexture>();
                SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
                    ImageLoader.CardImageType.THUMB_SQUARE, Dto.next_reward_card_id, false, (Texture2D t) =>
                    {
                        texture.mainTexture = t;
                    });
            }
            else
            {
                UITexture texture = gameObject.GetComponent<UITexture>();
                SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(
                    SrcServer.Item + Dto.next_reward_image_file_name, (Texture2D t) =>
                    {
                        // The item image is saved to the persistent directory type; the card
                        // thumbnail call passes false instead.
                        texture.mainTexture = t;
                    }, ImageLoader.SaveDirectoryType.PERSISTENT);
            }
        };

        return builder;
    }

    /// <summary>
    /// The calculating flag is checked first. Example: an open event that is still calculating
    /// shows the calculating text, not a rank. A closed event with no fixed ranking shows the
    /// unfixed text. Every other case shows the grade label and the rank number.
    /// </summary>
    private IVFGameObjectBuilder CreateRankingFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.RankingFrame;
        builder.Sprite = EventMypageAtlas.RankingFrame;
        builder.LocalPosition = new VFPosition(115f, -140f, 0f);
        if (SessionManager.EventCommon.ranking_calculating_flag)
        {
            builder.Children.Add(CreateRankingCalculatingLabelBuilder());
        }
        else if (!SessionManager.EventCommon.event_open_flag && !SessionManager.EventCommon.ranking_fix_flag)
        {
            builder.Children.Add(CreateRankingUnfixLabelBuilder());
        }
        else
        {
            builder.Children.Add(CreateGradeLabelBuilder());
            builder.Children.Add(CreateRankingLabelBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateGradeLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.RankingLabel;
        builder.LocalPosition = new VFPosition(73f, -12f, 0f);
        builder.ExternalTextKey = "event_mypage_ranking";
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.Width = 20;
        builder.Height = 20;
        builder.FontSize = 20;
        builder.Alignment = NGUIText.Alignment.Left;

        return builder;
    }

    private IVFGameObjectBuilder CreateRankingCalculatingLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.RankingLabel;
        builder.LocalPosition = new VFPosition(0f, -10f, 0f);
        builder.ExternalTextKey = "event_mypage_ranking_calculating";
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.Width = 150;
        builder.Height = 30;
        builder.FontSize = 20;
        return builder;
    }

    private IVFGameObjectBuilder CreateRankingUnfixLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.RankingLabel;
        builder.LocalPosition = new VFPosition(0f, -10f, 0f);
        builder.ExternalTextKey = "event_mypage_ranking_unfix";
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.Width = 150;
        builder.Height = 30;
        builder.FontSize = 20;
        return builder;
    }

    private IVFGameObjectBuilder CreateRankingLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.RankingLabel;
        builder.LocalPosition = new VFPosition(-15f, -10f, 0f);
        // A ranking of 0 is shown as the localized default text instead of the digit.
        builder.Text = Dto.ranking == 0 ? SingletonBehaviour<ExternalTextController>.Instance.GetText("event_mypage_ranking_default") : Dto.ranking.ToString();
        builder.Font = ResourceFont.StatusFont;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Width = 150;
        builder.Height = 40;
        builder.FontSize = 35;
        builder.Alignment = NGUIText.Alignment.Right;

        return builder;
    }

    private IVFGameObjectBuilder CreateRankingButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.RankingButton;
        builder.Sprite = EventMypageAtlas.RankingButton;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(37f, -214f);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            Scene.EventRanking.Move();
        };
        // Enabling is given as a delegate over session flags, not as a fixed value. The button is
        // usable while the event is open, or after it closes once the ranking is fixed.
        builder.IsEnabled += () =>
        {
            return (SessionManager.EventCommon.event_open_flag || SessionManager.EventCommon.ranking_fix_flag);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateBonusButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.BonusButton;
        builder.Sprite = EventMypageAtlas.BonusButton;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(107f, -214f);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            EventBonusListPopupBuildHelper.CreatePopup(1);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateStoryButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.StoryButton;
        builder.Sprite = EventMypageAtlas.StoryButton;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(190f, -214f);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            SelectEventStoryPopupBuildHelper.Create(null);
        };
        // Added only for unread stories. Once added, it stays until IsUnreadBadgeDestroy is set by
        // the story release popup.
        if (Dto.unread_story_flag)
        {
            builder.Children.Add(CreateUnreadBadgeRootBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateUnreadBadgeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.UnreadBadge;
        builder.Sprite = EventMypageAtlas.UnreadBadge;
        builder.LocalPosition = new VFPosition(7f, 12f, 0f);

        return builder;
    }

    /// <summary>
    /// The root carries the position, the attention animation and the destroy check. The inner
    /// child carries only the badge sprite, so removing the root also removes the sprite.
    /// </summary>
    private IVFGameObjectBuilder CreateUnreadBadgeRootBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.UnreadBadge;
        builder.LocalPosition = new VFPosition(23f, 13f, 0f);
        builder.Animation = new BadgeAttentionEffectAnimation();
        builder.Children.Add(CreateUnreadBadgeBuilder());
        builder.IsDestroy += () =>
        {
            return IsUnreadBadgeDestroy;
        };

        return builder;
    }

    /// <summary>
    /// Chooses one of three x positions. With an offer button and the guide flag not set, x is -5.
    /// With an offer button and the guide flag set, x is -49. Without an offer button, x is 0.
    /// </summary>
    private IVFGameObjectBuilder CreateRoutineButtonBuilder()
    {
        ButtonBuilder builder = new ButtonBuilder();

        builder.NameAndDepth = Depth.RoutineButton;
        builder.Sprite = EventMypageAtlas.RoutineButton;
        builder.SE = ResourceSE.SE_01;
        if (ExternalFileDataUtil.CommonExternalFileData.GetBool(ExternalCommonDataKey.event_mypage_guide_hide_flag) == false && Dto.offer_flag)
        {
            builder.LocalPosition = new VFPosition(-5f, -295f);
        }
        else if(Dto.offer_flag)
        { 
            builder.LocalPosition = new VFPosition(-49f, -295f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0f, -295f);
        }
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 58;
        builder.Width = 288;
        // A fixed deck alone is not enough; registration must also have reached step 10. Otherwise
        // the button stays a deck-edit button.
        if (Dto.deck_fix_flag && SessionManager.EventCommon.reg_step >= 10)
        {
            builder.ExternalTextKey = "event_mypage_routine_start";
            builder.OnClick += () =>
            {
                EventDeckEditPopupBuildHelper.CreateMemberChoice(() =>
                {
                    // The member choice popup receives the negation of IsDeckFixed as a delegate,
                    // so it is evaluated when the popup asks, not when the panel is built.
                    return !IsDeckFixed();
                }, Scene.EventMypage);
            };
        }
        else
        {
            builder.ExternalTextKey = "event_mypage_deck_edit";
            builder.OnClick += () =>
            {
                EventDeckEditPopupBuildHelper.CreateDeckEdit(IsDeckFixed, Scene.EventMypage);
                // Step 0 records the entry tutorial as finished when deck editing opens from this
                // button.
                if (SessionManager.EventCommon.reg_step == 0)
                {
                    EventMypageTutorialHelper.SetTutorialNumber(EventMypageTutorialHelper.Tutorial.EventEntryTutorialEnd);
                }
            };
            // Writes false for the guide hide flag into the common external file data and assigns
            // the dictionary back through the property. The stamina gauge built next reads this
            // value, so the guide finger is shown whenever this deck-edit branch is taken.
            VFJsonDictionary eventCommon = ExternalFileDataUtil.CommonExternalFileData;
            eventCommon[ExternalCommonDataKey.event_mypage_guide_hide_flag] = false;
            ExternalFileDataUtil.CommonExternalFileData = eventCommon;
        }

        return builder;
    }

    /// <summary>
    /// Static, with no scene state. It is attached under the stamina gauge, not under the routine
    /// button.
    /// </summary>
    private static IVFGameObjectBuilder CreateRoutineButtonEffectPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        EventMypageRoutineButtonEffectPrefab prefab = new EventMypageRoutineButtonEffectPrefab();
        builder.LocalPosition = new VFPosition(0f, 23f, 0f);
        builder.Name = "RoutineButtonEffect";
        builder.Prefab = prefab;

        return builder;
    }

    private IVFGameObjectBuilder CreateStaminaIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.StaminaIcon;
        builder.Sprite = EventMypageAtlas.StaminaIcon;
        // Moves left by 49 units when the offer button is present, matching the routine button's
        // shift.
        if (Dto.offer_flag)
        {
            builder.LocalPosition =  new VFPosition(-129f, -318f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(-80f, -318f);
        }
        builder.Children.Add(CreateStaminaGaugeBuilder());
        builder.Children.Add(CreateStaminaBalloonBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateStaminaGaugeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.StaminaGauge;
        builder.Sprite = EventMypageAtlas.StaminaBase;
        builder.LocalPosition = new VFPosition(80f, 0f, 0f);
        builder.Width = 170;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.HasBoxCollider = false;
        builder.Children.Add(CreateStaminaBarBuilder());
        builder.Children.Add(CreateStaminaLabelBuilder());
        builder.Children.Add(CreateRoutineButtonEffectPrefabBuilder());
        // The guide finger is added when the hide flag is false, or before registration step 30,
        // whatever the flag says.
        if ((ExternalFileDataUtil.CommonExternalFileData.GetBool(ExternalCommonDataKey.event_mypage_guide_hide_flag) == false) || SessionManager.EventCommon.reg_step < 30)
        {
            builder.Children.Add(CreateGuideBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateGuideBuilder()
    {
        // Points right from the left of the gauge, toward the gauge itself.
        FingerDto dto = new FingerDto();
        dto.NameAndDepth = Depth.Guide;
        dto.Direction = FingerDirection.Right;
        dto.LocalPosition = new VFPosition(-160f, 8f, 0f);
        return FingerBuildHelper.CreateBuilder(dto);
    }

    private IVFGameObjectBuilder CreateStaminaBarBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.StaminaBar;
        builder.Sprite = EventMypageAtlas.StaminaBar;
        builder.SpriteType = UIBasicSprite.Type.Filled;
        builder.HasBoxCollider = false;
        builder.LocalPosition = new VFPosition(1f, 0.6f, 0f);
        builder.AddSetting += gameObject =>
        {
            UISprite sprite = gameObject.GetComponent<UISprite>();
            sprite.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            // The cast to float avoids integer division. Example: 30 of 60 stamina gives a fill of
            // 0.5; integer division would give 0 and show an empty bar.
            sprite.fillAmount = SessionManager.EventCommon.event_routine_stamina / (float)SessionManager.EventCommon.recover_event_routine_stamina_max;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateStaminaLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.StaminaLabel;
        builder.Width = 140;
        builder.Height = 11;
        builder.FontSize = 11;
        // Shows current and maximum stamina, for example "30/60", from the same session values
        // that set the bar fill.
        builder.Text = SessionManager.EventCommon.event_routine_stamina + "/" + SessionManager.EventCommon.recover_event_routine_stamina_max;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.FontColor = Color.black;

        return builder;
    }

    private IVFGameObjectBuilder CreateStaminaBalloonBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.StaminaBalloon;
        builder.Sprite = EventDeckEditAtlas.StaminaBalloon;
        builder.LocalPosition = new VFPosition(173f, 20f, 0f);
        builder.HasBoxCollider = false;
        builder.Children.Add(CreateNeedStaminaLabelBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateNeedStaminaLabelBuilder()
    {
        LabelBuilder builder = new LabelBuilder();

        builder.NameAndDepth = Depth.NeedStaminaLabel;
        builder.Width = 50;
        builder.Height = 50;
        builder.FontSize = 18;
        // Prefixes a minus sign to the stamina cost of one run, so a cost of 5 reads "-5".
        builder.Text = "-" + Dto.need_event_routine_stamina_count;
        builder.LocalPosition = new VFPosition(-1f, 1f, 0f);
        builder.FontColor = Color.black;

        return builder;
    }

    /// <summary>
    /// Counts non-null card slots across all event decks and reports a fixed deck when at least
    /// four are filled. Example: two decks with 3 and 1 cards give 4, so the result is true. It is
    /// passed as a delegate to the deck popups, so it is rechecked against the current session deck
    /// list each time.
    /// </summary>
    private bool IsDeckFixed()
    {
        int useCount = 0;

        foreach (EventDeckDto eventDeck in SessionManager.EventDeckList.event_deck_list)
        {
            foreach (DeckCardDto deckCard in eventDeck.card_list)
            {
                if (deckCard != null)
                {
                    useCount++;
                }
            }
        }

        return useCount >= 4;
    }
}
