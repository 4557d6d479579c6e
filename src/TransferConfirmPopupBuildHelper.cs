/*
 * Keeps the restore's inputs in static fields between calls. TransferInit must run first: it
 * stores the server's account info, the typed code and password, and clears the close flag. Only
 * then can CreatePanel run, since its labels read those fields while the panel is built. The panel
 * closes through a delegate that reads the shared IsDestroy flag, and only the No button and the
 * transfer reply set it. Yes copies the stored code and password into SessionManager.Transfer
 * before sending TransferDao; No and a failed transfer both go back through GetUserPrivateCodeDao
 * to DataTransferBuildHelper.Initialize.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// The restore's last step, after the server has checked the typed ID and password: asks whether to
/// take over that account's data. Yes sends the transfer request, No reopens the transfer popup.
/// </summary>
public static class TransferConfirmPopupBuildHelper
{
    private static GetUserTransferInfoDto transferInfo;
    private static string inputPrivateCode;
    private static string inputPassword;
    /// <summary>
    /// Reset in TransferInit; without that, a popup built after an earlier one closed would report
    /// itself destroyed at once.
    /// </summary>
    private static bool IsDestroy = false;

    public static void TransferInit(GetUserTransferInfoDto dto, string privateCode, string password)
    {
        transferInfo = dto;
        inputPrivateCode = privateCode;
        inputPassword = password;
        IsDestroy = false;
    }

    public static IVFPanelBuilder CreatePanel()
    {
        // A null transferInfo, as when TransferInit has not run, throws here, because the Name
        // label reads last_name and first_name at build time.
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
            Animation = new PopupAnimation(),
            IsDestroy = () => IsDestroy,
            Children =
            {
                DataTransferBuildHelper.CreateMaskBuilder(),
                new VFGameObjectBuilder { NameAndDepth = PopupDepth.Background, Sprite = PopUpAtlas.BgPopupMiddle },
                CreateLabelBuilder("Message", Message.TransferConfirm, 110, Color.black),
                CreateLabelBuilder("Name", new VFMessage(transferInfo.last_name + " " + transferInfo.first_name), 0, SiteSettings.SiteColorMain),
                CreateLabelBuilder("PrivateCode", new VFMessage(inputPrivateCode), -50, SiteSettings.SiteColorMain),
                CreateButtonBuilder(PopupDepth.OKButton, PopUpAtlas.ButtonPopupRed, 69, Message.PopupYesButtonLabel, Transfer),
                CreateButtonBuilder(PopupDepth.NGButton, PopUpAtlas.ButtonPopupBrown, -66, Message.PopupNoButtonLabel, () =>
                {
                    // Set before the request, so the delegate reports true at once, before the
                    // private code reply arrives.
                    IsDestroy = true;
                    new GetUserPrivateCodeDao(dto => DataTransferBuildHelper.Initialize(dto)).Execute();
                }),
            }
        };
    }

    // The transfer request reads the checked ID and password from the session. Once done, the game
    // starts again on the account taken over.
    private static void Transfer()
    {
        SessionManager.Transfer.private_code = inputPrivateCode;
        SessionManager.Transfer.password = inputPassword;
        new TransferDao(dto =>
        {
            IsDestroy = true;
            // Status 1 is success; any other value, 0 included, goes to the error alert.
            if (dto.TransferStatus == 1)
            {
                PopupBuildHelper.CreateCommonClosePopup(Message.TransferSuccessBody, () => Scene.EventMypage.Move(), PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                PopupBuildHelper.CreateCommonAlertPopup(Message.TransferErrorTitle, () =>
                {
                    new GetUserPrivateCodeDao(_dto => DataTransferBuildHelper.Initialize(_dto)).Execute();
                }, PopUpAtlas.CommonMaskBackground);
            }
        }).Execute();
    }

    /// <summary>
    /// Every label is centred at x 0, and y picks its row: 110 for the message, 0 for the name, -50
    /// for the code.
    /// </summary>
    private static IVFGameObjectBuilder CreateLabelBuilder(string name, IVFMessage message, float y, Color color)
    {
        return new VFLabelBuilder
        {
            Name = name,
            Depth = (int)PopupDepth.Label,
            Message = message,
            LocalPosition = new VFPosition(0f, y, 0f),
            Width = 375,
            Height = 120,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = color,
            FontSize = 22,
        };
    }

    /// <summary>
    /// Both buttons sit at y -170; x 69 puts Yes to the right of centre and -66 puts No to the
    /// left.
    /// </summary>
    private static IVFGameObjectBuilder CreateButtonBuilder(PopupDepth depth, IVFSprite sprite, float x, IVFMessage label, System.Action onClick)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = depth,
            Sprite = sprite,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 130,
            Height = 54,
            Position = new VFPosition(x, -170f, 0f),
            SE = ResourceSE.SE_02,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = onClick,
            Children =
            {
                new VFLabelBuilder { NameAndDepth = PopupDepth.ButtonLabel, Message = label, Font = ResourceFont.MainFont, FontColor = Color.white, MaxLine = 1, FontSize = 24 },
            }
        };
    }
}
