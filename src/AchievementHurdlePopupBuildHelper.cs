/*
 * Shows the achievement hurdle popup for an episode. Create records the episode id in the session,
 * fetches the hurdle data, and builds the panel in the fetch callback. The panel is a
 * semi-transparent mask plus a background texture. The background carries the close and detail
 * buttons, the mission-count labels, the episode logo and the four rank-hurdle labels. Closing
 * works through a flag that the close button sets and the panel's IsDestroy check reads.
 */
using UnityEngine;
using LANNEZO.Core;
using System;

/// <summary>
/// 達成度(SR,SSR,R)ポップ生成クラス
/// </summary>
public static class AchievementHurdlePopupBuildHelper
{
	/// <summary>
	/// Each child builder takes its name and depth from one of these members.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Logo,
		Label,
		Button,
		CloseButton
	}
    
	/// <summary>
	/// ポップを生成する
	/// 
	/// [ 生成シーン ]
	/// STY007 : R
	/// STY008 : SRorSSR
	/// </summary>
	public static void Create(int episodeId)
	{
		// Stored in the session before the request starts, so the value is already set when the
		// callback runs.
		SessionManager.StoryMap.EpisodeId = episodeId;
		
		// The panel is built only inside the callback, so nothing is shown until the data object
		// arrives.
		new AchievementHurdleCheckDao(dto =>
		{
			CreatePanelBuilder(dto, episodeId).Create();

		}).Execute();
	}
	
	private static IVFGameObjectBuilder CreatePanelBuilder(AchievementHurdleDto hurdleData, int episodeId)
	{
		// Flag shared between the close button and the panel's destroy check. It starts false so
		// the panel stays up.
		bool isExist = false;
		// Clicking close only flips the flag. The panel itself is not touched here.
		Action close = () => isExist = true;

		var builder = new VFPanelBuilder
		{
			NameAndDepth = NewPanelDepth.SemiPopupBase,
			Children = { CreateMask() , CreateBackground(hurdleData, episodeId, close) }
        };
		// Added with +=, so this check is one of possibly several. It reports true once close has
		// run.
		builder.IsDestroy += () => isExist;

		return builder;
    }
	
	private static VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = AchievementHurdlePopupAtlas.Mask,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
            Alpha = 0.8f
        };
    }
	
	private static IVFGameObjectBuilder CreateBackground(AchievementHurdleDto hurdleData, int episodeId, Action close)
	{
		// Parent of every popup element, so all child positions below are offsets from this
		// background at (0, 41).
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Texture = new VFTexture(hurdleData.popup_image_file_name, ResourceAssetBundle.StoryMap),
			LocalPosition = new VFPosition(0, 41, 0),
            Animation = new PopupAnimation(),
			Children =
			{
				CreateCloseButtonBuilder(close),
				CreateGetItemNameLabelBuilder(),
                CreateMissionCountLabelBuilder(hurdleData.story_mission_clear_count, hurdleData.story_mission_count),
                CreateMissionCountFormatLabelBuilder(),
				CreateEndDetailButton(episodeId),
				CreateLogoBuilder(AchievementHurdlePopupAtlas.ResourceAtlas.GetSprite(hurdleData.episode_logo_image_file_name)),
				CreateHurdleLabelBuilder(hurdleData.s_rank_hurdle, new VFPosition(-140, -200), StringUtil.HexToColor("#474747")),
                CreateHurdleLabelBuilder(hurdleData.a_rank_hurdle, new VFPosition(45, -200), StringUtil.HexToColor("#474747")),
                CreateHurdleLabelBuilder(hurdleData.b_rank_hurdle, new VFPosition(-140, -262), StringUtil.HexToColor("#474747")),
                CreateHurdleLabelBuilder(hurdleData.c_rank_hurdle, new VFPosition(45, -262), StringUtil.HexToColor("#474747"))
            }
		};
	}
	
	private static VFGameObjectBuilder CreateLogoBuilder(IVFSprite logo)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Logo,
			Sprite = logo,
            LocalPosition = new VFPosition(-81, 209),
        };
    }
	
	private static VFLabelBuilder CreateGetItemNameLabelBuilder()
	{
		return new LabelBuilder
		{
			NameAndDepth = Depth.Label,
			ExternalTextKey = "storymap_achievement_mission_clear_count",
			Height = 50,
			Width = 225,
			FontSize = 17,
            SpacingX = -3,
            FontColor = SiteSettings.SiteColorMain,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent, 
			LocalPosition = new VFPosition(-30, -63)
		};
	}

    private static VFLabelBuilder CreateMissionCountLabelBuilder(int clearCount, int maxCount)
    {
        return new LabelBuilder
        {
            NameAndDepth = Depth.Label,
            Text = "[b]" + VFStringUtil.ConcatSlash(clearCount, maxCount),
            Height = 50,
            Width = 100,
            FontSize = 25,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(60f, -60f)
        };
    }

    private static VFLabelBuilder CreateMissionCountFormatLabelBuilder()
    {
        return new LabelBuilder
        {
            NameAndDepth = Depth.Label,
            ExternalTextKey = "storymap_achievement_hurdle_count",
            Height = 50,
            Width = 225,
            FontSize = 18,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(225, -63)
        };
    }

    private static VFLabelBuilder CreateHurdleLabelBuilder(int hurdle, VFPosition position, Color fontColor)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = StringUtil.GetBoldAndFormatNumberMessage(hurdle),
            Height = 22,
            Width = 44,
            FontSize = 22,
            FontColor = fontColor,
            Alignment = NGUIText.Alignment.Center,
            LocalPosition = position,
        };
    }

    private static IVFGameObjectBuilder CreateEndDetailButton(int episodeId)
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = AchievementHurdlePopupAtlas.DetailButton,
            SE = ResourceSE.SE_01,
            LocalPosition = new VFPosition(0, -120)
        };
        // Opens the info popup for the same episode on top. This handler leaves the hurdle popup
        // open.
        button.OnClick += () => AchievementInfoPopupBuildHelper.CreatePopup(episodeId);
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return button;
    }

    private static VFButtonBuilder CreateCloseButtonBuilder(Action close)
	{
		var button = new ButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = AchievementHurdlePopupAtlas.CloseButton,
            LocalPosition = new VFPosition(5, -348),
            Width = 120,
			ExternalTextKey = "common_button_close",
			SE = ResourceSE.SE_02
        };
		button.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Attached after the scale effect. Its only job is to set the flag that the panel's
		// destroy check reads.
		button.OnClick += close;

		return button;
	}
}
