/*
 * Builds and shows a paged "how to play" popup from a list of image file names. Create resets the
 * shared static state, then assembles a builder tree and instantiates it: a mask, an animated
 * background holding a horizontal scroll view with one image page per name, and a foreground panel
 * with arrows, page dots, a close button and a detail button. Flicks, arrow clicks and drag
 * snapping all read and write the single CurrentPageIndex, and arrows and flicks recenter the
 * scroll view on PopupItemList at that index. Because every field is static, a second Create
 * overwrites the state of any earlier popup.
 */
using System;
using System.Collections.Generic;

public class EventHowToPlayPopupBuildHelper
{

	/// <summary>
	/// Read by the root panel's IsDestroy delegate and set true only by the close button.
	/// </summary>
	static bool IsPopupDestroy;
	static IList<string> ImageFileName;
	/// <summary>
	/// Equals the image count and bounds every page index check.
	/// </summary>
	static int MaxPageNum;
	/// <summary>
	/// Zero-based index of the centered page, shared by flicks, arrows, drag snapping and the page
	/// dots.
	/// </summary>
	static int CurrentPageIndex;
	static UICenterOnChild CenterOnChild;
	/// <summary>
	/// Filled by each page builder's creation callback; lookups by CurrentPageIndex assume entry i
	/// is page i.
	/// </summary>
	static IList<UnityEngine.Transform> PopupItemList;
	static Action CloseAction;
	
	public static void Create (IList<string> imageList, Action closeAction = null)
	{
		CloseAction = closeAction;
		IsPopupDestroy = false;
		CenterOnChild = null;
		// A fresh list each call, so transforms from an earlier popup are never looked up.
		PopupItemList = new List<UnityEngine.Transform> ();
		ImageFileName = imageList;
		// An empty list gives zero pages and zero page dots.
		MaxPageNum = ImageFileName.Count;
		CurrentPageIndex = 0;
		
		CreateBase ().Create ();
	}
	
	static LANNEZO.Core.IVFGameObjectBuilder CreateBase ()
	{
		LANNEZO.Core.VFPanelBuilder panel = new LANNEZO.Core.VFPanelBuilder ();
		panel.NameAndDepth = NewPanelDepth.SemiPopupBase;
		panel.Children.Add (CreateMask ());
		panel.Children.Add (CreatePopupBackground ());
		// Ties the panel's IsDestroy check to the flag that the close button sets.
		panel.IsDestroy += () => IsPopupDestroy;
		return panel;
	}

	static LANNEZO.Core.IVFGameObjectBuilder CreateMask ()
	{
		return new LANNEZO.Core.VFGameObjectBuilder () {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			LocalPosition = new LANNEZO.Core.VFPosition (0f, 0f, 0f),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UISprite.Type.Sliced,
		};
	}
	
	static LANNEZO.Core.IVFGameObjectBuilder CreatePopupBackground ()
	{
		return new LANNEZO.Core.VFGameObjectBuilder () {
			NameAndDepth = Depth.Background,
			Sprite = EventMypageAtlas.PopupBackground,
			LocalPosition = new LANNEZO.Core.VFPosition (0f, 25f, 0f),
			Animation = new PopupAnimation (),
			Children = {
				CreatePopupScrollView (),
				CreateForegroundPanel (),
			},
		};
	}
	
	static LANNEZO.Core.IVFPanelBuilder CreatePopupScrollView ()
	{
		var builder = new LANNEZO.Core.VFScrollViewBuilder {
			NameAndDepth = NewPanelDepth.SemiPopupScrollView,
			Height = 600,
			Width = 410,
			Movement = UIScrollView.Movement.Horizontal,
		};
		
		// Runs on the created scroll view object. It attaches UICenterOnChild so drags snap to a
		// page and report it through AfterDragItems, then creates one page per image as its
		// children.
		builder.AddSetting += delegate (UnityEngine.GameObject gameObject) {
			CenterOnChild = gameObject.AddComponent<UICenterOnChild> ();
			CenterOnChild.onCenter = AfterDragItems;
		
			for (int i = 0; i < MaxPageNum; i++) {
				CreatePopupItems (i).Create (gameObject);
			}
		};
		return builder;
	}
	
	static LANNEZO.Core.IVFGameObjectBuilder CreatePopupItems (int index)
	{
		// The constructor callback records the page transform, which is what CenterOn later
		// receives.
		var builder = new LANNEZO.Core.VFGameObjectBuilder ((UnityEngine.GameObject gameObject) => {
			PopupItemList.Add (gameObject.transform);
		});
		builder.NameAndDepth = Depth.PopupImage;
		// The name is suffixed with the index, so the third page is PopupImage2.
		builder.Name = Depth.PopupImage.ToString () + index.ToString ();
		builder.AddSetting += delegate (UnityEngine.GameObject gameObject) {
			var tex = gameObject.GetComponent<UITexture> ();
			// Loads the page texture from the event source path plus this page's file name, saving
			// it to the persistent directory.
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage (tex, SrcServer.EventMypage + ImageFileName [index], null, ImageLoader.SaveDirectoryType.PERSISTENT);
		};
		builder.Height = 555;
		builder.Width = 405;
		// Pages are spaced 460 units apart, wider than their 405 width, so index 2 sits at x=920.
		builder.LocalPosition = new LANNEZO.Core.VFPosition (460f * index, 0f, 0f);
		builder.FlickType = LANNEZO.Core.VFFlickType.EightWay;
		// A left flick advances and a right flick goes back, clamped to 0 through MaxPageNum-1.
		// Any other direction keeps the index but still recenters.
		builder.OnFlick += (LANNEZO.Core.VFFlickDirection direction) => {
			switch (direction) {
				case LANNEZO.Core.VFFlickDirection.Left:
					if (CurrentPageIndex < MaxPageNum - 1) {
						CurrentPageIndex ++;
					}
					break;
				case LANNEZO.Core.VFFlickDirection.Right:
					if (CurrentPageIndex > 0) {
						CurrentPageIndex --;
					}
					break;
			}
			CenterOnChild.CenterOn (PopupItemList[CurrentPageIndex]);
		};
		return builder;
	}
	/// <summary>
	/// Called by UICenterOnChild when a drag settles on a child. It syncs CurrentPageIndex to the
	/// matching page so the arrows and dots agree, and leaves the index unchanged if no page
	/// matches.
	/// </summary>
	static void AfterDragItems (UnityEngine.GameObject gameObject)
	{
		for (int i = 0; i < MaxPageNum; i ++) {
			if (gameObject.transform == PopupItemList [i]) {
				CurrentPageIndex = i;
			}
		}
	}

	static LANNEZO.Core.IVFGameObjectBuilder CreateForegroundPanel ()
	{
		return new LANNEZO.Core.VFPanelBuilder () {
			NameAndDepth = NewPanelDepth.SemiPopupForeground,
			Children = {
				CreateBackButtonRoot (),
				CreateNextButtonRoot (),
				CreateCloseButton (),
				CreatePageGuide (),
				CreateDetailButton (),
			},
		};
	}
	
	static LANNEZO.Core.VFButtonBuilder CreateBackButton ()
	{
		return new LANNEZO.Core.VFButtonBuilder () {
			NameAndDepth = Depth.BackButton,
			Sprite = EventMypageAtlas.PopupArrowLeft,
			SE = ResourceSE.SE_01,
			Width = 30,
			Height = 60,
			Disabled = UnityEngine.Color.clear,
			OnClick = () => {
				if (CurrentPageIndex > 0) {
					CurrentPageIndex --;
					CenterOnChild.CenterOn (PopupItemList[CurrentPageIndex]);
				}
			},
			IsEnabled = () => {
				// The back arrow is disabled on the first page and then uses the clear Disabled
				// color.
				if (CurrentPageIndex == 0) {
					return false;
				} else {
					return true;
				}
			}, 
		};
	}

	static LANNEZO.Core.IVFGameObjectBuilder CreateBackButtonRoot ()
	{
		return new LANNEZO.Core.VFGameObjectBuilder () {
			NameAndDepth = Depth.BackButton,
			Position = new LANNEZO.Core.VFPosition (-225f, 0f, 0f),
			Children = {
				CreateBackButton (),
			},
		};
	}
	
	static LANNEZO.Core.VFButtonBuilder CreateNextButton ()
	{
		return new LANNEZO.Core.VFButtonBuilder () {
			NameAndDepth = Depth.NextButton,
			Sprite = EventMypageAtlas.PopupArrowRight,
			SE = ResourceSE.SE_01,
			Width = 30,
			Height = 60,
			Disabled = UnityEngine.Color.clear,
			OnClick = () => {
				if (CurrentPageIndex < MaxPageNum - 1) {
					CurrentPageIndex ++;
					CenterOnChild.CenterOn (PopupItemList[CurrentPageIndex]);
				}
			},
			IsEnabled = () => {
				// The next arrow is disabled on the last page.
				if (CurrentPageIndex == MaxPageNum - 1) {
					return false;
				} else {
					return true;
				}
			}, 
		};
	}
	
	static LANNEZO.Core.IVFGameObjectBuilder CreateNextButtonRoot ()
	{
		return new LANNEZO.Core.VFGameObjectBuilder () {
			NameAndDepth = Depth.NextButton,
			Position = new LANNEZO.Core.VFPosition (228f, 0f, 0f),
			Children = {
				CreateNextButton (),
			},
		};
	}
	
	static LANNEZO.Core.IVFGameObjectBuilder CreatePageGuide ()
	{
		var root = new LANNEZO.Core.VFGameObjectBuilder {
			NameAndDepth = Depth.PageGuidePanel,
		};
		for (int i = 0; i < MaxPageNum; i++) {
			// Dots sit 26 units apart, centered on x=0. For three pages they start at
			// -13*(3-1)=-26, giving -26, 0 and 26.
			root.Children.Add (CreatePageGuideImage (i, -13f * (MaxPageNum -1) + 26f * i));
		}
		return root;
	}
	static LANNEZO.Core.IVFGameObjectBuilder CreatePageGuideImage (int circlePageNum, float pagePosX)
	{
		// Captures the index at build time so UpdateSprite can detect a change.
		int tmpIndex = CurrentPageIndex;
		var builder = new LANNEZO.Core.VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.PageGuideImage;
		builder.Sprite = circlePageNum == CurrentPageIndex ? EventMypageAtlas.PopupFlickGuideOn : EventMypageAtlas.PopupFlickGuideOff;
		builder.SpriteType = UISprite.Type.Simple;
		builder.LocalPosition = new LANNEZO.Core.VFPosition (pagePosX, -310f, 0f);
		builder.Height = 15;
		builder.Width = 15;
		// Returns null while the page is unchanged. On a change it records the new index and
		// returns the on or off sprite once.
		builder.UpdateSprite = () => {
			if (tmpIndex == CurrentPageIndex) {
				return null;
			} else {
				tmpIndex = CurrentPageIndex;
				return circlePageNum == CurrentPageIndex ? EventMypageAtlas.PopupFlickGuideOn : EventMypageAtlas.PopupFlickGuideOff;
			}
		};
		return builder;
	}

	static LANNEZO.Core.IVFGameObjectBuilder CreateDetailButton ()
	{
		var builder = new ButtonBuilder ();
		builder.ExternalTextKey = "event_how_to_play_popup_detail_button";
		builder.Sprite = EventMypageAtlas.PopupDetailButton;
		builder.NameAndDepth = Depth.DetailButton;
		builder.LabelPosition = new LANNEZO.Core.VFPosition (-2f, 0f);
		builder.LocalPosition = new LANNEZO.Core.VFPosition (145f, -310f, 0f);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.SpriteType = UISprite.Type.Sliced;
		builder.Height = 40;
		builder.Width = 100;
		builder.OnClick = delegate {
			// Each click builds and opens a new web view at the event how-to-play URL.
			CreateWebView ().Create ();
		};
		return builder;
	}

	static WebViewBuilder CreateWebView ()
	{
		return new WebViewBuilder (0) {
			Url = WebCgi.EventHowToPlay.Url,
		};
	}

	static LANNEZO.Core.IVFGameObjectBuilder CreateCloseButton ()
	{
		var builder = new ButtonBuilder ();
		builder.ExternalTextKey = "common_button_close";
		builder.Sprite = EventMypageAtlas.PopupCloseButton;
		builder.NameAndDepth = Depth.CloseButton;
		builder.LabelPosition = new LANNEZO.Core.VFPosition (-2f, 0f);
		builder.Position = new LANNEZO.Core.VFPosition (5f, -360f, 0f);
		builder.SE = ResourceSE.SE_02;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.SpriteType = UISprite.Type.Sliced;
		builder.Height = 54;
		builder.Width = 120;
		builder.OnClick = delegate {
			// The flag is set before the optional callback runs, so the panel's IsDestroy check
			// already sees true.
			IsPopupDestroy = true;
			if (CloseAction != null) {
				CloseAction ();
			}
		};
		return builder;
	}

	enum Depth
	{
		Mask,
		Background,
		ScrollView,
		PopupImage,
		BackButton,
		NextButton,
		CloseButton,
		DetailButton,
		PageGuidePanel,
		PageGuideImage,
	}
}
