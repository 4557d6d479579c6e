/*
 * Builds and shows a two-panel popup that lists the cards of a choice gacha, and starts a draw for
 * whichever card the player picks. Each Create overload stores its arguments in static fields. It
 * then builds a background panel holding the mask, the framed window, the close button, a scroll
 * view of card rows, a scrollbar, a header and a caption, followed by a contents panel parented to
 * the background root captured during the first build. Row buttons read the static fields only
 * when clicked, so the latest Create call decides which controller method runs. Closing sets flags
 * that each panel's IsDestroy delegate returns.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using System;
using UnityEngine;

public static class ChoiceGachaBuildHelper
{
	/// <summary>
	/// Values run from Mask = 0 to Charm = 14. Every builder here passes one through NameAndDepth,
	/// and some values, such as Background and Frame, are shared by several objects.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Header,
		CardBackground,
		CardIcon,
		Rarity,
		HeadName,
		CharaName,
		Frame,
		StatusText,
		ScrollbarPrefab,
		ChoiceButton,
		CloseButton,
		Caption,
		Charm,
	}

	/// <summary>
	/// Set by the scroll view's creation callback and read later by the scrollbar setup and the
	/// ShowScrollBar coroutine, so it always refers to the most recently built scroll view.
	/// </summary>
	private static GameObject ScrollObject = null;
	private static GameObject ScrollbarPrefabObject = null;
	/// <summary>
	/// Shared by the slice sprite and the scroll view so the visible list and its frame match; the
	/// scrollbar's height is also derived from it.
	/// </summary>
	private static int ScrollViewHeight = 475; // 高さ475
	private static int ScrollViewWidth = 380; // 横幅380
	/// <summary>
	/// Vertical step between rows. Each row is 130 tall, so consecutive rows leave a 10-unit gap.
	/// </summary>
	private static int ItemHeight = 140; // カードの高さ140
	/// <summary>
	/// Both actions are reassigned whenever a panel is built, each closing over that panel's own
	/// destroy flag, so only the latest pair can be reached.
	/// </summary>
	public static Action OnBgPanelClose;
	public static Action OnContentsPanelClose;
	private static GameObject BgRoot;
	/// <summary>
	/// Index and PlayIndex are set only by the first Create overload and are read by the choice
	/// button when GachaTopChoiceFlag is true.
	/// </summary>
	private static int Index;
	private static int PlayIndex;
	/// <summary>
	/// Rows are built from this list. Both Create overloads replace the reference with the caller's
	/// list rather than copying it.
	/// </summary>
	public static List<ChoiceCardList> ChoiceCardList = new List<ChoiceCardList>();
	public static bool ChoiceGachaFlag;
	private static GachaList GachaList; // ガチャ選択詳細取得で使用
	private static Gacha.GachaCategory GachaType; // ガチャ選択詳細取得で使用
	/// <summary>
	/// Set when a row's choice button is clicked, and cleared by the close button only when
	/// GachaTopChoiceFlag is true.
	/// </summary>
	public static ChoiceCardList choiceCard;
	public static bool GachaTopChoiceFlag; // 手動で選択式ガチャを選ぶ場合を選択したかどうか

	/// <summary>
	/// create(index, playIndex)
	/// </summary>
	public static void Create(int index, int playIndex, bool choiceGachaFlag, List<ChoiceCardList> choiceCardList, bool gachaTopChoiceFlag)
	{
		// Only this overload sets Index and PlayIndex, and it clears GachaList; GachaType keeps
		// whatever a previous call left.
		Index = index;
		PlayIndex = playIndex;
		ChoiceGachaFlag = choiceGachaFlag;
		ChoiceCardList = choiceCardList;
		GachaList = null;
		GachaTopChoiceFlag = gachaTopChoiceFlag;
		// 背景ウィンドウ
		CreateBgPanel().Create(null);
		// コンテンツウィンドウ
		CreateContentsPanel().Create(BgRoot, null);
	}

	/// <summary>
	/// create(gachaData, gachaType)
	/// </summary>
	public static void Create(GachaList gachaData, Gacha.GachaCategory gachaType, bool choiceGachaFlag, List<ChoiceCardList> choiceCardList, bool gachaTopChoiceFlag)
	{
		// This overload leaves Index and PlayIndex from any earlier call. The choice button reads
		// GachaList and GachaType when GachaTopChoiceFlag is false.
		GachaList = gachaData;
		GachaType = gachaType;
		ChoiceGachaFlag = choiceGachaFlag;
		ChoiceCardList = choiceCardList;
		GachaTopChoiceFlag = gachaTopChoiceFlag;
		// 背景ウィンドウ
		CreateBgPanel().Create(null);
		// コンテンツウィンドウ
		CreateContentsPanel().Create(BgRoot, null);
	}

	/// <summary>
	/// Builds the upper panel at depth 3991, one above the background panel; it holds a single
	/// empty positioned object.
	/// </summary>
	private static IVFPanelBuilder CreateContentsPanel()
	{
		// Local flag captured by both lambdas: calling OnContentsPanelClose flips it, and the
		// IsDestroy delegate reports it.
		var isPanelDestroy = false;
		OnContentsPanelClose = () => { isPanelDestroy = true; };
		return new VFPanelBuilder(null)
		{
			Name = NewPanelDepth.SemiPopupControl.ToString(),
			Depth = 3991,
			IsDestroy = () => { return isPanelDestroy; },
			Children =
			{
				CreateContentsBuilder(),
			}
		};
	}

	/// <summary>
	/// Builds the lower panel at depth 3990 with the full-screen mask and the popup window; its
	/// destroy flag works the same way as the contents panel's.
	/// </summary>
	private static IVFPanelBuilder CreateBgPanel()
	{
		var isPanelDestroy = false;
		OnBgPanelClose = () => { isPanelDestroy = true; };

		{
			return new VFPanelBuilder(null)
			{
				Name = NewPanelDepth.SemiPopupBase.ToString(),
				Depth = 3990,
				IsDestroy = () => { return isPanelDestroy; },
				Children =
				{
					CreateMaskBuilder(),
					CreateBackgroundBuilder(),
				}
			};
		}
	}

	/// <summary>
	/// The scroll view is listed before the scrollbar prefab, because the scrollbar's setup reads
	/// the ScrollObject that the scroll view's callback assigns.
	/// </summary>
	private static IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder(
			gameObject =>
			{
				// Create builds the contents panel after this panel, so it gets this root as its
				// parent.
				BgRoot = gameObject;
			}
		)
		{
			Sprite = PopUpAtlas.BgPopupLarge,
			LocalPosition = new VFPosition(0, 0, 0),
			NameAndDepth = Depth.Background,
			Animation = new PopupAnimation(),
			Children =
			{
				CreateSliceBuilder(),
				CreateCloseButtonBuilder(),
				CreateScrollViewBuilder(),
				CreateScrollBarPrefabBuilder(),
				CreateCharmHeelRightBuilder(),
				CreateHeaderImageBuilder(),
				CreateCaptionLabel(),
			},
		};
	}

	/// <summary>
	/// A sliced sprite stretched to the scroll view's size and placed at the same y offset of 21,
	/// so it frames the list.
	/// </summary>
	private static IVFGameObjectBuilder CreateSliceBuilder()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.Slice,
			LocalPosition = new VFPosition(0, 21, 0),
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScrollViewWidth,
			Height = ScrollViewHeight
		};
	}

	private static IVFGameObjectBuilder CreateContentsBuilder()
	{
		return new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(0, 0, 0),
			NameAndDepth = Depth.Background,
		};
	}

	/// <summary>
	/// Close button placed 360 below the window centre; clicking it closes both panels through the
	/// stored actions.
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		return new ButtonBuilder()
		{
			Sprite = GachaAtlas.BackgroundCloseButton,
			Position = new VFPosition(0, -360, 0),
			NameAndDepth = Depth.CloseButton,
			SE = ResourceSE.SE_02,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 120,
			ExternalTextKey = "common_button_close",
			FontSize = 18,
			LabelPosition = new VFPosition(-2, 0, 0),
			AddSetting = gameObject =>
			{
				ButtonUtility.PressedScaleUpEffect(gameObject);
			},
			OnClick = () =>
			{
				// 手動で選択式ガチャの詳細を閲覧した場合は、そこで記録させていたcard_idを取り消す
				if (GachaTopChoiceFlag)
				{
					SessionManager.Gacha.choice_card_id = 0;
					choiceCard = null;
				}
				// Each action only sets the flag that its own panel's IsDestroy delegate returns.
				OnBgPanelClose();
				OnContentsPanelClose();
			}
		};
	}

	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		var parent = new VFScrollViewBuilder(
			gameObject =>
			{
				// スクロールビューを一番最初に表示する位置にする
				ScrollObject = gameObject;
				gameObject.GetComponent<UIScrollView>().ResetPosition();
			}
		);
		parent.Name = NewPanelDepth.SemiPopupScrollView.ToString();
		// Depth 3992 puts the list above both popup panels, which sit at 3990 and 3991.
		parent.Depth = 3992;
		parent.Height = ScrollViewHeight; // 高さ475
		parent.Width = ScrollViewWidth; // 横幅380
		parent.DisableDragIfFits = true;
		parent.LocalPosition = new VFPosition(0, 21, 0);

		// カードアイテムをセット
		if (ChoiceCardList.Count > 0) {
			// Rows start at y = 0 and step down by ItemHeight, so three cards sit at 0, -140 and
			// -280.
			float y = 0;
			foreach (var dto in ChoiceCardList)
			{
				parent.Children.Add(CreateItemBackgroundBuilder(dto, y));
				// 次
				y -= ItemHeight;
			}
		}

		return parent;
	}

	/// <summary>
	/// Builds one 362 by 130 row with a box collider, holding the card icon, two name labels, the
	/// choice button, three stat frames and one star per rarity point.
	/// </summary>
	private static VFGameObjectBuilder CreateItemBackgroundBuilder(ChoiceCardList dto, float positionY)
	{
		var parent = new VFGameObjectBuilder();
		// 1こ分下げる
		parent.Position = new VFPosition(0, positionY, 0);
		parent.NameAndDepth = Depth.CardBackground;
		parent.Sprite = GachaAtlas.ScrollItemBackground;
		parent.SpriteType = UIBasicSprite.Type.Sliced;
		parent.Width = 362;
		parent.Height = 130;
		parent.HasBoxCollider = true;

		parent.Children.Add(CreateCardIconBuilder(dto.m_card_id));
		parent.Children.Add(CreateCardHeadNameLabel(dto.card_name_head));
		parent.Children.Add(CreateCardCharaNameLabel(dto.card_name_chara));
		parent.Children.Add(CreateChoiceCardButton(dto));
		parent.Children.Add(CreatePassionFrameBuilder(dto.passion));
		parent.Children.Add(CreateCoolFrameBuilder(dto.cool));
		parent.Children.Add(CreatePureFrameBuilder(dto.pure));

		// Stars start at x = -68 and step by 20. Rarity 3 gives stars at -68, -48 and -28, and a
		// rarity of 0 or less adds none.
		float x = -68;
		for (int i = 0; i < dto.rarity; i++)
		{
			parent.Children.Add(CreateRarityImageBuilder(x));
			x += 20;
		}

		return parent;
	}

	/// <summary>
	/// Each button captures its own row's dto, so a click sends that row's card even if
	/// ChoiceCardList is replaced later.
	/// </summary>
	private static IVFGameObjectBuilder CreateChoiceCardButton(ChoiceCardList dto)
	{
		return new ButtonBuilder
		{
			Sprite = GachaAtlas.ButtonChoice,
			LocalPosition = new VFPosition(114, -8, 0),
			NameAndDepth = Depth.ChoiceButton,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 96,
			ExternalTextKey = "gacha_button_label_choice_gacha_play",
			LabelPosition = new VFPosition(-2, 0, 0),
			AddSetting = gameObject =>
			{
				ButtonUtility.PressedScaleUpEffect(gameObject);
			},
			SE =  ResourceSE.SE_01,

			OnClick = () =>
			{
				// 最後に選んだカードIDをセッションに保存
				SessionManager.Gacha.choice_card_id = dto.m_card_id;
				choiceCard = dto;

				// 手動でガチャ選択式の場合と別途呼び出す
				if (GachaTopChoiceFlag)
				{
					// OnGachaPlay receives the Index and PlayIndex stored by the first Create
					// overload.
					Gacha.GachaUnit.gachaUnit.gachaListController.OnGachaPlay(Index, PlayIndex, choiceCard);
				}
				else
				{
					// OnGachaPlayAgain receives the GachaList and GachaType stored by the second
					// Create overload.
					Gacha.GachaUnit.gachaUnit.gachaListController.OnGachaPlayAgain(GachaList, GachaType, choiceCard);
				}
			}
		};
	}

	/// <summary>
	/// The icon is a UITexture added at runtime and filled by ImageLoader with the square thumbnail
	/// for cardId; its width and height are set after the load call.
	/// </summary>
	private static VFGameObjectBuilder CreateCardIconBuilder(int cardId)
	{
		return new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(-134, 20, 0),
			NameAndDepth = Depth.CardIcon,
			AddSetting = gameObject =>
			{
				var texture = gameObject.AddComponent<UITexture>();
				texture.name = Depth.CardIcon.ToString();
				texture.depth = 4;
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, texture, cardId, false);
				texture.width = 96;
				texture.height = 95;
			}
		};
	}

	/// <summary>
	/// The head-name text shrinks to fit a fixed 218 by 42 box.
	/// </summary>
	private static IVFGameObjectBuilder CreateCardHeadNameLabel(string caption)
	{
		return new LabelBuilder
		{
			LocalPosition = new VFPosition(32, 54, 0),
			NameAndDepth = Depth.HeadName,
			Font = ResourceFont.MainFont, FontSize = 15, Width = 218, Height = 42,
			Overflow = UILabel.Overflow.ShrinkContent,
			Text = caption, // メッセージ
			Alignment = NGUIText.Alignment.Left
		};
	}

	/// <summary>
	/// The chara-name label grows in height, up to three lines, instead of shrinking its text.
	/// </summary>
	private static IVFGameObjectBuilder CreateCardCharaNameLabel(string text)
	{
		return new LabelBuilder
		{
			LocalPosition = new VFPosition(32, 30, 0),
			NameAndDepth = Depth.CharaName,
			
			Text = text, // メッセージ
			Font = ResourceFont.MainFont, FontSize = 20, MaxLine = 3, Width = 220,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight
		};
	}

	/// <summary>
	/// Header bar sprite placed at y = 289 in the window.
	/// </summary>
	private static IVFGameObjectBuilder CreateHeaderImageBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Header,
			Sprite = GachaAtlas.BarChoiceGachaPopup,
			LocalPosition = new VFPosition(0, 289, 0)
		};
	}

	/// <summary>
	/// One star sprite at the given x, with y = 1 within the row.
	/// </summary>
	private static IVFGameObjectBuilder CreateRarityImageBuilder(float rarityPositionX)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Rarity,
			Sprite = GachaAtlas.ObjectRarity,
			LocalPosition = new VFPosition(rarityPositionX, 1, 0),
			HasBoxCollider = false
		};
	}

	/// <summary>
	/// The passion frame sits at x = -125, and the cool and pure frames at -6 and 112, so the three
	/// stats line up across the row at y = -46.
	/// </summary>
	private static IVFGameObjectBuilder CreatePassionFrameBuilder(int passion)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Frame,
			Sprite = GachaAtlas.PassionFrame,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 111,
			LocalPosition = new VFPosition(-125, -46, 0),
			HasBoxCollider = false,
			Children =
			{
				CreatePassionStatusLabel(passion),
			}
		};
	}

	/// <summary>
	/// The value label sits 55 to the right inside its 111-wide frame; the cool and pure labels use
	/// the same layout.
	/// </summary>
	private static IVFGameObjectBuilder CreatePassionStatusLabel(int passion)
	{
		return new LabelBuilder
		{
			LocalPosition = new VFPosition(55, -2, 0),
			NameAndDepth = Depth.StatusText,
			Text = passion.ToString(),
			Font = ResourceFont.StatusFont, FontSize = 25, MaxLine = 1, Width = 111,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight
		};
	}

	private static IVFGameObjectBuilder CreateCoolFrameBuilder(int cool)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Frame,
			Sprite = GachaAtlas.CoolFrame,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 111,
			LocalPosition = new VFPosition(-6, -46, 0),
			HasBoxCollider = false,
			Children =
			{
				CreateCoolStatusLabel(cool),
			}
		};
	}

	private static IVFGameObjectBuilder CreateCoolStatusLabel(int cool)
	{
		return new LabelBuilder
		{
			LocalPosition = new VFPosition(55, -2, 0),
			NameAndDepth = Depth.StatusText,
			Text = cool.ToString(),
			Font = ResourceFont.StatusFont, FontSize = 25, MaxLine = 1, Width = 111,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight
		};
	}

	private static IVFGameObjectBuilder CreatePureFrameBuilder(int pure)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Frame,
			Sprite = GachaAtlas.PureFrame,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 111, 
			LocalPosition = new VFPosition(112, -46, 0),
			HasBoxCollider = false,
			Children =
			{
				CreatePureStatusLabel(pure),
			}
		};
	}

	private static IVFGameObjectBuilder CreatePureStatusLabel(int pure)
	{
		return new LabelBuilder
		{
			LocalPosition = new VFPosition(55, -2, 0),
			NameAndDepth = Depth.StatusText,
			Text = pure.ToString(),
			Font = ResourceFont.StatusFont, FontSize = 25, MaxLine = 1, Width = 111,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight
		};
	}

	/// <summary>
	/// Caption text comes from the external key, and the label grows in height to fit it.
	/// </summary>
	private static IVFGameObjectBuilder CreateCaptionLabel()
	{
		return new LabelBuilder
		{
			LocalPosition = new VFPosition(16, -263, 0),
			NameAndDepth = Depth.Caption,
			ExternalTextKey = "gacha_template_choice_gacha_caption",
			Font = ResourceFont.MainFont, FontSize = 14, Width = 360, Height = 30,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight,
			SpacingY = 4
		};
	}

	/// <summary>
	/// The callback sets the widget's pivot to Top after creation, so the given position refers to
	/// the sprite's top edge.
	/// </summary>
	private static VFGameObjectBuilder CreateCharmHeelRightBuilder()
	{
		return new VFGameObjectBuilder(
			gameObject =>
			{
				var widget = gameObject.GetComponent<UIWidget>();
				widget.pivot = UIWidget.Pivot.Top;
			}
		)
		{
			NameAndDepth = Depth.Charm,
			Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
			Position = new VFPosition(190, 295, 0),
			Animation = new CharmLeftAnimation()
		};
	}

	/// <summary>
	/// The prefab's setup makes the scrollbar 10 shorter than the view, raises its sprite to depth
	/// 5002 and links it as the view's vertical scrollbar. It then starts ShowScrollBar and resets
	/// the view's position.
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
	{
		return new VFPrefabBuilder
		{
			Prefab = new LoadVerticalScrollbarPrefab(),
			LocalPosition = new VFPosition(190, 19, 0),
			NameAndDepth = Depth.ScrollbarPrefab,
			AddSetting = gameObject =>
			{
				// スクロール
				ScrollbarPrefabObject = gameObject;

				// ScrollObject must already hold the scroll view at this point; the Background
				// children list builds the scroll view before this prefab.
				var scrollView = ScrollObject.GetComponent<UIScrollView>();
				var widget = ScrollbarPrefabObject.GetComponent<UIWidget>();
				widget.height = ScrollViewHeight - 10; // 高さ465
				var scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
				var sprite = ScrollbarPrefabObject.GetComponentInChildren<UISprite>();
				sprite.depth = 5002;

				scrollView.verticalScrollBar = scrollBar;

				// バーが見えなくなるので、スクロールビューを更新
				VFSceneManager.SceneController.StartCoroutine(ShowScrollBar());
				// 初期位置に戻す
				scrollView.ResetPosition();
			}
		};
	}

	/// <summary>
	/// In a Unity coroutine, each yield return 0 resumes on the next frame, so the refresh runs ten
	/// frames after the coroutine starts and reads ScrollObject at that point.
	/// </summary>
	static System.Collections.IEnumerator ShowScrollBar()
	{
		// 1フレーム待つのでは表示が間に合わなかったので10フレーム待機するようにしておく
		for (var i = 0; i < 10; i++)
			yield return 0;
		ScrollObject.GetComponent<UIScrollView>().UpdateScrollbars();
	}

	/// <summary>
	/// The mask covers the configured base screen width and height behind the popup.
	/// </summary>
	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			LocalPosition = new VFPosition(0, 0, 0),
			Sprite = PopUpAtlas.CommonMaskBackground,
			Height = VFSettingManager.Config.BaseHeight,
			Width = VFSettingManager.Config.BaseWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}
}
