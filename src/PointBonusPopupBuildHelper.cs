/*
 * Shows the popup for one point reward, then optionally a new-card greeting, then the caller's
 * close callback. Create stores the DTO and callback in static fields, predownloads the background
 * and builds the panel once the download returns. Every label and the thumbnail read the stored
 * DTO while being built. The close button only raises IsDestroy, and the follow-up work runs from
 * the panel's AfterDestroy handler.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class PointBonusPopupBuildHelper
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
	/// Read by every builder below, so Create sets it before the panel is built; a later Create
	/// overwrites it.
	/// </summary>
	private static EventPointRewardDto Dto;

	private static bool IsDestroy;

	private static Action CloseAction;

	public static void Create(EventPointRewardDto dto, Action closeAction)
	{
		PointBonusPopupBuildHelper.Dto = dto;
		// Cleared so a flag left true by an earlier close does not destroy the new panel.
		PointBonusPopupBuildHelper.IsDestroy = false;
		PointBonusPopupBuildHelper.CloseAction = closeAction;
		SingletonBehaviour<ImageLoader>.Instance.AddPreDownloadGeneralImage(SrcServer.EventMypage + "bg_point_bonus_popup.png", ImageLoader.SaveDirectoryType.PERSISTENT);
		// The panel is built whatever the download result; the bool is not checked.
		SingletonBehaviour<ImageLoader>.Instance.StartPreDownload(delegate(bool result)
		{
			PointBonusPopupBuildHelper.CreatePanelBuilder().Create(null);
		});
	}

	private static IVFGameObjectBuilder CreatePanelBuilder()
	{
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = NewPanelDepth.SemiPopupBase;
		vFPanelBuilder.Children.Add(PointBonusPopupBuildHelper.CreateMaskBuilder());
		vFPanelBuilder.Children.Add(PointBonusPopupBuildHelper.CreatePopupBaseBuilder());
		vFPanelBuilder.Children.Add(PointBonusPopupBuildHelper.CreatePrefabBuilder());
		vFPanelBuilder.IsDestroy += () => PointBonusPopupBuildHelper.IsDestroy;
		// Runs after the panel is gone. With new_card_flag set, the greeting is shown, and
		// CloseAction waits until that greeting is closed and its GameObject destroyed; otherwise
		// CloseAction runs at once. A null CloseAction is skipped on both paths.
		vFPanelBuilder.AfterDestroy += delegate()
		{
			if (PointBonusPopupBuildHelper.Dto.new_card_flag)
			{
				NewCharaGreeting.NewCharaGreetingController newCharaGreetingController = NewCharaGreeting.NewCharaGreetingController.Create(null);
				newCharaGreetingController.Show(PointBonusPopupBuildHelper.Dto.m_card_id, PointBonusPopupBuildHelper.Dto.evolve_illust_flag, PointBonusPopupBuildHelper.Dto.chara_greeting_comment, null, delegate()
				{
					UnityEngine.Object.Destroy(newCharaGreetingController.gameObject);
					if (PointBonusPopupBuildHelper.CloseAction != null)
					{
						PointBonusPopupBuildHelper.CloseAction();
					}
				});
			}
			else if (PointBonusPopupBuildHelper.CloseAction != null)
			{
				PointBonusPopupBuildHelper.CloseAction();
			}
		};
		return vFPanelBuilder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = PointBonusPopupBuildHelper.Depth.Mask,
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
			NameAndDepth = PointBonusPopupBuildHelper.Depth.Base,
			Texture = new VFTexture("bg_point_bonus_popup.png", ResourceDirectory.EventMypage, null),
			Animation = new PopupRotateAnimation(),
			Children = 
			{
				PointBonusPopupBuildHelper.CreateCloseButtonBuilder(),
				PointBonusPopupBuildHelper.CreateItemLabelBuilder(),
				PointBonusPopupBuildHelper.CreateItemThumbnailBuilder(),
				PointBonusPopupBuildHelper.CreateAttentionLabelBuilder(),
				PointBonusPopupBuildHelper.CreateClearPointLabelBuilder()
			}
		};
		return obj;
	}

	private static IVFGameObjectBuilder CreateClearPointLabelBuilder()
	{
		// Shows the point count followed by an external text suffix, e.g. hurdle_point 500 gives
		// "500" plus the text for event_point_bonus_get_popup_label_pt.
		return new LabelBuilder
		{
			NameAndDepth = PointBonusPopupBuildHelper.Depth.ClearPointLabel,
			Text = PointBonusPopupBuildHelper.Dto.hurdle_point.ToString() + SingletonBehaviour<ExternalTextController>.Instance.GetText("event_point_bonus_get_popup_label_pt"),
			FontSize = 22,
			FontColor = SiteSettings.SiteColorMain,
			Width = 350,
			Height = 60,
			SpacingY = 2,
			Alignment = NGUIText.Alignment.Center,
			LocalPosition = new VFPosition(0f, 115f, 0f),
			Effect = UILabel.Effect.Shadow,
			EffectColor = new Color(0f, 0f, 0f, 0.4f)
		};
	}

	private static IVFGameObjectBuilder CreateItemLabelBuilder()
	{
		// ClampContent keeps long item names within the 350 by 54 box.
		return new LabelBuilder
		{
			NameAndDepth = PointBonusPopupBuildHelper.Depth.ItemLabel,
			Text = PointBonusPopupBuildHelper.Dto.item_name,
			Overflow = UILabel.Overflow.ClampContent,
			Width = 350,
			Height = 54,
			FontSize = 25,
			LocalPosition = new VFPosition(0f, 59f, 0f),
			SpacingY = 2,
			Alignment = NGUIText.Alignment.Center
		};
	}

	private static IVFGameObjectBuilder CreateItemThumbnailBuilder()
	{
		VFGameObjectBuilder obj = new VFGameObjectBuilder
		{
			NameAndDepth = PointBonusPopupBuildHelper.Depth.Thumbnail,
			LocalPosition = new VFPosition(3f, -41f, 0f)
		};
		// Size follows bonus_type: 130 by 130 for cards, 130 by 125 for any other type.
		if (PointBonusPopupBuildHelper.Dto.bonus_type != PointBonusType.Card)
		{
			obj.Width = 130;
			obj.Height = 125;
		}
		else
		{
			obj.Width = 130;
			obj.Height = 130;
		}
		obj.AddSetting += delegate(GameObject gameObject)
		{
			UITexture component = gameObject.GetComponent<UITexture>();
			// The image source follows m_card_id, not bonus_type, so size and source are chosen
			// independently. An id of 0 loads the item thumbnail from SrcServer.Item by file name;
			// any other id loads the square card thumbnail with evolve_illust_flag. The texture is
			// assigned when the loader calls back.
			if (PointBonusPopupBuildHelper.Dto.m_card_id == 0)
			{
				SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(SrcServer.Item + PointBonusPopupBuildHelper.Dto.item_thumb_file_name, delegate(Texture2D texture)
				{
					component.mainTexture = texture;
				}, ImageLoader.SaveDirectoryType.PERSISTENT);
			}
			else
			{
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, PointBonusPopupBuildHelper.Dto.m_card_id, PointBonusPopupBuildHelper.Dto.evolve_illust_flag, delegate(Texture2D texture)
				{
					component.mainTexture = texture;
				});
			}
		};
		return obj;
	}

	private static IVFGameObjectBuilder CreateAttentionLabelBuilder()
	{
		LabelBuilder labelBuilder = new LabelBuilder
		{
			NameAndDepth = PointBonusPopupBuildHelper.Depth.AttentionLabel,
			LocalPosition = new VFPosition(0f, -142f, 0f)
		};
		// Card and Story have their own texts; Item and any other value reach the item present-box
		// text through default.
		switch (PointBonusPopupBuildHelper.Dto.bonus_type)
		{
		case PointBonusType.Card:
			labelBuilder.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("drop_bonus_popup_label_to_present_box");
			break;
		case PointBonusType.Item:
		default:
			labelBuilder.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("drop_bonus_popup_item_label_to_present_box");
			break;
		case PointBonusType.Story:
			labelBuilder.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("drop_bonus_popup_story_label");
			break;
		}
		labelBuilder.Width = 350;
		labelBuilder.Height = 60;
		labelBuilder.FontSize = 16;
		labelBuilder.SpacingY = 2;
		labelBuilder.FontColor = new Color(0.5f, 0.5f, 0.5f);
		labelBuilder.Alignment = NGUIText.Alignment.Center;
		return labelBuilder;
	}

	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder
		{
			NameAndDepth = PointBonusPopupBuildHelper.Depth.CloseButton,
			LocalPosition = new VFPosition(0f, -256f, 0f),
			SE = ResourceSE.SE_01,
			Sprite = CommonAtlas.RectSmallBrown,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 150,
			ExternalTextKey = "common_button_close"
		};
		buttonBuilder.OnClick += delegate()
		{
			// Only raises the flag; CloseAction and the greeting run later from AfterDestroy.
			PointBonusPopupBuildHelper.IsDestroy = true;
		};
		return buttonBuilder;
	}

	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
		{
			UIPanel component = gameObject.GetComponent<UIPanel>();
			// Sets the effect's UIPanel depth to 5001, as the ranking notice popup does.
			component.depth = 5001;
		});
		LoginBonusEffectPrefab effectPrefab = new LoginBonusEffectPrefab();
		vFPrefabBuilder.Name = "BonusEffect";
		vFPrefabBuilder.Prefab = effectPrefab;
		return vFPrefabBuilder;
	}
}
