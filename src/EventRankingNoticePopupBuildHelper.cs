/*
 * Shows a ranking notice popup with a rank number over a downloaded background. Create stores the
 * rank and close callback in static fields, predownloads the background image and, once the
 * download callback fires, builds a panel holding a mask, the popup body and a bonus effect
 * prefab. The close button sets the IsDestroy flag that the panel's predicate returns, then calls
 * the optional close callback.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EventRankingNoticePopupBuildHelper
{
	private enum Depth
	{
		Mask,
		Base,
		Thumbnail,
		CloseButton,
		ClearPointLabel,
		ItemLabel,
		AttentionLabel
	}

	/// <summary>
	/// Static state shared by the builders below; a second Create call overwrites it, so only one
	/// popup's values are held at a time.
	/// </summary>
	private static int Rank;

	private static bool IsDestroy;

	private static Action CloseAction;

	public static void Create(int rank, Action closeAction = null)
	{
		// Reset first so a flag left true by an earlier close does not tear the new panel down.
		EventRankingNoticePopupBuildHelper.IsDestroy = false;
		EventRankingNoticePopupBuildHelper.CloseAction = closeAction;
		EventRankingNoticePopupBuildHelper.Rank = rank;
		SingletonBehaviour<ImageLoader>.Instance.AddPreDownloadGeneralImage(SrcServer.EventMypage + "bg_ranking_bonus_popup.png", ImageLoader.SaveDirectoryType.PERSISTENT);
		// The panel is built whatever the download result; the bool is not checked.
		SingletonBehaviour<ImageLoader>.Instance.StartPreDownload(delegate(bool result)
		{
			EventRankingNoticePopupBuildHelper.CreatePanelBuilder().Create(null);
		});
	}

	private static IVFGameObjectBuilder CreatePanelBuilder()
	{
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = NewPanelDepth.SemiPopupBase;
		vFPanelBuilder.Children.Add(EventRankingNoticePopupBuildHelper.CreateMaskBuilder());
		vFPanelBuilder.Children.Add(EventRankingNoticePopupBuildHelper.CreatePopupBaseBuilder());
		vFPanelBuilder.Children.Add(EventRankingNoticePopupBuildHelper.CreatePrefabBuilder());
		// The panel reads IsDestroy through this predicate; only the close button sets it true.
		vFPanelBuilder.IsDestroy += () => EventRankingNoticePopupBuildHelper.IsDestroy;
		return vFPanelBuilder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = EventRankingNoticePopupBuildHelper.Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight
		};
	}

	private static IVFGameObjectBuilder CreatePopupBaseBuilder()
	{
		VFGameObjectBuilder obj = new VFGameObjectBuilder
		{
			NameAndDepth = EventRankingNoticePopupBuildHelper.Depth.Base,
			Texture = new VFTexture("bg_ranking_bonus_popup.png", ResourceDirectory.EventMypage, null),
			Animation = new PopupRotateAnimation(),
			Children = 
			{
				EventRankingNoticePopupBuildHelper.CreateCloseButtonBuilder(),
				EventRankingNoticePopupBuildHelper.CreateRankingLabelBuilder()
			}
		};
		return obj;
	}

	private static IVFGameObjectBuilder CreateRankingLabelBuilder()
	{
		// Shows the plain number, e.g. rank 12 appears as "12", right-aligned in a 200-wide box.
		return new LabelBuilder
		{
			NameAndDepth = EventRankingNoticePopupBuildHelper.Depth.ClearPointLabel,
			Text = EventRankingNoticePopupBuildHelper.Rank.ToString(),
			FontSize = 43,
			Width = 200,
			Height = 60,
			LocalPosition = new VFPosition(-28f, 13f, 0f),
			Effect = UILabel.Effect.Shadow,
			Font = ResourceFont.StatusFont,
			EffectColor = new Color(0f, 0f, 0f, 0.4f),
			Alignment = NGUIText.Alignment.Right
		};
	}

	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder
		{
			NameAndDepth = EventRankingNoticePopupBuildHelper.Depth.CloseButton,
			LocalPosition = new VFPosition(0f, -195f, 0f),
			SE = ResourceSE.SE_01,
			Sprite = CommonAtlas.RectSmallBrown,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 150,
			ExternalTextKey = "common_button_close"
		};
		buttonBuilder.OnClick += delegate()
		{
			// The flag is set before CloseAction runs, and CloseAction runs at click time, unlike
			// PointBonusPopupBuildHelper, which waits for AfterDestroy.
			EventRankingNoticePopupBuildHelper.IsDestroy = true;
			if (EventRankingNoticePopupBuildHelper.CloseAction != null)
			{
				EventRankingNoticePopupBuildHelper.CloseAction();
			}
		};
		return buttonBuilder;
	}

	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
		{
			UIPanel component = gameObject.GetComponent<UIPanel>();
			// Sets the effect GameObject's UIPanel depth to 5001.
			component.depth = 5001;
		});
		LoginBonusEffectPrefab effectPrefab = new LoginBonusEffectPrefab();
		vFPrefabBuilder.Name = "BonusEffect";
		vFPrefabBuilder.Prefab = effectPrefab;
		return vFPrefabBuilder;
	}
}
