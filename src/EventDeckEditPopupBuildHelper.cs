/*
 * Builds and runs the event team popup in two modes that share one layout. The deck edit mode adds
 * fix, auto edit and total power controls; the member select mode lets the player pick up to four
 * cards for a routine run, with a stamina gauge and a start button. CreateDeckEdit and
 * CreateMemberChoice reset the static state, fetch the deck list from the server, store it in Dto
 * and SessionManager.EventDeckList, and then build the panel tree. Later changes are shown through
 * polled flags: the panel closes when IsDestroy turns true, and each attribute frame destroys and
 * rebuilds itself when its RedrawJudgeDic entry turns true. Labels poll shared session data to
 * refresh their text, and tutorial steps are chosen from SessionManager.EventCommon.reg_step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EventDeckEdit;
using UnityEngine;
using LANNEZO.Core;

public static class EventDeckEditPopupBuildHelper
{
	/// <summary>
	/// Each member is passed as NameAndDepth to one kind of builder, and its place in this list
	/// gives its numeric value. Moving members changes those values for every builder that uses
	/// them.
	/// </summary>
	private enum Depth
	{
		Mask,
		Base,
		TitleBase,
		TitleLabel,
		DetailLabel,
		CloseButton,
		QuestionButton,
		Frame,
		HeroineIcon,
		ThumbnailBase,
		Thumbnail,
		SelectIcon,
		SpecialAbilityEffect,
		SpecialAbilityIcon,
		ResetButton,
		EditButton,
		TotalPowerFrame,
		TotalPowerLabel,
		ExecuteButton,
		AutoEditButton,
		StaminaBase,
		StaminaBar,
		StaminaIcon,
		StaminaBalloon,
		StaminaLabel,
		DeckEditPrefab
	}

	/// <summary>
	/// Chooses between member select mode (true) and deck edit mode (false). It is read both while
	/// the tree is built and later inside click and setting callbacks, so it must be set before
	/// CreatePanelBuilder runs.
	/// </summary>
	private static bool IsMemberSelect;

	/// <summary>
	/// Polled by the panel's IsDestroy. Setting it to true closes the whole popup. Both entry
	/// methods set it back to false so a new popup does not close at once.
	/// </summary>
	private static bool IsDestroy;

	/// <summary>
	/// The reply from the last deck list fetch. TeamReset and AutoDeckEdit overwrite its
	/// total_power, which is what the total power label watches.
	/// </summary>
	private static EventDeckListDto Dto;

	/// <summary>
	/// Holds one flag per attribute. True makes that attribute's frame destroy itself; the frame's
	/// AfterDestroy clears the flag and builds a new frame from the current session deck list.
	/// </summary>
	private static IDictionary<Attribute, bool> RedrawJudgeDic;

	/// <summary>
	/// Optional hooks carried over when the popup reopens itself. When IsReload returns true and
	/// ReloadScene is set, the close and fix buttons move to ReloadScene instead of just closing
	/// the popup.
	/// </summary>
	private static Func<bool> IsReload;

	private static IVFScene ReloadScene;

	/// <summary>
	/// Opens the popup in deck edit mode. The panel is built only in the server reply callback, so
	/// nothing shows until EventDeckListDao answers.
	/// </summary>
	public static void CreateDeckEdit(Func<bool> isReload = null, IVFScene reloadScene = null)
	{
		EventDeckEditPopupBuildHelper.IsMemberSelect = false;
		EventDeckEditPopupBuildHelper.IsDestroy = false;
		// A new dictionary on every open, so flags left over from an earlier popup cannot trigger
		// redraws. Every Attribute value is then seeded with false, because the frames index the
		// dictionary directly.
		EventDeckEditPopupBuildHelper.RedrawJudgeDic = new Dictionary<Attribute, bool>();
		EventDeckEditPopupBuildHelper.IsReload = isReload;
		EventDeckEditPopupBuildHelper.ReloadScene = reloadScene;
		foreach (object obj in Enum.GetValues(typeof(Attribute)))
		{
			Attribute key = (Attribute)obj;
			EventDeckEditPopupBuildHelper.RedrawJudgeDic[key] = false;
		}
		new EventDeckListDao(new Action<EventDeckListDto>(delegate(EventDeckListDto dto)
		{
			// During tutorial steps 10 and 20 a tutorial overlay is shown, and tapping its step
			// runs AutoDeckEdit, so the player is led through the automatic team build.
			if (SessionManager.EventCommon.reg_step == 10 || SessionManager.EventCommon.reg_step == 20)
			{
				EventDeckEditTutorialBuildHelper.Create();
				EventDeckEditTutorialBuildHelper.SetOnClickAction(EventDeckEditTutorialBuildHelper.Tutorial.EventDeckEditPopup, new Action(EventDeckEditPopupBuildHelper.AutoDeckEdit));
				EventDeckEditTutorialBuildHelper.SetTutorialNumber(EventDeckEditTutorialBuildHelper.Tutorial.EventDeckEditPopup);
			}
			EventDeckEditPopupBuildHelper.Dto = dto;
			// The frames read the decks from the session, not from Dto, so this copy must happen
			// before the panel is built.
			SessionManager.EventDeckList.event_deck_list = dto.deck_list;
			EventDeckEditPopupBuildHelper.CreatePanelBuilder().Create(null);
		})).Execute(null);
	}

	/// <summary>
	/// Opens the popup in member select mode. It runs the same fetch-then-build sequence as
	/// CreateDeckEdit, but the selection list is cleared and the start and stamina controls are
	/// shown instead of the edit controls.
	/// </summary>
	public static void CreateMemberChoice(Func<bool> isReload = null, IVFScene reloadScene = null)
	{
		EventDeckEditPopupBuildHelper.IsMemberSelect = true;
		EventDeckEditPopupBuildHelper.IsDestroy = false;
		// The selection starts empty on each open. Cards marked with routine_member_flag add
		// themselves back while their thumbnails are built.
		SessionManager.EventDeckList.select_card_list = new List<int>();
		EventDeckEditPopupBuildHelper.RedrawJudgeDic = new Dictionary<Attribute, bool>();
		EventDeckEditPopupBuildHelper.IsReload = isReload;
		EventDeckEditPopupBuildHelper.ReloadScene = reloadScene;
		foreach (object obj in Enum.GetValues(typeof(Attribute)))
		{
			Attribute key = (Attribute)obj;
			EventDeckEditPopupBuildHelper.RedrawJudgeDic[key] = false;
		}
		new EventDeckListDao(new Action<EventDeckListDto>(delegate(EventDeckListDto dto)
		{
			// The member select tutorial runs only at step 20, not at step 10.
			if (SessionManager.EventCommon.reg_step == 20)
			{
				EventDeckEditTutorialBuildHelper.Create();
				EventDeckEditTutorialBuildHelper.SetTutorialNumber(EventDeckEditTutorialBuildHelper.Tutorial.MemberSelectPopup);
			}
			EventDeckEditPopupBuildHelper.Dto = dto;
			SessionManager.EventDeckList.event_deck_list = dto.deck_list;
			EventDeckEditPopupBuildHelper.CreatePanelBuilder().Create(null);
		})).Execute(null);
	}

	/// <summary>
	/// Root panel holding the full-screen mask and the popup body. Its lifetime is tied to the
	/// static IsDestroy flag.
	/// </summary>
	private static IVFPanelBuilder CreatePanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder(null);
		panelBuilder.NameAndDepth = NewPanelDepth.SemiPopupBase;
		panelBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateMaskBuilder());
		panelBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreatePopupBaseBuilder());
		// A combined Func returns the value of the last delegate added, so this closure decides
		// when the panel is destroyed.
		panelBuilder.IsDestroy = (Func<bool>)Delegate.Combine(panelBuilder.IsDestroy, new Func<bool>(delegate()
		{
			return EventDeckEditPopupBuildHelper.IsDestroy;
		}));
		panelBuilder.AfterDestroy = (Action)Delegate.Combine(panelBuilder.AfterDestroy, new Action(delegate()
		{
			// While reg_step is 10 or below, closing the deck edit popup opens the member select
			// popup next, with the same reload hooks. At higher steps closing simply ends the
			// popup.
			if (SessionManager.EventCommon.reg_step <= 10)
			{
				EventDeckEditPopupBuildHelper.CreateMemberChoice(EventDeckEditPopupBuildHelper.IsReload, EventDeckEditPopupBuildHelper.ReloadScene);
			}
		}));
		return panelBuilder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight
		};
	}

	/// <summary>
	/// Popup body. The label, the help button and the three attribute frames are always present.
	/// The buttons below the frames depend on IsMemberSelect, and the close button is added last in
	/// both modes.
	/// </summary>
	private static IVFGameObjectBuilder CreatePopupBaseBuilder()
	{
		VFGameObjectBuilder vfgameObjectBuilder = new VFGameObjectBuilder(null);
		vfgameObjectBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.Base;
		vfgameObjectBuilder.Sprite = PopUpAtlas.BgPopupWebView;
		vfgameObjectBuilder.Animation = new PopupAnimation();
		// The whole popup sits 38 units above centre. The child positions below are relative to
		// this body.
		vfgameObjectBuilder.LocalPosition = new VFPosition?(new VFPosition(0f, 38f, 0f));
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateDetailLabelBuilder());
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateQuestionButtonBuilder());
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreatePassionFrameBuilder());
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateCoolFrameBuilder());
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreatePureFrameBuilder());
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateTitleBaseBuilder());
		// Member select mode shows the routine start button and the stamina gauge. Deck edit mode
		// shows the fix button, the auto edit button and the total power readout.
		if (EventDeckEditPopupBuildHelper.IsMemberSelect)
		{
			vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateRoutineStartButtonBuilder());
			vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateStaminaIconBuilder());
		}
		else
		{
			vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateDeckFixButtonBuilder());
			vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateAutoEditButtonBuilder());
			vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateTotalPowerFrameBuilder());
		}
		vfgameObjectBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateCloseButtonBuilder());
		return vfgameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateTitleBaseBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.TitleBase,
			Sprite = EventDeckEditAtlas.TitleBase,
			LocalPosition = new VFPosition?(new VFPosition(0f, 335f, 0f)),
			HasBoxCollider = false,
			Children = 
			{
				EventDeckEditPopupBuildHelper.CreateTitleLabelBuilder()
			}
		};
	}

	/// <summary>
	/// Title text. It is chosen from IsMemberSelect when the builder is made, so switching modes
	/// needs a new build.
	/// </summary>
	private static IVFGameObjectBuilder CreateTitleLabelBuilder()
	{
		return new LabelBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.TitleLabel,
			Width = 400,
			Height = 30,
			FontSize = 23,
			FontColor = Color.white,
			ExternalTextKey = ((!EventDeckEditPopupBuildHelper.IsMemberSelect) ? "event_deck_edit_popup_title" : "event_deck_edit_popup_routine_title"),
			LocalPosition = new VFPosition?(new VFPosition(0f, 8f, 0f)),
			Effect = UILabel.Effect.Shadow,
			EffectColor = new Color(0f, 0f, 0f, 0.5f),
			AddSetting = delegate(GameObject gameObject)
			{
				// The shadow distance is set on the UILabel component after creation, since the
				// builder exposes only the effect type and colour.
				UILabel component = gameObject.GetComponent<UILabel>();
				component.effectDistance = new Vector2(2f, 2f);
			}
		};
	}

	/// <summary>
	/// Instruction label. In member select mode it polls the selection count and changes text as
	/// cards are picked. In deck edit mode it shows a fixed caption.
	/// </summary>
	private static IVFGameObjectBuilder CreateDetailLabelBuilder()
	{
		// Captured by the UpdateText closure and kept for the label's life. It records the count
		// last shown, so text is only replaced when the count changes.
		int prevCount = 0;
		LabelBuilder labelBuilder = new LabelBuilder(null);
		labelBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.DetailLabel;
		labelBuilder.Width = 400;
		labelBuilder.Height = 50;
		labelBuilder.FontSize = 15;
		labelBuilder.Effect = UILabel.Effect.Shadow;
		labelBuilder.EffectColor = new Color(0f, 0f, 0f, 0.5f);
		labelBuilder.AddSetting += delegate(GameObject gameObject)
		{
			UILabel component = gameObject.GetComponent<UILabel>();
			component.effectDistance = new Vector2(2f, 2f);
		};
		if (EventDeckEditPopupBuildHelper.IsMemberSelect)
		{
			labelBuilder.LocalPosition = new VFPosition?(new VFPosition(0f, -261f, 0f));
			labelBuilder.ExternalTextKey = "event_routine_member_select_default";
			// Returning null leaves the current text. For example, going from 0 to 1 selected card
			// formats the selecting text with 4 - 1 = 3; reaching 4 switches to the complete text;
			// dropping back to 0 restores the default text.
			labelBuilder.UpdateText = (Func<IVFMessage>)Delegate.Combine(labelBuilder.UpdateText, new Func<IVFMessage>(delegate()
			{
				int count = SessionManager.EventDeckList.select_card_list.Count;
				// Four is the selection limit also used by the thumbnail click handler and the
				// start button. The full case is checked first, so 4 never reaches the
				// remaining-count message.
				if (count == 4 && count != prevCount)
				{
					prevCount = count;
					return new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_routine_member_select_complete"));
				}
				if (count > 0 && count != prevCount)
				{
					prevCount = count;
					return new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_routine_member_selecting"), 4 - count));
				}
				if (count != prevCount)
				{
					prevCount = count;
					return new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_routine_member_select_default"));
				}
				// The count is unchanged, including the first poll with 0 selected, when the
				// default text from ExternalTextKey is already showing.
				return null;
			}));
		}
		else
		{
			// Deck edit mode places the caption lower, at -302, and never updates it.
			labelBuilder.LocalPosition = new VFPosition?(new VFPosition(0f, -302f, 0f));
			labelBuilder.ExternalTextKey = "event_deck_edit_popup_caption";
		}
		return labelBuilder;
	}

	private static IVFGameObjectBuilder CreateQuestionButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.QuestionButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.QuestionButton;
		buttonBuilder.LocalPosition = new VFPosition?(new VFPosition(198f, 353f, 0f));
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			WebViewBuilder webViewBuilder = new WebViewBuilder(0);
			webViewBuilder.Url = WebCgi.WhatsEventTeam.Url;
			webViewBuilder.Create(null);
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Square showing the heroine image. It is placed at the left of whichever frame matches
	/// Dto.heroine_type.
	/// </summary>
	private static IVFGameObjectBuilder CreateHeroineThumbnailBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.HeroineIcon,
			Width = 45,
			Height = 45,
			LocalPosition = new VFPosition?(new VFPosition(-185f, 58f, 0f)),
			AddSetting = delegate(GameObject gameObject)
			{
				UITexture uiTexture = gameObject.GetComponent<UITexture>();
				// The texture is loaded asynchronously from the player image server path plus the
				// file name in Dto. It is applied to the UITexture when the load completes.
				SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(SrcServer.Player + EventDeckEditPopupBuildHelper.Dto.heroine_thumbnail_file_name, delegate(Texture2D texture)
				{
					uiTexture.mainTexture = texture;
				}, ImageLoader.SaveDirectoryType.PERSISTENT);
			}
		};
	}

	/// <summary>
	/// Passion frame, backed by deck list index 0. Its children are the reset and edit buttons, one
	/// thumbnail slot per card_list entry, and the heroine image when the heroine type is passion.
	/// </summary>
	private static IVFGameObjectBuilder CreatePassionFrameBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.Frame;
		builder.Sprite = EventDeckEditAtlas.PassionFrame;
		builder.LocalPosition = new VFPosition?(new VFPosition(0f, 209f, 0f));
		builder.Children.Add(EventDeckEditPopupBuildHelper.CreateResetButtonBuilder(Attribute.passion));
		builder.Children.Add(EventDeckEditPopupBuildHelper.CreateDeckEditButtonBuilder(Attribute.passion));
		// The loop covers every entry in card_list, including null ones, which become empty slots
		// with their own tap handler.
		for (int i = 0; i < SessionManager.EventDeckList.event_deck_list[0].card_list.Count; i++)
		{
			builder.Children.Add(EventDeckEditPopupBuildHelper.CreateThumbnailBaseBuilder(SessionManager.EventDeckList.event_deck_list[0].card_list[i], i, Attribute.passion));
		}
		if (EventDeckEditPopupBuildHelper.Dto.heroine_type == Attribute.passion)
		{
			builder.Children.Add(EventDeckEditPopupBuildHelper.CreateHeroineThumbnailBuilder());
		}
		// Polls this attribute's redraw flag. TeamReset sets it for one attribute and AutoDeckEdit
		// sets it for all three.
		builder.IsDestroy = (Func<bool>)Delegate.Combine(builder.IsDestroy, new Func<bool>(delegate()
		{
			return EventDeckEditPopupBuildHelper.RedrawJudgeDic[Attribute.passion];
		}));
		// Clears the flag first so the new frame does not destroy itself at once. It then builds a
		// new frame under the old one's parent, from the session decks that the server reply has
		// just replaced.
		builder.AfterDestroy = (Action)Delegate.Combine(builder.AfterDestroy, new Action(delegate()
		{
			EventDeckEditPopupBuildHelper.RedrawJudgeDic[Attribute.passion] = false;
			// The builder local is captured so its Parent can be read after destruction. The new
			// builder registers its own destroy and rebuild handlers, so the cycle can repeat.
			EventDeckEditPopupBuildHelper.CreatePassionFrameBuilder().Create(builder.Parent, null);
		}));
		return builder;
	}

	/// <summary>
	/// Cool frame, the same as the passion frame but backed by deck list index 1 and placed at y
	/// 28.
	/// </summary>
	private static IVFGameObjectBuilder CreateCoolFrameBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.Frame;
		builder.Sprite = EventDeckEditAtlas.CoolFrame;
		builder.LocalPosition = new VFPosition?(new VFPosition(0f, 28f, 0f));
		builder.Children.Add(EventDeckEditPopupBuildHelper.CreateResetButtonBuilder(Attribute.cool));
		builder.Children.Add(EventDeckEditPopupBuildHelper.CreateDeckEditButtonBuilder(Attribute.cool));
		for (int i = 0; i < SessionManager.EventDeckList.event_deck_list[1].card_list.Count; i++)
		{
			builder.Children.Add(EventDeckEditPopupBuildHelper.CreateThumbnailBaseBuilder(SessionManager.EventDeckList.event_deck_list[1].card_list[i], i, Attribute.cool));
		}
		if (EventDeckEditPopupBuildHelper.Dto.heroine_type == Attribute.cool)
		{
			builder.Children.Add(EventDeckEditPopupBuildHelper.CreateHeroineThumbnailBuilder());
		}
		builder.IsDestroy = (Func<bool>)Delegate.Combine(builder.IsDestroy, new Func<bool>(delegate()
		{
			return EventDeckEditPopupBuildHelper.RedrawJudgeDic[Attribute.cool];
		}));
		builder.AfterDestroy = (Action)Delegate.Combine(builder.AfterDestroy, new Action(delegate()
		{
			EventDeckEditPopupBuildHelper.RedrawJudgeDic[Attribute.cool] = false;
			EventDeckEditPopupBuildHelper.CreateCoolFrameBuilder().Create(builder.Parent, null);
		}));
		return builder;
	}

	/// <summary>
	/// Pure frame, the same as the passion frame but backed by deck list index 2 and placed at y
	/// -153.
	/// </summary>
	private static IVFGameObjectBuilder CreatePureFrameBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.Frame;
		builder.Sprite = EventDeckEditAtlas.PureFrame;
		builder.LocalPosition = new VFPosition?(new VFPosition(0f, -153f, 0f));
		builder.Children.Add(EventDeckEditPopupBuildHelper.CreateResetButtonBuilder(Attribute.pure));
		builder.Children.Add(EventDeckEditPopupBuildHelper.CreateDeckEditButtonBuilder(Attribute.pure));
		for (int i = 0; i < SessionManager.EventDeckList.event_deck_list[2].card_list.Count; i++)
		{
			builder.Children.Add(EventDeckEditPopupBuildHelper.CreateThumbnailBaseBuilder(SessionManager.EventDeckList.event_deck_list[2].card_list[i], i, Attribute.pure));
		}
		if (EventDeckEditPopupBuildHelper.Dto.heroine_type == Attribute.pure)
		{
			builder.Children.Add(EventDeckEditPopupBuildHelper.CreateHeroineThumbnailBuilder());
		}
		builder.IsDestroy = (Func<bool>)Delegate.Combine(builder.IsDestroy, new Func<bool>(delegate()
		{
			return EventDeckEditPopupBuildHelper.RedrawJudgeDic[Attribute.pure];
		}));
		builder.AfterDestroy = (Action)Delegate.Combine(builder.AfterDestroy, new Action(delegate()
		{
			EventDeckEditPopupBuildHelper.RedrawJudgeDic[Attribute.pure] = false;
			EventDeckEditPopupBuildHelper.CreatePureFrameBuilder().Create(builder.Parent, null);
		}));
		return builder;
	}

	/// <summary>
	/// Per-attribute reset button. After the player confirms, it empties that attribute's deck
	/// through TeamReset.
	/// </summary>
	private static IVFGameObjectBuilder CreateResetButtonBuilder(Attribute deckType)
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.ResetButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.DeckResetButton;
		buttonBuilder.LocalPosition = new VFPosition?(new VFPosition(101f, 58f, 0f));
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.Width = 58;
		buttonBuilder.Height = 58;
		buttonBuilder.ExternalTextKey = "event_deck_reset_button";
		buttonBuilder.FontSize = 9;
		buttonBuilder.LabelPosition = new VFPosition?(new VFPosition(-1f, 0f, 0f));
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			// A deck with no cards is skipped without asking, since there is nothing to reset.
			if (!EventDeckEditPopupBuildHelper.IsDeckCardSet(deckType))
			{
				return;
			}
			PopupBuildHelper.CreateCommonYesNoCharmRightPopup("event_member_reset_confirm_popup", "common_button_yes", "common_button_no", delegate
			{
				EventDeckEditPopupBuildHelper.TeamReset(deckType);
			}, null, PopUpAtlas.CommonMaskBackground);
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Per-attribute edit button. It opens the full deck editor for that attribute in place of this
	/// popup.
	/// </summary>
	private static IVFGameObjectBuilder CreateDeckEditButtonBuilder(Attribute deckType)
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.EditButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.DeckEditButton;
		buttonBuilder.LocalPosition = new VFPosition?(new VFPosition(167f, 58f, 0f));
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.Width = 58;
		buttonBuilder.Height = 58;
		buttonBuilder.ExternalTextKey = "event_deck_edit_button";
		buttonBuilder.FontSize = 10;
		buttonBuilder.LabelPosition = new VFPosition?(new VFPosition(-1f, 0f, 0f));
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			// Stored in the session before the request, presumably so the DAO and the editor know
			// which attribute to show.
			SessionManager.EventDeckList.display_deck_type = deckType;
			new EventDeckEditTopDao(new Action<EventDeckListDto>(delegate(EventDeckListDto deckList)
			{
				// The popup is closed only once the server reply arrives. The editor prefab is
				// then created under the main camera, outside this panel, so it outlives the
				// popup.
				EventDeckEditPopupBuildHelper.IsDestroy = true;
				IVFGameObjectBuilder vfgameObjectBuilder = EventDeckEditPopupBuildHelper.CreateDeckEditPrefabBuilder(deckList);
				vfgameObjectBuilder.Create(VFSceneManager.MainCamera, null);
			})).Execute(null);
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Wraps the deck editor prefab. The callback given to Initialize reopens this popup in
	/// whichever mode was active, passing on the saved reload hooks.
	/// </summary>
	private static IVFGameObjectBuilder CreateDeckEditPrefabBuilder(EventDeckListDto dto)
	{
		return new VFPrefabBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.DeckEditPrefab,
			Prefab = new EventDeckEditUnitPrefab(),
			AddSetting = delegate(GameObject gameObject)
			{
				EventDeckEditUnit component = gameObject.GetComponent<EventDeckEditUnit>();
				component.Initialize(dto, delegate
				{
					if (EventDeckEditPopupBuildHelper.IsMemberSelect)
					{
						EventDeckEditPopupBuildHelper.CreateMemberChoice(EventDeckEditPopupBuildHelper.IsReload, EventDeckEditPopupBuildHelper.ReloadScene);
					}
					else
					{
						EventDeckEditPopupBuildHelper.CreateDeckEdit(EventDeckEditPopupBuildHelper.IsReload, EventDeckEditPopupBuildHelper.ReloadScene);
					}
				});
			}
		};
	}

	/// <summary>
	/// Slot background. The x position steps by 102 for each card index: index 0 sits at -155 and
	/// index 3 at -155 + 306 = 151.
	/// </summary>
	private static IVFGameObjectBuilder CreateThumbnailBaseBuilder(DeckCardDto card, int cardIndex, Attribute deckType)
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.ThumbnailBase,
			Sprite = EventDeckEditAtlas.QuestionThumbnail,
			LocalPosition = new VFPosition?(new VFPosition(-155f + 102f * (float)cardIndex, -23f, 0f)),
			Children = 
			{
				EventDeckEditPopupBuildHelper.CreateThumbnailBuilder(card, deckType)
			}
		};
	}

	/// <summary>
	/// Card thumbnail button. A filled slot shows the card image, an optional ability marker and
	/// the select mark; an empty slot opens the editor when tapped.
	/// </summary>
	private static IVFGameObjectBuilder CreateThumbnailBuilder(DeckCardDto card, Attribute deckType)
	{
		GameObject thumbnail = null;
		// The constructor callback captures the created GameObject. Selection marks added by later
		// taps are parented to this object.
		VFButtonBuilder vfbuttonBuilder = new VFButtonBuilder(delegate(GameObject gameObject)
		{
			thumbnail = gameObject;
		});
		vfbuttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.Thumbnail;
		vfbuttonBuilder.Width = 86;
		vfbuttonBuilder.Height = 86;
		vfbuttonBuilder.SE = ResourceSE.SE_01;
		// Pressed, hover and disabled colours are all white, so the button never tints the card
		// image.
		vfbuttonBuilder.Pressed = new Color?(Color.white);
		vfbuttonBuilder.Hover = new Color?(Color.white);
		vfbuttonBuilder.Disabled = new Color?(Color.white);
		if (card != null)
		{
			// Ability type 1 shows the point-up icon with effect mode 1, and type 2 shows the
			// offer-up icon with effect mode 2. Any other positive value adds nothing.
			if (card.special_ability_type > 0)
			{
				int special_ability_type = card.special_ability_type;
				if (special_ability_type != 1)
				{
					if (special_ability_type == 2)
					{
						vfbuttonBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateSpecialAbilityOfferUpBuilder());
						vfbuttonBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateSpecialAbilityEffectBuilder(2, 12));
					}
				}
				else
				{
					vfbuttonBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateSpecialAbilityPointUpBuilder());
					vfbuttonBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateSpecialAbilityEffectBuilder(1, 12));
				}
			}
			// Loads the square card thumbnail asynchronously. In deck edit mode the collider is
			// turned off, so filled slots cannot be tapped and the select toggle below works only
			// in member select mode.
			vfbuttonBuilder.AddSetting += delegate(GameObject gameObject)
			{
				UITexture component = gameObject.GetComponent<UITexture>();
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, card.m_card_id, card.evolve_illust_flag, delegate(Texture2D texture)
				{
					component.mainTexture = texture;
				});
				if (!EventDeckEditPopupBuildHelper.IsMemberSelect)
				{
					gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			};
			// Toggles selection. A selected card is removed, and its mark goes away through the
			// mark's own IsDestroy check. An unselected card is added only while fewer than four
			// are chosen, and a new mark is created under this thumbnail.
			vfbuttonBuilder.OnClick = (Action)Delegate.Combine(vfbuttonBuilder.OnClick, new Action(delegate()
			{
				if (SessionManager.EventDeckList.select_card_list.Contains(card.u_card_collect_id))
				{
					SessionManager.EventDeckList.select_card_list.Remove(card.u_card_collect_id);
				}
				else if (SessionManager.EventDeckList.select_card_list.Count < 4)
				{
					SessionManager.EventDeckList.select_card_list.Add(card.u_card_collect_id);
					EventDeckEditPopupBuildHelper.CreateSelectIconBuilder(card.u_card_collect_id).Create(thumbnail, null);
				}
				// At tutorial step 20, the start-button arrow is shown once four cards are
				// selected; otherwise a tap-wait mask is shown. Each step is set only if it is not
				// already current.
				if (SessionManager.EventCommon.reg_step == 20)
				{
					if (SessionManager.EventDeckList.select_card_list.Count == 4 && EventDeckEditTutorialBuildHelper.CurrentTutorialNumber != EventDeckEditTutorialBuildHelper.Tutorial.EventRoutineStartArrow)
					{
						EventDeckEditTutorialBuildHelper.SetTutorialNumber(EventDeckEditTutorialBuildHelper.Tutorial.EventRoutineStartArrow);
					}
					else if (EventDeckEditTutorialBuildHelper.CurrentTutorialNumber != EventDeckEditTutorialBuildHelper.Tutorial.TapWaitMask)
					{
						EventDeckEditTutorialBuildHelper.SetTutorialNumber(EventDeckEditTutorialBuildHelper.Tutorial.TapWaitMask);
					}
				}
			}));
			// Cards the server marks as routine members are preselected when built. The Contains
			// check stops duplicates when a frame is rebuilt.
			if (card.routine_member_flag && !SessionManager.EventDeckList.select_card_list.Contains(card.u_card_collect_id))
			{
				SessionManager.EventDeckList.select_card_list.Add(card.u_card_collect_id);
			}
			// Covers both preselected cards and cards already chosen before this thumbnail was
			// rebuilt.
			if (SessionManager.EventDeckList.select_card_list.Contains(card.u_card_collect_id))
			{
				vfbuttonBuilder.Children.Add(EventDeckEditPopupBuildHelper.CreateSelectIconBuilder(card.u_card_collect_id));
			}
		}
		else
		{
			// An empty slot opens the deck editor for this attribute, but only once reg_step is
			// above 20, so tapping empty slots does nothing during the tutorial steps.
			vfbuttonBuilder.OnClick = (Action)Delegate.Combine(vfbuttonBuilder.OnClick, new Action(delegate()
			{
				if (SessionManager.EventCommon.reg_step > 20)
				{
					SessionManager.EventDeckList.display_deck_type = deckType;
					new EventDeckEditTopDao(new Action<EventDeckListDto>(delegate(EventDeckListDto deckList)
					{
						EventDeckEditPopupBuildHelper.IsDestroy = true;
						IVFGameObjectBuilder vfgameObjectBuilder = EventDeckEditPopupBuildHelper.CreateDeckEditPrefabBuilder(deckList);
						vfgameObjectBuilder.Create(VFSceneManager.MainCamera, null);
					})).Execute(null);
				}
			}));
		}
		return vfbuttonBuilder;
	}

	/// <summary>
	/// Select mark over a card. It polls the session selection and destroys itself once the collect
	/// id is no longer in it, whether removed by a tap, a team reset or an auto edit.
	/// </summary>
	private static IVFGameObjectBuilder CreateSelectIconBuilder(int collectId)
	{
		VFGameObjectBuilder vfgameObjectBuilder = new VFGameObjectBuilder(null);
		vfgameObjectBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.SelectIcon;
		vfgameObjectBuilder.Sprite = EventDeckEditAtlas.SelectIcon;
		vfgameObjectBuilder.HasBoxCollider = false;
		vfgameObjectBuilder.IsDestroy = (Func<bool>)Delegate.Combine(vfgameObjectBuilder.IsDestroy, new Func<bool>(delegate()
		{
			return !SessionManager.EventDeckList.select_card_list.Contains(collectId);
		}));
		return vfgameObjectBuilder;
	}

	/// <summary>
	/// Ability marker for type 2, placed below the card centre with a looping fade.
	/// </summary>
	private static IVFGameObjectBuilder CreateSpecialAbilityOfferUpBuilder()
	{
		return new VFGameObjectBuilder(new Action<GameObject>(delegate(GameObject obj)
		{
			EventDeckEditPopupBuildHelper.SetTweenAlphaLoop(obj);
		}))
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.SpecialAbilityIcon,
			Sprite = EventDeckEditAtlas.SpecialAbilityOfferUp,
			LocalPosition = new VFPosition?(new VFPosition(0f, -43f, 0f)),
			HasBoxCollider = false
		};
	}

	/// <summary>
	/// Ability marker for type 1, using the same layout and fade as the offer-up marker.
	/// </summary>
	private static IVFGameObjectBuilder CreateSpecialAbilityPointUpBuilder()
	{
		return new VFGameObjectBuilder(new Action<GameObject>(delegate(GameObject obj)
		{
			EventDeckEditPopupBuildHelper.SetTweenAlphaLoop(obj);
		}))
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.SpecialAbilityIcon,
			Sprite = EventDeckEditAtlas.SpecialAbilityPointUp,
			LocalPosition = new VFPosition?(new VFPosition(0f, -43f, 0f)),
			HasBoxCollider = false
		};
	}

	/// <summary>
	/// Adds a looping alpha tween. The curve keeps alpha at 0 for the first 10 percent of each 1.2
	/// second pass, rises to 1 by 75 percent and then holds; PingPong then plays it back in
	/// reverse.
	/// </summary>
	private static void SetTweenAlphaLoop(GameObject obj)
	{
		Keyframe[] array = new Keyframe[]
		{
			new Keyframe(0f, 0f),
			new Keyframe(0.1f, 0f),
			new Keyframe(0.75f, 1f),
			new Keyframe(1f, 1f)
		};
		AnimationCurve curve = new AnimationCurve(array);
		TweenAlpha tweenAlpha = obj.AddComponent<TweenAlpha>();
		tweenAlpha.duration = 1.2f;
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.animationCurve = curve;
		tweenAlpha.style = UITweener.Style.PingPong;
	}

	/// <summary>
	/// Ability effect prefab placed at the card centre. The mode and depth are passed to its
	/// controller once the object exists.
	/// </summary>
	private static IVFGameObjectBuilder CreateSpecialAbilityEffectBuilder(int mode, int depth)
	{
		SpecialAbilityEffectPrefab prefab = new SpecialAbilityEffectPrefab();
		return new VFPrefabBuilder(delegate(GameObject obj)
		{
			SpecialAbilityEffectController component = obj.GetComponent<SpecialAbilityEffectController>();
			component.Init(mode, depth);
		})
		{
			Name = "SpecialAbilityEffect",
			Prefab = prefab,
			LocalPosition = new VFPosition?(new VFPosition(0f, 0f, 0f))
		};
	}

	/// <summary>
	/// Deck edit confirm button. It either moves to the reload scene or closes the popup. The team
	/// is kept by the server, and this button sends nothing.
	/// </summary>
	private static IVFGameObjectBuilder CreateDeckFixButtonBuilder()
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.ExecuteButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.ExecuteButton;
		buttonBuilder.ExternalTextKey = "common_button_fix";
		buttonBuilder.FontSize = 25;
		buttonBuilder.Width = 150;
		buttonBuilder.LocalPosition = new VFPosition?(new VFPosition(0f, -348f, 0f));
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		buttonBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			// The reload path needs all three conditions: a hook was given, it returns true, and a
			// scene was given. Otherwise the popup just closes.
			if (EventDeckEditPopupBuildHelper.IsReload != null && EventDeckEditPopupBuildHelper.IsReload() && EventDeckEditPopupBuildHelper.ReloadScene != null)
			{
				EventDeckEditPopupBuildHelper.ReloadScene.Move();
			}
			else
			{
				EventDeckEditPopupBuildHelper.IsDestroy = true;
			}
		}));
		// Enabled only when at least four non-null cards are set across all decks together. For
		// example, 2 passion + 1 cool + 1 pure = 4 enables it.
		buttonBuilder.IsEnabled = (Func<bool>)Delegate.Combine(buttonBuilder.IsEnabled, new Func<bool>(delegate()
		{
			int num = 0;
			foreach (EventDeckDto eventDeckDto in SessionManager.EventDeckList.event_deck_list)
			{
				foreach (DeckCardDto deckCardDto in eventDeckDto.card_list)
				{
					if (deckCardDto != null)
					{
						num++;
					}
				}
			}
			return num >= 4;
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Auto edit button. It asks for confirmation only when some deck already holds a card, since
	/// auto edit would replace it.
	/// </summary>
	private static IVFGameObjectBuilder CreateAutoEditButtonBuilder()
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.AutoEditButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.AutoEditButton;
		buttonBuilder.ExternalTextKey = "carddeck_button_rely";
		buttonBuilder.LabelPosition = new VFPosition?(new VFPosition(-2f, 0f, 0f));
		buttonBuilder.FontSize = 18;
		buttonBuilder.LocalPosition = new VFPosition?(new VFPosition(150f, -265f, 0f));
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		buttonBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		buttonBuilder.Height = 50;
		buttonBuilder.Width = 130;
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			// Stops at the first attribute whose deck holds any card.
			bool flag = false;
			foreach (object obj in Enum.GetValues(typeof(Attribute)))
			{
				Attribute cardType = (Attribute)obj;
				if (EventDeckEditPopupBuildHelper.IsDeckCardSet(cardType))
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				PopupBuildHelper.CreateCommonYesNoCharmRightPopup("event_deck_auto_edit_popup", "common_button_yes", "common_button_no", delegate
				{
					EventDeckEditPopupBuildHelper.AutoDeckEdit();
				}, null, PopUpAtlas.CommonMaskBackground);
			}
			else
			{
				EventDeckEditPopupBuildHelper.AutoDeckEdit();
			}
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Starts a routine run with the selected members. It is enabled only when exactly four cards
	/// are selected.
	/// </summary>
	private static IVFGameObjectBuilder CreateRoutineStartButtonBuilder()
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.ExecuteButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.RoutineStartButton;
		buttonBuilder.Width = 300;
		buttonBuilder.ExternalTextKey = "routine_label_start";
		buttonBuilder.FontSize = 27;
		buttonBuilder.LocalPosition = new VFPosition?(new VFPosition(0f, -317f, 0f));
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		buttonBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		buttonBuilder.IsEnabled = (Func<bool>)Delegate.Combine(buttonBuilder.IsEnabled, new Func<bool>(delegate()
		{
			return SessionManager.EventDeckList.select_card_list.Count == 4;
		}));
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			// The event and routine ids are written to the session before CheckPlayEventRoutine,
			// which may send the play request right away.
			SessionManager.EventRoutinePlay.m_event_id = SessionManager.EventCommon.m_event_id;
			SessionManager.EventRoutinePlay.m_event_routine_id = EventDeckEditPopupBuildHelper.Dto.m_event_routine_id;
			EventDeckEditPopupBuildHelper.CheckPlayEventRoutine();
			// Read, change and write back, so the stored common data is saved with the guide-hide
			// flag set. This runs on every tap, whatever CheckPlayEventRoutine decides.
			VFJsonDictionary vfjsonDictionary = ExternalFileDataUtil.CommonExternalFileData;
			vfjsonDictionary[ExternalCommonDataKey.event_mypage_guide_hide_flag] = true;
			ExternalFileDataUtil.CommonExternalFileData = vfjsonDictionary;
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Stamina icon. Its children are the gauge base, the fill bar and a balloon with the stamina
	/// cost. The base and the bar are both shifted 90 to the right.
	/// </summary>
	private static IVFGameObjectBuilder CreateStaminaIconBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.StaminaIcon,
			Sprite = EventDeckEditAtlas.StaminaIcon,
			LocalPosition = new VFPosition?(new VFPosition(-90f, -344f, 0f)),
			HasBoxCollider = false,
			Children = 
			{
				EventDeckEditPopupBuildHelper.CreateStaminaBaseBuilder(),
				EventDeckEditPopupBuildHelper.CreateStaminaBarBuilder(),
				EventDeckEditPopupBuildHelper.CreateStaminaBalloonBuilder()
			}
		};
	}

	private static IVFGameObjectBuilder CreateStaminaBaseBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.StaminaBase,
			Sprite = EventDeckEditAtlas.StaminaBase,
			LocalPosition = new VFPosition?(new VFPosition(90f, 0f, 0f)),
			HasBoxCollider = false,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 170,
			Children = 
			{
				EventDeckEditPopupBuildHelper.CreateStaminaLabelBuilder()
			}
		};
	}

	private static IVFGameObjectBuilder CreateStaminaBarBuilder()
	{
		VFGameObjectBuilder vfgameObjectBuilder = new VFGameObjectBuilder(null);
		vfgameObjectBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.StaminaBar;
		vfgameObjectBuilder.Sprite = EventDeckEditAtlas.StaminaBar;
		vfgameObjectBuilder.LocalPosition = new VFPosition?(new VFPosition(90f, 0f, 0f));
		vfgameObjectBuilder.HasBoxCollider = false;
		vfgameObjectBuilder.SpriteType = UIBasicSprite.Type.Filled;
		vfgameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			UISprite component = gameObject.GetComponent<UISprite>();
			component.fillDirection = UIBasicSprite.FillDirection.Horizontal;
			// The fill is current stamina over the recovery maximum, as floats so integer division
			// does not truncate. For example, 30 of 60 gives 0.5. It is set once at creation and
			// does not update.
			component.fillAmount = (float)SessionManager.EventCommon.event_routine_stamina / (float)SessionManager.EventCommon.recover_event_routine_stamina_max;
		};
		return vfgameObjectBuilder;
	}

	/// <summary>
	/// Shows current and maximum stamina as fixed text taken from the session when built.
	/// ShrinkContent shrinks large numbers to fit the 140 width.
	/// </summary>
	private static IVFGameObjectBuilder CreateStaminaLabelBuilder()
	{
		return new LabelBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.StaminaLabel,
			Width = 140,
			Height = 11,
			FontSize = 11,
			Text = SessionManager.EventCommon.event_routine_stamina + "/" + SessionManager.EventCommon.recover_event_routine_stamina_max,
			Overflow = UILabel.Overflow.ShrinkContent,
			FontColor = Color.black
		};
	}

	/// <summary>
	/// Balloon beside the gauge that shows how much stamina one routine run costs.
	/// </summary>
	private static IVFGameObjectBuilder CreateStaminaBalloonBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.StaminaBalloon,
			Sprite = EventDeckEditAtlas.StaminaBalloon,
			LocalPosition = new VFPosition?(new VFPosition(181f, 18f, 0f)),
			HasBoxCollider = false,
			Children = 
			{
				EventDeckEditPopupBuildHelper.CreateNeedStaminaLabelBuilder()
			}
		};
	}

	private static IVFGameObjectBuilder CreateTotalPowerFrameBuilder()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.TotalPowerFrame,
			Sprite = EventDeckEditAtlas.TotalPowerFrame,
			LocalPosition = new VFPosition?(new VFPosition(-106f, -259f, 0f)),
			Width = 210,
			SpriteType = UIBasicSprite.Type.Sliced,
			Children = 
			{
				EventDeckEditPopupBuildHelper.CreateTotalPowerLabelBuilder()
			}
		};
	}

	/// <summary>
	/// Total power readout. It starts from Dto.total_power and polls it, replacing the text only
	/// when the value differs from the last one shown.
	/// </summary>
	private static IVFGameObjectBuilder CreateTotalPowerLabelBuilder()
	{
		// The captured starting value, so the first poll returns null and no text is set again
		// needlessly.
		int prevTotalPower = EventDeckEditPopupBuildHelper.Dto.total_power;
		LabelBuilder labelBuilder = new LabelBuilder(null);
		labelBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.TotalPowerLabel;
		labelBuilder.Width = 100;
		labelBuilder.Height = 22;
		labelBuilder.FontSize = 22;
		labelBuilder.Text = EventDeckEditPopupBuildHelper.Dto.total_power.ToString();
		labelBuilder.LocalPosition = new VFPosition?(new VFPosition(50f, 0f, 0f));
		labelBuilder.Font = ResourceFont.StatusFont;
		labelBuilder.Overflow = UILabel.Overflow.ShrinkContent;
		labelBuilder.UpdateText = (Func<IVFMessage>)Delegate.Combine(labelBuilder.UpdateText, new Func<IVFMessage>(delegate()
		{
			if (prevTotalPower == EventDeckEditPopupBuildHelper.Dto.total_power)
			{
				return null;
			}
			prevTotalPower = EventDeckEditPopupBuildHelper.Dto.total_power;
			return new VFMessage(EventDeckEditPopupBuildHelper.Dto.total_power.ToString());
		}));
		return labelBuilder;
	}

	/// <summary>
	/// Cost text, built as a minus sign followed by Dto.routine_need_stamina; for example, a need
	/// of 10 shows as -10.
	/// </summary>
	private static IVFGameObjectBuilder CreateNeedStaminaLabelBuilder()
	{
		return new LabelBuilder(null)
		{
			NameAndDepth = EventDeckEditPopupBuildHelper.Depth.StaminaLabel,
			Width = 50,
			Height = 50,
			FontSize = 18,
			Text = "-" + EventDeckEditPopupBuildHelper.Dto.routine_need_stamina,
			LocalPosition = new VFPosition?(new VFPosition(-1f, 2f, 0f)),
			FontColor = Color.black
		};
	}

	/// <summary>
	/// Close button, present in both modes. It uses the same reload-or-close rule as the fix
	/// button.
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		ButtonBuilder buttonBuilder = new ButtonBuilder(null);
		buttonBuilder.NameAndDepth = EventDeckEditPopupBuildHelper.Depth.CloseButton;
		buttonBuilder.Sprite = EventDeckEditAtlas.CloseButton;
		buttonBuilder.ExternalTextKey = "common_button_close";
		buttonBuilder.LabelPosition = new VFPosition?(new VFPosition(-2f, 0f, 0f));
		buttonBuilder.Position = new VFPosition?(new VFPosition(0f, -389f, 0f));
		buttonBuilder.SE = ResourceSE.SE_02;
		buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		buttonBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		buttonBuilder.Height = 54;
		buttonBuilder.Width = 120;
		buttonBuilder.OnClick = (Action)Delegate.Combine(buttonBuilder.OnClick, new Action(delegate()
		{
			if (EventDeckEditPopupBuildHelper.IsReload != null && EventDeckEditPopupBuildHelper.IsReload() && EventDeckEditPopupBuildHelper.ReloadScene != null)
			{
				EventDeckEditPopupBuildHelper.ReloadScene.Move();
			}
			else
			{
				EventDeckEditPopupBuildHelper.IsDestroy = true;
			}
		}));
		return buttonBuilder;
	}

	/// <summary>
	/// Empties one attribute's deck on the server and then updates the session, the total power and
	/// the selection to match.
	/// </summary>
	private static void TeamReset(Attribute deckType)
	{
		// The deck list is indexed by the attribute's numeric value minus one. The list order must
		// agree with the frame indices 0, 1 and 2 used above.
		SessionManager.EventDeckList.reset_deck_id = SessionManager.EventDeckList.event_deck_list[(int)deckType - 1].event_deck_id;
		Action onReset = null;
		// Gathers which of this deck's cards are selected now, and builds one removal action for
		// each. The removals run only after the server confirms the reset.
		foreach (DeckCardDto deckCardDto in SessionManager.EventDeckList.event_deck_list[(int)deckType - 1].card_list)
		{
			if (deckCardDto != null)
			{
				int collectId = deckCardDto.u_card_collect_id;
				if (SessionManager.EventDeckList.select_card_list.Contains(collectId))
				{
					Action action = delegate()
					{
						SessionManager.EventDeckList.select_card_list.Remove(collectId);
					};
					onReset = (Action)Delegate.Combine(onReset, action);
				}
			}
		}
		// In the reply, the finish popup is shown, Dto.total_power is updated for the power label,
		// the deck is replaced in the session and the frame is flagged to rebuild. Then the
		// gathered selections are dropped.
		new EventDeckResetDao(new Action<EventDeckDto>(delegate(EventDeckDto deck)
		{
			PopupBuildHelper.CreateCommonClosePopup(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_member_reset_finish_popup"), null, PopUpAtlas.CommonMaskBackground);
			EventDeckEditPopupBuildHelper.Dto.total_power = deck.total_power;
			SessionManager.EventDeckList.event_deck_list[(int)deckType - 1] = deck;
			EventDeckEditPopupBuildHelper.RedrawJudgeDic[deckType] = true;
			if (onReset != null)
			{
				onReset();
			}
		})).Execute(null);
	}

	/// <summary>
	/// Asks the server to build all teams. The selection is cleared first, since the old picks may
	/// no longer be in any deck.
	/// </summary>
	private static void AutoDeckEdit()
	{
		// A deck type of 0 is sent, apparently to request all decks at once, since all three
		// frames are redrawn afterwards.
		SessionManager.EventMemberChangeRequestParam.deck_type = 0;
		SessionManager.EventDeckList.select_card_list.Clear();
		new EventAutoDeckEditDao(new Action<EventDeckListDto>(delegate(EventDeckListDto deckList)
		{
			SessionManager.EventDeckList.event_deck_list = deckList.deck_list;
			// Every frame is flagged, so all three are rebuilt from the new session decks.
			foreach (object obj in Enum.GetValues(typeof(Attribute)))
			{
				Attribute key = (Attribute)obj;
				EventDeckEditPopupBuildHelper.RedrawJudgeDic[key] = true;
			}
			EventDeckEditPopupBuildHelper.Dto.total_power = deckList.total_power;
			// During tutorial steps 10 and 20 the next step points at the fix action. Tapping it
			// closes the popup, and at step 10 the panel's AfterDestroy then opens member select.
			if (SessionManager.EventCommon.reg_step == 10 || SessionManager.EventCommon.reg_step == 20)
			{
				EventDeckEditTutorialBuildHelper.Create();
				EventDeckEditTutorialBuildHelper.SetOnClickAction(EventDeckEditTutorialBuildHelper.Tutorial.EventDeckFixPopup, delegate
				{
					EventDeckEditPopupBuildHelper.IsDestroy = true;
				});
				EventDeckEditTutorialBuildHelper.SetTutorialNumber(EventDeckEditTutorialBuildHelper.Tutorial.EventDeckFixPopup);
			}
		})).Execute(null);
	}

	/// <summary>
	/// Returns true as soon as the attribute's deck holds one non-null card. A deck made only of
	/// empty slots returns false.
	/// </summary>
	private static bool IsDeckCardSet(Attribute deckType)
	{
		bool result = false;
		foreach (DeckCardDto deckCardDto in SessionManager.EventDeckList.event_deck_list[(int)deckType - 1].card_list)
		{
			if (deckCardDto != null)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Checks are made in order before a routine starts. Owning more cards than slots shows the
	/// capacity popup, not enough stamina opens stamina recovery, and only when both pass is the
	/// play request sent.
	/// </summary>
	private static void CheckPlayEventRoutine()
	{
		// Card capacity is checked before stamina, so a player short on both sees the capacity
		// popup first.
		if (SessionManager.CardCommon.own_card_count > SessionManager.Common.card_slot_count)
		{
			MemberCapacityOverPopup.Create(null);
		}
		else if (EventDeckEditPopupBuildHelper.Dto.routine_need_stamina > SessionManager.EventCommon.event_routine_stamina)
		{
			SessionManager.EventStaminaRecovery.recovery_coin_number = EventDeckEditPopupBuildHelper.Dto.recovery_coin_number;
			// The recovery popup is given this method as its callback, so after recovering the
			// whole check runs again, possibly the capacity check too.
			EventStaminaRecoveryPopupBuildHelper.CreatePanel(EventDeckEditPopupBuildHelper.Dto.event_routine_stamina_recover_item_list, delegate
			{
				EventDeckEditPopupBuildHelper.CheckPlayEventRoutine();
			}).Create(null);
		}
		else
		{
			new EventRoutinePlayDao(new Action<EventRoutinePlayDto>(delegate(EventRoutinePlayDto dto)
			{
				// A null reply ends here without leaving the popup.
				if (dto == null)
				{
					return;
				}
				EventHeaderBuildHelper.Update();
				// The event may have closed while the popup was open. In that case a notice is
				// shown, and closing it moves to the event my page instead of the routine.
				if (SessionManager.EventCommon.event_open_flag)
				{
					SessionManager.EventRoutinePlay.eventRoutinePlayData = dto;
					// The earlier stamina recovery notification with id 10 is cancelled before a
					// new one is scheduled at the maximum recovery time, so only one is pending.
					LocalPushHelper.CancelLocalPush(10);
					LocalPushHelper.ReserveLocalPush(Message.EventStaminaRecover.Message, SessionManager.EventCommon.max_event_routine_stamina_recovery_time, 10);
					Scene.EventRoutine.Move();
				}
				else
				{
					PopupBuildHelper.CreateCommonClosePopup(new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_finish_popup_label")), delegate
					{
						Scene.EventMypage.Move();
					}, PopUpAtlas.CommonMaskBackground);
				}
			}), null).Execute(null);
		}
	}
}
