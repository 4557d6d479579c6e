/*
 * Builds the data transfer popup: a control panel holding the background, title, close button,
 * title line, tab area, scroll-view backing and a decorative sprite, plus a separate frosted mask
 * panel behind it. Initialize stores the dto, resets state to the Regist tab, creates both panels,
 * and then opens the matching form through DataTransferRegistFormBuildHelper or
 * DataTransferRestoreFormBuildHelper. Both panels read the shared IsDestroy flag through their
 * IsDestroy delegates, so DestroyPopup removes them together. Switching tabs destroys the other
 * form, changes tabType and raises isTabDestroy; the tab area then rebuilds itself under BaseObj
 * with the new on/off pair while OpenFormWindow opens the new form.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// データ引き継ぎポップアップ生成ヘルパー
/// </summary>
public static class DataTransferBuildHelper
{
    /// <summary>
    /// Depth
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Declaration order gives these members the values 0 through 7, and the tab buttons cast
        /// Depth.Tab to int (6), so reordering changes the layer they receive.
        /// </summary>
        Background,
        Label,
        Line,
        Charm,
        Button,
        ButtonLabel,
        Tab,
        TabLabel,
    }

    /// <summary>
    /// タブの種類
    /// </summary>
    private enum TabType
    {
        /// <summary>
        /// The current value decides both which form helper OpenFormWindow starts and which tab of
        /// the pair CreateTabAreaBuilder draws as active.
        /// </summary>
        Regist,
        Restore,
    }

    /// <summary>
    /// Validation用にいったんstaticに
    /// </summary>
    private static string inputPassword = null;

    /// <summary>
    /// Validation用にいったんstaticに
    /// </summary>
    private static string inputPrivateCode = null;

    /// <summary>
    /// 現在表示しているタブの種類
    /// </summary>
    private static TabType tabType;

    /// <summary>
    /// タブフォームを消すか
    /// </summary>
    private static bool isTabDestroy = false;

    /// <summary>
    /// ポップアップを消すか
    /// </summary>
    private static bool IsDestroy = false;

    /// <summary>
    /// Base gameObject
    /// </summary>
    public static GameObject BaseObj;

    /// <summary>
    /// Set by Initialize and passed unchanged to whichever form helper OpenFormWindow starts,
    /// including every later tab switch.
    /// </summary>
    private static CheckUserPasswordDto checkUserPasswordDto = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Initialize(CheckUserPasswordDto dto)
    {
        // Kept in a static field so tab clicks can reopen a form with the same data without
        // another Initialize call.
        checkUserPasswordDto = dto;

        // Cleared because both panels' destroy delegates return this flag; if it were still true
        // from an earlier DestroyPopup, the new panels would be flagged for removal as soon as
        // they were built.
        IsDestroy = false;
        tabType = TabType.Regist;

        // The control panel is created first, and its AddSetting stores the root object in
        // BaseObj, which the tab area needs when it rebuilds itself.
        CreatePanel().Create();
        CreateMaskPanelBuilder().Create();
        // Opens the Regist form, because tabType was reset just above.
        OpenFormWindow();
    }

    /// <summary>
    /// ポップアップを消す
    /// </summary>
    public static void DestroyPopup()
    {
        // Both panels built in this class return this flag from their IsDestroy delegates, so one
        // call takes down the control panel and the mask; BaseObj is dropped along with the root
        // it pointed to.
        IsDestroy = true;
        BaseObj = null;
    }

    /// <summary>
    /// フォームウィンドウを開く
    /// </summary>
    public static void OpenFormWindow()
    {
        // There is no default branch, so any other tabType value opens no form.
        switch (tabType)
        {
            case TabType.Regist:
                DataTransferRegistFormBuildHelper.Initialize(checkUserPasswordDto);
                break;
            case TabType.Restore:
                DataTransferRestoreFormBuildHelper.Initialize(checkUserPasswordDto);
                break;
        }
    }

    /// <summary>
    /// パネル生成
    /// </summary>
    /// <returns>Panel builder</returns>
    private static IVFPanelBuilder CreatePanel()
    {
        // CreateTabAreaBuilder reads tabType now, while the children are being listed, so the
        // initial tab pair follows the value Initialize set.
        return new VFPanelBuilder()
        {
            Animation = new PopupAnimation(),
            NameAndDepth = NewPanelDepth.PopupControl,
            IsDestroy = () => IsDestroy,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateTitleLabelBuilder(),
                CreateCloseButtonBuilder(),
                CreateTitleLineBuilder(),
                CreateTabAreaBuilder(),
                CreateScrollViewBaseBackgroundBuilder(),
                CreateCharmRightBuilder(new VFPosition(186f, 288)),
            },
            AddSetting = obj => BaseObj = obj
        };
    }

    /// <summary>
    /// 半透明マスク背景生成
    /// </summary>
    /// <returns>MaskPanelBuilder</returns>
    public static IVFPanelBuilder CreateMaskPanelBuilder()
    {
        // Nothing resets IsDestroy when this mask is destroyed; Initialize clears the flag before
        // the next build.
        var builder = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupBase,
            Children =
            {
                CreateMaskBuilder(),
            },
        };
        // The mask reads the same IsDestroy flag as the control panel, so DestroyPopup removes
        // both at once.
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    /// <summary>
    /// MaskBuilder
    /// </summary>
    /// <remarks>すりガラス調の半透明画像を出す</remarks>
    /// <returns></returns>
    public static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Sized from ScreenUtil's mask width and height instead of the fixed sizes used by the
        // popup parts.
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Mask,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    /// <summary>
    /// 背景生成
    /// </summary>
    /// <returns>Background builder</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // The frame is 454 by 660, so its half-height is 330; the title at local y 290 lies inside
        // the top edge.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Sprite = HelpAndSettingAtlas.TransferBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 660,
            Width = 454,
        };
    }

    /// <summary>
    /// 魅力魔女ビルダー
    /// </summary>
    /// <param name="position">表示座標</param>
    /// <returns>Charm builder</returns>
    private static VFGameObjectBuilder CreateCharmRightBuilder(VFPosition position)
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            // This callback runs on the created object and sets the NGUI widget pivot to Top, so
            // the given position marks the sprite's top centre rather than its middle.
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            // Takes its layer from ChallengeDepth.Charm rather than this class's own Depth.Charm.
            NameAndDepth = ChallengeDepth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = position,
            Animation = new CharmRightAnimation(),
        };
    }

    /// <summary>
    /// タイトルラベルビルダー
    /// </summary>
    /// <returns>タイトルラベルビルダー</returns>
    private static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        // Sets Name and a literal Depth of 1 instead of NameAndDepth, which equals Depth.Label's
        // value while naming the object "Title".
        return new VFLabelBuilder
        {
            Name = "Title",
            Depth = 1,
            LocalPosition = new VFPosition(0f, 290f, 0f),
            Message = Message.DataTransferTitle,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            FontColor = Color.black,
            Width = 200,
            Height = 30,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// 線ビルダー
    /// </summary>
    /// <returns>線ビルダー</returns>
    public static IVFGameObjectBuilder CreateTitleLineBuilder()
    {
        // Only Width is set here; at y 276 the line sits 14 units below the title label's centre
        // at 290.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Line,
            LocalPosition = new VFPosition(0f, 276f, 0f),
            Sprite = HelpAndSettingAtlas.TransferPopupLine,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 390,
        };
    }

    /// <summary>
    /// 閉じるボタンビルダー
    /// </summary>
    /// <returns>閉じるボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = HelpAndSettingAtlas.CloseButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 120,
            Height = 54,
            Position = new VFPosition(5, -352f),
            SE = ResourceSE.SE_02,
        };

        // The pressed scale-up effect is attached through AddSetting, once the button object
        // exists.
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // Goes through DestroyPopup so the mask panel is removed together with this panel.
            DestroyPopup();
        };

        builder.Children.Add(CreateCloseButtonLabelBuilder());

        return builder;
    }

    /// <summary>
    /// 閉じるボタンラベルビルダー
    /// </summary>
    /// <returns>閉じるボタンラベルビルダー</returns>
    private static IVFGameObjectBuilder CreateCloseButtonLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ButtonLabel,
            Message = Message.PopupCloseButtonLabel,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            MaxLine = 1,
            FontSize = 20,
        };
    }
    
    /// <summary>
    /// タブエリア生成
    /// </summary>
    private static IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        // Spans ScreenUtil.DisplayWidth, cast to int and so truncated, by 100 high at the panel
        // centre; the tab buttons set their own local positions inside it.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Tab,
            Height = 100,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            IsDestroy = () =>  isTabDestroy,
            AfterDestroy = () =>
            {
                // The flag is cleared before the rebuild, so the new tab area does not see
                // isTabDestroy still true and remove itself; the fresh area then reads the updated
                // tabType when choosing its children.
                isTabDestroy = false;
                // Relies on BaseObj still holding the popup root, and DestroyPopup sets it to
                // null.
                CreateTabAreaBuilder().Create(BaseObj);
            },
        };

        // The pair is fixed at build time: the active tab (larger, with no click handler) and the
        // inactive one (smaller, clickable), so a tab switch needs a full rebuild of this area.
        switch (tabType)
        {
            case TabType.Regist :
                builder.Children.Add(CreateRegistOnTabBuilder());
                builder.Children.Add(CreateRestoreOffTabBuilder());
                break;
            case TabType.Restore:
                builder.Children.Add(CreateRegistOffTabBuilder());
                builder.Children.Add(CreateRestoreOnTabBuilder());
                break;
            default:
                break;
        }

        return builder;
    }

    /// <summary>
    /// 登録タブArea生成 オン
    /// </summary>
    private static IVFGameObjectBuilder CreateRegistOnTabBuilder()
    {
        // The active tab is 218 by 44 at (-85, 240), and no OnClick is attached here, so pressing
        // the current tab starts no switch.
        return new ButtonBuilder
        {
            Name = "RegistTab",
            Depth = (int)Depth.Tab,
            SpriteType = UIBasicSprite.Type.Sliced,
            Sprite = HelpAndSettingAtlas.TransferTabOn,
            Height = 44,
            Width = 218,
            FontSize = 18,
            LocalPosition = new VFPosition(-85, 240),
            Children =
            {
                CreateTabLabelBuilder(Message.TransferRegistTabLabelActive, new VFPosition(-6, 0), 18)
            }
        };
    }

    /// <summary>
    /// 登録タブArea生成 オフ
    /// </summary>
    private static IVFGameObjectBuilder CreateRegistOffTabBuilder()
    {
        // The inactive tab is 178 by 36 and lowered from y 240 to 236; with centred pivots both
        // tabs' bottom edges land at y 218 (240 - 22 and 236 - 18).
        var builder = new ButtonBuilder
        {
            Name = "RegistTab",
            Depth = (int)Depth.Tab,
            SpriteType = UIBasicSprite.Type.Sliced,
            Sprite = HelpAndSettingAtlas.TransferTabOff,
            Height = 36,
            Width = 178,
            LocalPosition = new VFPosition(-107f, 236),
            SE = ResourceSE.SE_01,
        };

        builder.OnClick += () =>
        {
            // The order matters: the open Restore form is removed first, then tabType changes,
            // isTabDestroy triggers the tab-area rebuild, and OpenFormWindow reads the new tabType
            // to open the Regist form.
            DataTransferRestoreFormBuildHelper.DestroyForm();
            tabType = TabType.Regist;
            isTabDestroy = true;
            OpenFormWindow();
        };
        
        builder.Children.Add(CreateTabLabelBuilder(Message.TransferRegistTabLabelNoActive, new VFPosition(-5f, -1f), 12));

        return builder;
    }

    /// <summary>
    /// 引き継ぎタブArea生成 オン
    /// </summary>
    private static IVFGameObjectBuilder CreateRestoreOnTabBuilder()
    {
        // Mirrors the active Regist tab on the right side at x 85, with the same 218 by 44 size.
        return new ButtonBuilder
        {
            Name = "RestoreTab",
            Depth = (int)Depth.Tab,
            SpriteType = UIBasicSprite.Type.Sliced,
            Sprite = HelpAndSettingAtlas.TransferTabOn,
            Height = 44,
            Width = 218,
            LocalPosition = new VFPosition(85f, 240),
            Children =
            {
                CreateTabLabelBuilder(Message.TransferRestoreTabLabelActive, new VFPosition(0, 0), 18),
            }
        };
    }

    /// <summary>
    /// 引き継ぎタブArea生成 オフ
    /// </summary>
    private static IVFGameObjectBuilder CreateRestoreOffTabBuilder()
    {
        var builder = new ButtonBuilder
        {
            Name = "RestoreTab",
            Depth = (int)Depth.Tab,
            SpriteType = UIBasicSprite.Type.Sliced,
            Sprite = HelpAndSettingAtlas.TransferTabOff,
            Height = 36,
            Width = 178,
            LocalPosition = new VFPosition(108f, 236f),
            SE = ResourceSE.SE_01,
        };

        builder.OnClick += () =>
        {
            // This is the same sequence as the inactive Regist tab, mirrored: the Regist form is
            // destroyed and the Restore form is opened.
            DataTransferRegistFormBuildHelper.DestroyForm();
            tabType = TabType.Restore;
            isTabDestroy = true;
            OpenFormWindow();
        };

        builder.Children.Add(CreateTabLabelBuilder(Message.TransferRestoreTabLabelNoActive, new VFPosition(-5, -1), 13));
        
        return builder;
    }

    /// <summary>
    /// タブラベル生成
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <returns>タブラベルビルダー</returns>
    private static IVFGameObjectBuilder CreateTabLabelBuilder(IVFMessage message, VFPosition pos, int fontSize)
    {
        // Every tab label uses the active tab's 218 by 44 box; callers vary only the text, offset
        // and font size.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.TabLabel,
            Message = message,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            FontColor = Color.white,
            Height = 44,
            Width = 218,
            LocalPosition = pos,
        };
    }

    /// <summary>
    /// スクロールビュー背景生成
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBaseBackgroundBuilder()
    {
        // 396 by 514 at y -36, so its top edge at -36 + 257 = 221 stays below the tabs at y 236 to
        // 240 inside the 454 by 660 background.
        return new VFGameObjectBuilder
        {
            Sprite = HelpAndSettingAtlas.ScrollBase,
            NameAndDepth = NewPanelDepth.ScrollView,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 396,
            Height = 514,
            Position = new VFPosition(-1f, -36f, 0f),
        };
    }
}
