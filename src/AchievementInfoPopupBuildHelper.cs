/*
 * Fetches an episode's achievement detail and builds its popup from the reply. CreatePopup stores
 * the episode id in SessionManager.StoryMap.EpisodeId, where AchievementInfoDao takes it from, and
 * then runs the request; the callback turns the dto into a panel builder and creates it. The panel
 * holds a dimming mask and a background that carries the mission labels, the rank labels and a
 * close button. A flag shared by the close button and IsDestroy ends the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANNEZO.Core;

/// <summary>
/// The achievement detail popup of an episode, opened over the hurdle popup: its five story
/// missions with a mark on the cleared ones, and for each rank the clears needed and the rewards.
/// </summary>
public static class AchievementInfoPopupBuildHelper
{
    /// <summary>
    /// Member order gives the values 0 to 3 handed to each builder as NameAndDepth, so moving a
    /// member changes its depth.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Label,
        CloseButton
    }

    public static void CreatePopup(int episodeId)
    {
        // Set before Execute because the request reads the episode from here rather than from an
        // argument.
        SessionManager.StoryMap.EpisodeId = episodeId;
        new AchievementInfoDao(dto => CreatePanelBuilder(dto).Create()).Execute();
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(AchievementInfoDto info)
    {
        // Captured by both the close button's handler and IsDestroy: OnClick sets it true, and
        // from then on IsDestroy reports true.
        bool isClosed = false;
        var background = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new VFTexture(info.bg_image_file_name, ResourceAssetBundle.StoryMap),
            Animation = new PopupAnimation(),
        };
        var missions = new[] { info.first_mission, info.second_mission, info.third_mission, info.fourth_mission, info.fifth_mission };
        for (int i = 0; i < missions.Length; i++)
        {
            // Rows step down by 50 from 260, so y is 260, 210, 160, 110 and 60 for the five
            // missions. A cleared mission's name is prefixed with [b], the clear text and a space.
            background.Children.Add(CreateLabel((missions[i].clear_flag ? "[b]" + GetText("storymap_achievement_mission_clear") + " " : "") + missions[i].name, 260 - i * 50));
        }
        // Rank rows continue the 50 step below the missions, from S at -30 down to C at -180,
        // above the close button at -300.
        background.Children.Add(CreateRankLabel("S", info.s_rank_hurdle, info.s_rank_item_list, -30));
        background.Children.Add(CreateRankLabel("A", info.a_rank_hurdle, info.a_rank_item_list, -80));
        background.Children.Add(CreateRankLabel("B", info.b_rank_hurdle, info.b_rank_item_list, -130));
        background.Children.Add(CreateRankLabel("C", info.c_rank_hurdle, info.c_rank_item_list, -180));
        background.Children.Add(CreateCloseButtonBuilder(() => isClosed = true));

        var builder = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupBase,
            Children =
            {
                new VFGameObjectBuilder
                {
                    NameAndDepth = Depth.Mask,
                    Sprite = AchievementHurdlePopupAtlas.Mask,
                    SpriteType = UIBasicSprite.Type.Sliced,
                    Height = ScreenUtil.MaskHeight,
                    Width = ScreenUtil.MaskWidth,
                    Alpha = 0.8f
                },
                background
            }
        };
        builder.IsDestroy += () => isClosed;
        return builder;
    }

    private static VFLabelBuilder CreateRankLabel(string rank, int hurdle, List<AchievementRankItemDto> items, float y)
    {
        // Each reward becomes its name, " x" and its count formatted by StringUtil.FormatNumber,
        // joined with a comma and a space; an empty list gives an empty string.
        var rewards = string.Join(", ", items.Select(item => item.name + " x" + StringUtil.FormatNumber(item.count)));
        return CreateLabel(string.Format(GetText("storymap_achievement_rank_reward"), rank, hurdle, rewards), y);
    }

    /// <summary>
    /// A fixed 440 by 44 box with ShrinkContent, so long text shrinks to fit rather than growing
    /// the label.
    /// </summary>
    private static VFLabelBuilder CreateLabel(string text, float y)
    {
        return new LabelBuilder
        {
            NameAndDepth = Depth.Label,
            Text = text,
            Height = 44,
            Width = 440,
            FontSize = 18,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ShrinkContent,
            LocalPosition = new VFPosition(0, y)
        };
    }

    private static VFButtonBuilder CreateCloseButtonBuilder(Action close)
    {
        var button = new ButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = AchievementHurdlePopupAtlas.CloseButton,
            LocalPosition = new VFPosition(0, -300),
            Width = 120,
            ExternalTextKey = "common_button_close",
            SE = ResourceSE.SE_02
        };
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += close;
        return button;
    }

    private static string GetText(string key)
    {
        return SingletonBehaviour<ExternalTextController>.Instance.GetText(key);
    }
}
