/*
 * Builds the Google-restore password popup from static state that Init must set first. The
 * password field copies each edit into inputPassword, which enables the restore button and is read
 * by Restore. Restore compares the ID loaded from the cloud with this device's own, checks the
 * password locally, stores both in SessionManager.Transfer and asks the server. On success, and on
 * close, it raises IsDestroy; the panel polls that flag and removes itself.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Restore through the Google account: the player types the password registered with the transfer ID
/// saved in the account's cloud. The ID is loaded from the cloud and checked with the password by the
/// server, as on the restore form, then the transfer confirm popup opens.
/// </summary>
public static class GoogleInputPasswardPopupBuildHelper
{
    /// <summary>
    /// Set by Init; only its private_code is read, to spot an ID that belongs to this device.
    /// </summary>
    private static CheckUserPasswordDto checkUserPasswordDto;
    private static string inputPassword;
    /// <summary>
    /// Polled by the panel's IsDestroy delegate; once it is true, the popup is removed on a later
    /// frame.
    /// </summary>
    private static bool IsDestroy = false;

    public static void Init(CheckUserPasswordDto dto)
    {
        // Init has to run before the builder, or Restore dereferences a null dto.
        checkUserPasswordDto = dto;
        // An empty password keeps the restore button disabled until the player types.
        inputPassword = string.Empty;
        // Lowered again so a popup built after an earlier one was closed is not removed at once.
        IsDestroy = false;
    }

    public static IVFPanelBuilder CreateGoogleInputPasswordPopupBuilder()
    {
        // Children are created in list order under the panel; their draw order comes from the
        // PopupDepth values.
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
            Animation = new PopupAnimation(),
            IsDestroy = () => IsDestroy,
            Children =
            {
                DataTransferBuildHelper.CreateMaskBuilder(),
                new VFGameObjectBuilder { NameAndDepth = PopupDepth.Background, Sprite = PopUpAtlas.BgPopupMiddle },
                CreateLabelBuilder("Title", Message.GoogleTransferRestoreTitle, 150f),
                CreateLabelBuilder("PasswordTitle", Message.InputPasswordTitle, 70f),
                CreateInputPasswordBuilder(),
                CreateRestoreButtonBuilder(),
                CreateCloseButtonBuilder(),
            }
        };
    }

    private static void Restore()
    {
        GoogleTransferManager.Instance.LoadFromCloud(privateCode =>
        {
            // Nothing usable came from the cloud; the error popup opens over this one, which stays
            // up for a retry.
            if (string.IsNullOrEmpty(privateCode))
            {
                ShowError(new VFMessage(Message.GoogleTransferLoadErrorTitle.Message + "\n\n" + Message.GoogleTransferLoadErrorBody.Message));
                return;
            }
            // The account holds this device's own ID: there is nothing to take over.
            if (privateCode == checkUserPasswordDto.private_code)
            {
                // For example, when the cloud ID equals checkUserPasswordDto.private_code, the
                // restore would point at the same account, so it stops here.
                ShowError(Message.TransferAccountErrorTitle);
                return;
            }
            // This check runs before any request, and every password rule error shows the same
            // message as a server mismatch.
            if (DataTransferErrorDisplayBuildHelper.GetPasswordErrorType(inputPassword) != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
            {
                ShowError(Message.GoogleTransferPasswordError);
                return;
            }
            // Written before the request runs and not cleared when the server rejects them.
            SessionManager.Transfer.private_code = privateCode;
            SessionManager.Transfer.password = inputPassword;
            new GetUserTransferInfoDao(dto =>
            {
                // Either check failing gives the same password error, and the popup stays open.
                if (!dto.is_valid_private_code || !dto.is_valid_password)
                {
                    ShowError(Message.GoogleTransferPasswordError);
                    return;
                }
                // Raised before the confirm popup is made, so this panel is removed on a following
                // frame.
                IsDestroy = true;
                // The confirm popup gets the server's reply with the same ID and password that
                // were checked.
                TransferConfirmPopupBuildHelper.TransferInit(dto, privateCode, inputPassword);
                TransferConfirmPopupBuildHelper.CreatePanel().Create();
            }).Execute();
        });
    }

    private static void ShowError(IVFMessage message)
    {
        PopupBuildHelper.CreateCommonClosePopup(message, null, PopUpAtlas.CommonMaskBackground);
    }

    private static IVFGameObjectBuilder CreateLabelBuilder(string name, IVFMessage message, float y)
    {
        return new VFLabelBuilder
        {
            Name = name,
            Depth = (int)PopupDepth.Label,
            Message = message,
            LocalPosition = new VFPosition(0f, y, 0f),
            Width = 375,
            Height = 50,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 18,
        };
    }

    private static IVFGameObjectBuilder CreateInputPasswordBuilder()
    {
        return new VFGameObjectBuilder
        {
            Name = "InputPassword",
            Depth = (int)PopupDepth.Label,
            Sprite = HelpAndSettingAtlas.TextBox,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 310,
            Height = 40,
            LocalPosition = new VFPosition(0f, 30f, 0f),
            HasBoxCollider = true,
            AddSetting = gameObject =>
            {
                var label = gameObject.AddComponent<UILabel>();
                label.depth = (int)PopupDepth.ButtonLabel;
                label.bitmapFont = ResourceFont.MainFont.GetUIFont();
                label.fontSize = 18;
                label.color = Color.black;
                var input = gameObject.AddComponent<UIInput>();
                input.label = label;
                // The Password type masks the typed characters, and characterLimit stops input at
                // 24 characters.
                input.inputType = UIInput.InputType.Password;
                input.characterLimit = 24;
                // Each change copies the field's full value, so inputPassword always matches what
                // is shown.
                EventDelegate.Set(input.onChange, () => inputPassword = input.value);
            },
        };
    }

    private static IVFGameObjectBuilder CreateRestoreButtonBuilder()
    {
        // Enabled only while some password has been typed; a tap runs Restore, which works
        // asynchronously.
        return new ButtonBuilder
        {
            NameAndDepth = PopupDepth.OKButton,
            ButtonText = Message.TransferRestoreButton.Message,
            Sprite = HelpAndSettingAtlas.TransferButtonOn,
            DisableSprite = HelpAndSettingAtlas.TransferButtonOff,
            Disabled = Color.white,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 250,
            Height = 68,
            LocalPosition = new VFPosition(5f, -70f, 0f),
            SE = ResourceSE.SE_01,
            IsEnabled = () => !string.IsNullOrEmpty(inputPassword),
            OnClick = Restore,
        };
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        return new ButtonBuilder
        {
            NameAndDepth = PopupDepth.OtherButton,
            ButtonText = Message.PopupCloseButtonLabel.Message,
            Sprite = HelpAndSettingAtlas.CloseButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 120,
            Height = 54,
            LocalPosition = new VFPosition(5f, -170f, 0f),
            SE = ResourceSE.SE_02,
            OnClick = () =>
            {
                // Closing drops this popup and asks the server for the private code again, handing
                // the reply to DataTransferBuildHelper.Initialize.
                IsDestroy = true;
                new GetUserPrivateCodeDao(dto => DataTransferBuildHelper.Initialize(dto)).Execute();
            },
        };
    }
}
