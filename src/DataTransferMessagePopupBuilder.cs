/*
 * Shows a simple message on a control panel with one close button, plus a separate mask panel,
 * each with its own destroy flag. Closing raises both flags, then runs GetUserPrivateCodeDao, and
 * its callback reopens the data transfer popup through DataTransferBuildHelper.Initialize with the
 * returned dto. Each panel's AfterDestroy clears its own flag, so CreateMessagePopup can be called
 * again later.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// メッセージポップアップ生成ヘルパー
/// </summary>
public static class DataTransferMessagePopupBuilder
{
    /// <summary>
    /// The message panel and its mask have separate flags; the close button raises both together,
    /// and each panel's AfterDestroy resets its own.
    /// </summary>
    private static bool IsDestroy = false;
    private static bool IsMaskDestroy = false;

    public static void CreateMessagePopup(IVFMessage message)
    {
        new VFPanelBuilder
        {
            Animation = new PopupAnimation(),
            NameAndDepth = NewPanelDepth.PopupControl,
            IsDestroy = () => IsDestroy,
            AfterDestroy = () => IsDestroy = false,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateMessageLabelBuilder(message),
                CreateCloseButtonBuilder()
            }
        }.Create();

        CreateMaskPanelBuilder().Create();
    }

    /// <summary>
    /// パネル生成
    /// </summary>
    /// <returns>Panel builder</returns>
    private static IVFPanelBuilder CreateMaskPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupBase,
            Children =
            {
                CreateMaskBuilder(),
            },
        };
        // Unlike DataTransferBuildHelper's mask, this one clears its own flag in AfterDestroy,
        // because nothing else in this class resets IsMaskDestroy.
        builder.IsDestroy += () => IsMaskDestroy;
        builder.AfterDestroy = () => IsMaskDestroy = false;

        return builder;
    }

    /// <summary>
    /// MaskBuilder
    /// </summary>
    /// <remarks>すりガラス調の半透明画像を出す</remarks>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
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
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Background,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Sprite = PopUpAtlas.BgPopupSmall
        };
    }

    /// <summary>
    /// メッセージラベルビルダー
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <returns>メッセージラベルビルダー</returns>
    private static IVFGameObjectBuilder CreateMessageLabelBuilder(IVFMessage message)
    {
        // Uses Name and a literal Depth of 4 instead of a depth enum; the text is centred in a 300
        // by 100 box at the panel origin.
        return new VFLabelBuilder
        {
            Name = "Message",
            Depth = 4,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Message = message,
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.black,
            Width = 300,
            Height = 100,
            Alignment = NGUIText.Alignment.Center,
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
            NameAndDepth = PopupDepth.OtherButton,
            Sprite = HelpAndSettingAtlas.CloseButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 120,
            Height = 54,
            Position = new VFPosition(5, -164f),
            SE = ResourceSE.SE_02,
        };

        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // Both flags are set before the request is made, so the message and its mask are
            // flagged whatever the request returns; the transfer popup is rebuilt only inside the
            // DAO callback.
            IsDestroy = true;
            IsMaskDestroy = true;
            new GetUserPrivateCodeDao(dto =>
            {
                // The dto delivered here becomes the data that DataTransferBuildHelper passes to
                // its Regist and Restore forms.
                DataTransferBuildHelper.Initialize(dto);
            }).Execute();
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
            NameAndDepth = PopupDepth.ButtonLabel,
            Message = Message.PopupCloseButtonLabel,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            MaxLine = 1,
            FontSize = 20,
        };
    }
}
