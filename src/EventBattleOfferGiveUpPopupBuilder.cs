/*
 * Builds, as a tree of builder objects, the confirmation popup for giving up an event battle
 * offer. CreatePanel resets a shared static flag and adds a full-screen mask and an animated
 * background; the background's children are a title label, a body label, a yes button and a no
 * button. The yes button runs EventBattleOfferGiveUpDao, and only inside its callback does it set
 * the flag and move to the event my page scene. The no button only sets the flag. The panel
 * reports that flag through its IsDestroy delegate.
 */
using UnityEngine;
using System;

// お手伝いバトルのギブアップ確認ポップアップ Build Helper
// NGUIの動的生成を行います。

public class EventBattleOfferGiveUpPopupBuilder
{
	/// <summary>
	/// Members are passed as NameAndDepth, and their integer values follow declaration order from
	/// Mask (0) to Charm (7), so reordering members changes each element's depth value.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Message,
		ExecuteButton,
		ExecuteButtonLabel,
		ChancelButton,
		ChancelButtonLabel,
		Charm,
    }

    /// <summary>
    /// Static, so it is shared by every panel this class builds and holds the state of only one
    /// popup at a time.
    /// </summary>
    private static bool IsDestroy;
    private static int ItemChoice = 0;

    /// <summary>
    /// パネルを作る
    /// </summary>
    public static LANNEZO.Core.IVFGameObjectBuilder CreatePanel(Action callback = null)
    {
        // Both buttons leave this flag true, so it must be reset here; otherwise a new panel's
        // IsDestroy delegate would return true from the start.
        IsDestroy = false;

        var panel = new LANNEZO.Core.VFPanelBuilder();
        panel.NameAndDepth = NewPanelDepth.PopupControl;

        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground());

        // The delegate reads the static field each time it is called rather than copying its value
        // now, so later button clicks are seen through it.
        panel.IsDestroy += () =>
        {
            return IsDestroy;
        };

        return panel;
    }

    /// <summary>
    /// マスク
    /// </summary>
    /// <returns>The mask.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateMask()
    {
        return new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0, 0),
            Height = 853,
            Width = 480,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// 背景
    /// </summary>
    /// <returns>The background.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateBackground()
    {
        // Offset 50 up from the mask. The children's positions below (title 62, body 5, buttons
        // -65) are set as local positions on their own builders.
        return new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 50, 0),
            Animation = new PopupAnimation(),

            Children =
            {
                CreateTitleLabel(),
                CreateBodyLabel(),
                CreateRecoveryExecuteButton(),
                CreateNoButton(),
            }
        };
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateTitleLabel()
	{
		// Text comes from ExternalTextKey here, whereas the button labels below fetch their text
		// from ExternalTextController at build time. The title shares Depth.Message with the body
		// label.
		return  new LabelBuilder()
		{
			NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.Message,
			LocalScale = new Vector3(1f, 1f, 1f),
			LocalPosition = new LANNEZO.Core.VFPosition (0, 62, 0),
			ExternalTextKey = "event_battle_offer_give_up_confirm_title",
			Height = 30,
			Width = 400,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			FontColor = Color.black
		};
	}

	private static LANNEZO.Core.IVFGameObjectBuilder CreateBodyLabel()
	{
		return  new LabelBuilder()
		{
			NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.Message,
			LocalPosition = new LANNEZO.Core.VFPosition (0, 5, 0),
			ExternalTextKey = "event_battle_offer_give_up_confirm_body",
			Height = 100,
			Width = 400,
			Font = ResourceFont.MainFont,
			FontSize = 14,
			SpacingY = 3,
			FontColor = Color.black
		};
	}

	/// <summary>
	/// OKボタン
	/// </summary>
	private static LANNEZO.Core.VFButtonBuilder CreateRecoveryExecuteButton()
	{
		var button = new LANNEZO.Core.VFButtonBuilder ();
		button.NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.ExecuteButton;
		button.Sprite = CommonAtlas.RectSmallRed;
		button.SpriteType = UIBasicSprite.Type.Sliced;
		button.LocalPosition = new LANNEZO.Core.VFPosition (71, -65, 0);
		button.Width = 135;
		button.Children.Add (CreateExecuteButtonLabel ());
		button.AddSetting += (gameObject => {
			ButtonUtility.PressedScaleUpEffect (gameObject);
		});
		button.SE = ResourceSE.SE_01;

		// Each click creates a new DAO and calls Execute(null). The flag is not set on click but
		// only when the DAO invokes the callback, so until then the popup's IsDestroy delegate
		// still returns false.
		button.OnClick += new Action(()=>
            { 
                new EventBattleOfferGiveUpDao(dto =>
                { 
                    IsDestroy = true;
                    Scene.EventMypage.Move();
                }).Execute(null);
            });
        return button;
	}

	/// <summary>
	/// Executeボタンのラベル
	/// </summary>
	private static LANNEZO.Core.VFLabelBuilder CreateExecuteButtonLabel()
	{
		return  new LANNEZO.Core.VFLabelBuilder
		{
			NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.ExecuteButtonLabel,
			Message = new LANNEZO.Core.VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_yes")),
			Height = 54,
			Width  = 135,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			MaxLine = 1,
			FontColor = Color.white
		};
	}

	/// <summary>
	/// The no button sits at x -69, opposite the yes button at 71. Clicking it only sets the flag,
	/// with no request and no scene change.
	/// </summary>
	private static LANNEZO.Core.VFButtonBuilder CreateNoButton()
	{
		var button = new LANNEZO.Core.VFButtonBuilder ();
		button.NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.ChancelButton;
		button.Sprite = CommonAtlas.RectSmallBlack;
		button.SpriteType = UIBasicSprite.Type.Sliced;
		button.LocalPosition = new LANNEZO.Core.VFPosition (-69, -65, 0);
		button.Width = 135;
		button.Children.Add (CreateCloseButtonLabel ());
		button.AddSetting += (gameObject => {
			ButtonUtility.PressedScaleUpEffect (gameObject);
		});
		button.SE = ResourceSE.SE_02;

        button.OnClick += new Action(()=>
            {
                IsDestroy = true;
            });
        return button;
	}

	/// <summary>
	/// キャンセルボタン
	/// </summary>
	private static LANNEZO.Core.VFLabelBuilder CreateCloseButtonLabel()
	{
		return new LANNEZO.Core.VFLabelBuilder
		{
			NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.ChancelButtonLabel,
			Message = new LANNEZO.Core.VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_no")),
			Height = 54,
			Width  = 135,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			MaxLine = 1,
			FontColor = Color.white
		};
	}
		
	/// <summary>
	/// キャラクタの生成
	/// </summary>
	/// <returns>The character object.</returns>
	private static LANNEZO.Core.VFGameObjectBuilder CreateCharmObject()
	{
		// The action given to the constructor receives the built GameObject and sets its UIWidget
		// pivot to Top. This builder sets Position, while the other builders in this class set
		// LocalPosition.
		return new LANNEZO.Core.VFGameObjectBuilder(gameObject => {
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		})
		{
			NameAndDepth = EventBattleOfferGiveUpPopupBuilder.Depth.Charm,
			Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
			Position = new LANNEZO.Core.VFPosition(134,140,0),
            Animation = new CharmRightAnimation()
        };
	}
}
