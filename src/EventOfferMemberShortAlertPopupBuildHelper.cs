/*
 * Builds the alert popup shown when an event-offer boss battle lacks members, as a tree of
 * builders: a full-size mask plus a background that carries an icon, a message, two buttons and an
 * animated charm. CreatePanel must run first, because it resets the static IsDestroy flag. The
 * panel's destroy check reads that flag, and each button's click handler sets it to true. The flag
 * is static, so every popup built by this class shares it, and calling CreatePanel again resets it
 * for any popup still open.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントオファー ボスバトル用
/// メンバー数不足アラートポップアップビルド情報
/// 
/// Build情報を作成するクラスから
/// </summary>
public class EventOfferMemberShortAlertPopupBuildHelper
{
    /// <summary>
    /// Each builder's NameAndDepth takes one of these values, giving every part of the popup its
    /// own name and depth slot.
    /// </summary>
    private enum Depth
    {
        //背景マスク
        Mask = 0,
        //メイン背景
        Background = 1,
        //アラート_アイコン
        AlertIcon = 2,
        //アラート_テキスト
        AlertMessage = 3,
        //ショップボタン
        ExchangeShopButton = 4,
        //ショップボタンラベル
        ExchangeShopButtonLabel = 5,
        //閉じるボタン
        CloseButton = 6,
        //閉じるラベル
        CloseButtonLabel = 7,
        //ぱんぷす
        Charm = 8,
        //ポップアップ
        Popup = 10000,
    }

    /// <summary>
    /// 破棄フラグ
    /// </summary>
    private static bool IsDestroy = false;

    /// <summary>
    /// ポップアップ作成
    /// </summary>
    /// <returns></returns>
    public static IVFGameObjectBuilder CreatePanel()
    {
        // The flag stays true after a previous popup's button was clicked, so without this reset a
        // new panel's destroy check would report true at once.
        IsDestroy = false;

        // The panel gets exactly two direct children, in this order: the mask first, then the
        // background that holds every visible part.
        VFPanelBuilder panel = new VFPanelBuilder();
        //ポップアップ
        panel.NameAndDepth = NewPanelDepth.PopupControl;
        //背景マスク
        panel.Children.Add(CreateMask());
        // 背景
        panel.Children.Add(CreateBackground());
        //破棄
        panel.IsDestroy = panel.IsDestroy + (() => IsDestroy);

        return panel;
    }

    /// <summary>
    /// 背景マスク
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateMask()
    {
             
        // A 480 by 853 sliced sprite centred at the origin of the panel, added before the
        // background.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = 853,
            Width = 480,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// メイン背景
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateBackground()
    {

        // Lifted 50 units above the panel origin, and the parts below are placed relative to it,
        // so moving this shifts them all; the popup entry animation is attached here.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0),
            Animation = new PopupAnimation(),
            Children =
                {
                    CreateAlertIcon(),
                    CreateAlertMessage(),
                    CreateGoMypageButton(),
                    CreateCloseButton(),
                    CreateCharmObject()
                },
        };
    }

    /// <summary>
    /// アラートアイコン
    /// </summary>
    /// <returns></returns>
    private static VFGameObjectBuilder CreateAlertIcon()
    {
        // Sits 82 units above the background centre, above the message box.
        return new VFGameObjectBuilder()
        {
            // "!"
            NameAndDepth = Depth.AlertIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(0, 82, 0)
        };
    }

    /// <summary>
    /// アラートメッセージ
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateAlertMessage()
    {
        // Wrapped text of up to four lines in a 296 by 172 box, with the text fetched by key from
        // ExternalTextController when the builder is made.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.AlertMessage,
            LocalPosition = new VFPosition(0, 2.2f, 0),
            Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_member_short_popup_alert")),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.black
        };
    }

    /// <summary>
    /// マイページボタン
    /// </summary>
    /// <returns></returns>
    private static VFButtonBuilder CreateGoMypageButton()
    {
        // A red button 244 by 54, placed 69 units below the background centre, that leaves for the
        // event my page.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.ExchangeShopButton,
            Sprite = CommonAtlas.RectMiddleRed,
            LocalPosition = new VFPosition(0, -69, 0),
            Height = 54,
            Width = 244,
            Children =
                {
                    CreateGoMypageButtonLabel()
                },
        };
        // AddSetting runs on the created button object and attaches the pressed scale-up effect.
        builder.AddSetting += it => ButtonUtility.PressedScaleUpEffect(it);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // The flag is set before the scene move, so the panel sees it as destroyed whichever
            // way the move proceeds.
            IsDestroy = true;
            Scene.EventMypage.Move();
        };
        return builder;
    }

    /// <summary>
    /// マイページボタンラベル
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateGoMypageButtonLabel()
    {
        // The label is the same 244 by 54 size as its button and is limited to one white line.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ExchangeShopButtonLabel,
            Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_member_short_popup_button"))),
            Height = 54,
            Width = 244,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    /// <returns></returns>
    private static VFButtonBuilder CreateCloseButton()
    {
        // Only the width is set here, so the height is left to the builder's default; the button
        // sits 160 units below the background centre.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupBrown,
            Width = 128,
            LocalPosition = new VFPosition(0, -160, 0),
            Children =
                {
                    CreateCloseButtonLabel()
                },
        };
        builder.AddSetting += it => ButtonUtility.PressedScaleUpEffect(it);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // Unlike the other button, this one only closes the popup and does not change the
            // scene.
            IsDestroy = true;
        };
        return builder;
    }

    /// <summary>
    /// 閉じるボタンラベル
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreateCloseButtonLabel()
    {
        // White one-line label whose text is fetched by key from ExternalTextController, sized 153
        // by 67.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.CloseButtonLabel,
            Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_close"))),
            Height = 67,
            Width = 153,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 1,
            FontColor = Color.white
        };
    }

    /// <summary>
    /// The decoration is set with Position instead of LocalPosition as the other parts use, at
    /// (134, 142), and it plays the right-side charm animation.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmObject()
    {
        return new VFGameObjectBuilder(it =>
        {
            // The constructor lambda runs on the created object; it sets the UIWidget pivot to
            // Top, so the sprite is anchored at its top edge.
            var widget = it.GetComponent<UIWidget>();
            // 向きの附属
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = new VFPosition(134, 142, 0),
            Animation = new CharmRightAnimation()
        };
    }
}
