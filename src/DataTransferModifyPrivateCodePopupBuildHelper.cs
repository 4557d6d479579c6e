/*
 * Builds and runs the popup where a user enters a new private code and password for data transfer.
 * It consists of a panel of NGUI widgets plus a separate full-screen mask panel. Initialize is the
 * entry point: it resets the shared static state and creates both panels. The two input fields
 * copy their text into static fields on every change, and the modify button is enabled only while
 * both hold text. Clicking it runs a check request whose callback combines local checks with the
 * server's verdict and either marks the faulty fields or closes this popup and opens the confirm
 * popup. Each panel and label closes when a static flag that its IsDestroy delegate reads is set.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class DataTransferModifyPrivateCodePopupBuildHelper {

	/// <summary>
	/// Drawing depths for this popup's own widgets. inputLabel sits one level above inputBg so
	/// typed text draws over its text-box sprite, and Charm is the highest of these.
	/// </summary>
	private enum Depth {
		Background = 0,
		Label      = 1,
		inputBg  = 2,
		inputLabel = 3,
        Charm = 4
	}

    /// <summary>
    /// Shared close flag. The main panel and the mask panel both return it from IsDestroy, so
    /// setting it true takes down the whole popup. Initialize resets it to false.
    /// </summary>
    private static bool isDestroy = false;

    /// <summary>
    /// Latest text of each input field, copied in by the fields' onChange handlers. The modify
    /// button's enabled check and click handler read these fields rather than the widgets.
    /// </summary>
    private static string inputPrivateCode;
    private static string inputPassword;
    private static string inputConfirmPassword;
    /// <summary>
    /// Root object of the main panel, captured by its AddSetting. Error labels created after a
    /// click are attached under it.
    /// </summary>
    private static GameObject BaseObj;

    /// <summary>
    /// Code passed to Initialize. The local private code check compares the entered code against
    /// it.
    /// </summary>
    private static string userPrivateCode;
    /// <summary>
    /// Chooses the modify button's caption in CreateRegistButtonLabelBuilder.
    /// </summary>
    private static DataTransferDisplayType displayType;

    /// <summary>
    /// Setting one of these true removes the matching error label. The label's AfterDestroy clears
    /// the flag again and rebuilds the label if an error type is still set.
    /// </summary>
    private static bool isPrivateCodeErrorDestroy;   // Destroyトリガー
    public static bool isPasswordErrorDestroy;        // Destroyトリガー

    /// <summary>
    /// The error labels currently shown, set by each label's AddSetting and nulled when the click
    /// handler asks the label to go. Null means no label is up, so the next error creates one
    /// instead of replacing one.
    /// </summary>
    private static GameObject privateCodeErrorObj = null;
    private static GameObject passwordErrorObj = null;

    /// <summary>
    /// Error kinds from the last check. Each error label reads its type when its builder is
    /// created, to pick its message, and AfterDestroy reads it to decide whether to rebuild.
    /// </summary>
    private static DataTransferErrorDisplayBuildHelper.PrivateCodeError privateCodeErrorType;
    private static DataTransferErrorDisplayBuildHelper.PasswordError passwordErrorType;

    /// <summary>
    /// Background sprites of the two text boxes, captured in AddSetting so the click handler can
    /// tint them pink on error and back to white when valid.
    /// </summary>
    private static UISprite inputPrivateCodeBgSprite;
    private static UISprite inputPasswordBgSprite;

	/// <summary>
	/// Resets the per-popup state before building, because these fields are static and would
	/// otherwise keep values from an earlier opening. It then creates the main panel and the mask
	/// panel, which stay up until isDestroy is set.
	/// </summary>
	public static void Initialize(string privateCode) {
        userPrivateCode = privateCode;

        isDestroy = false;

        isPrivateCodeErrorDestroy = false;
        isPasswordErrorDestroy = false;

        privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE;
        passwordErrorType    = DataTransferErrorDisplayBuildHelper.PasswordError.NONE;

        inputPrivateCode = string.Empty;
        inputPassword = string.Empty;

        inputPrivateCodeBgSprite = null;
        inputPasswordBgSprite = null;

        CreatePanel()        .Create();
        CreateMaskPanelBuilder().Create();
	}

    /// <summary>
    /// Main popup panel, whose children are built in the order listed. IsDestroy reads the shared
    /// flag, and AddSetting stores the created root in BaseObj so later error labels can attach to
    /// it.
    /// </summary>
    private static VFPanelBuilder CreatePanel() {
        return new VFPanelBuilder(){
            NameAndDepth = NewPanelDepth.PopupControl,
            Animation = new PopupAnimation(),
            IsDestroy = () => isDestroy,
            AddSetting = obj => BaseObj = obj,
            Children = {
                CreateBackgroundBuilder(),
                CreateTitleLineBuilder(),
                CreateTitleLabelBuilder(),
                CreateModifyBodyLabelBuilder(),
                CreateInputIdTitleLabelBuilder(),
                CreateInputIdBuilder(),
                CreateModifyPasswordBodyLabelBuilder(),
                CreateInputPasswordTitleLabelBuilder(),
                CreateInputPasswordBuilder(),
                CreateRegistAttentionLabelBuilder(),
                CreatePasswordRegistAttentionLabelBuilder(),
                CreateModifyButtonBuilder(),
                CreateCloseButtonBuilder(),
                CreateCharmRightBuilder(new VFPosition(135f,213f,0f))
            }
        };
    }

    //===================================
    //            マスク
    //===================================
    private static VFPanelBuilder CreateMaskPanelBuilder() {
        // Separate panel at the PopupBase depth that holds only the mask. It closes on the same
        // isDestroy flag as the main panel.
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = NewPanelDepth.PopupBase;
        builder.Children.Add(CreateMaskBuilder());
        builder.IsDestroy += () => isDestroy;
        return builder;
    }

    /// <summary>
    /// Sliced sprite stretched to ScreenUtil's mask size and centred at the origin.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder() {
        return new VFGameObjectBuilder(){
            NameAndDepth   = PopupDepth.Mask,
            LocalPosition  = new VFPosition(0f, 0f, 0f),
            Sprite         = PopUpAtlas.CommonMaskBackground,
            Height         = ScreenUtil.MaskHeight,
            Width          = ScreenUtil.MaskWidth,
            SpriteType     = UIBasicSprite.Type.Sliced,
        };
    }

    /// <summary>
    /// Decoration sprite at the given position with its own animation. Its pivot is set to Top in
    /// the setup callback, so the position fixes the sprite's top edge rather than its centre.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmRightBuilder(VFPosition position){
        return new VFGameObjectBuilder(gameObject=>{
            var uiWidget =gameObject.GetComponent<UIWidget>();
            uiWidget.pivot = UIWidget.Pivot.Top;
        }){
            NameAndDepth  = Depth.Charm,
            Sprite        =PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position      =position,
            Animation     =new CharmRightAnimation()

        };
    }

    //===================================
    //            背景
    //===================================
    private static IVFGameObjectBuilder CreateBackgroundBuilder() {
        return new VFGameObjectBuilder(){
            NameAndDepth   = PopupDepth.Background,
            LocalPosition  = new VFPosition(0f, 0f, 0f),
            Sprite         = PopUpAtlas.BgPopupMiddle
        };
    }
    //===================================
    //            タイトル
    //===================================
    private static IVFGameObjectBuilder CreateTitleLabelBuilder() {
        // Uses a plain Name with a numeric Depth of 4 instead of NameAndDepth, and is left-aligned
        // within a 200-wide box.
        return new VFLabelBuilder(){
            Name           = "Title",
            Depth          = 4,
            LocalPosition  = new VFPosition(47f, 220f, 0f),
            Message        = Message.ModifyPrivateCodePopupTitle,
            Font           = ResourceFont.MainFont,
            FontSize       = 18,
            FontColor      = Color.white,
            Width          = 200,
            Height         = 30,
            Alignment      = NGUIText.Alignment.Left,

        };
    }

    /// <summary>
    /// Sliced divider under the title at y 200. It is 310 wide, the same width as the input boxes.
    /// </summary>
    public static IVFGameObjectBuilder CreateTitleLineBuilder() {
        return new VFGameObjectBuilder(){
            NameAndDepth  = PopupDepth.Line,
            LocalPosition = new VFPosition(0f, 200f, 0f),
            Sprite        = HelpAndSettingAtlas.TransferPopupLine,
            SpriteType    = UIBasicSprite.Type.Sliced,
            Width         = 310
        };
    }

    //===================================
    //          ポップアップ説明文
    //===================================
    private static IVFGameObjectBuilder CreateModifyBodyLabelBuilder() {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 137f, 0f),
            Message       = Message.ModifyPrivateCodeBody,
            Height        = 50,
            Width         = 375,
            Alignment     = NGUIText.Alignment.Center,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 16,
        };
    }
    //===================================
    //             入力エリア
    //===================================
    private static IVFGameObjectBuilder CreateInputIdTitleLabelBuilder() {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = new VFPosition(-99f, 113f, 0f),
            Message       = Message.InputPrivateCodeModifyTitle,
            Height        = 50,
            Width         = 100,
            Alignment     = NGUIText.Alignment.Left,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 16,
        };
    }

    /// <summary>
    /// Private code text box: a 310x35 sliced sprite that AddSetting turns into a UIInput with a
    /// label, a collider and a change handler. Entry is limited to 15 alphanumeric characters.
    /// </summary>
    private static IVFGameObjectBuilder CreateInputIdBuilder() {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, 86f, 0f);
        builder.NameAndDepth  = Depth.inputBg;
        builder.Sprite        = HelpAndSettingAtlas.TextBox;
        builder.SpriteType    = UIBasicSprite.Type.Sliced;
        builder.Width         = 310;
        builder.Height        = 35;

        int fontSize = 18;
        int characterlimit = 15;
        // Runs on the created game object. The UISprite captured here is the one the click handler
        // tints.
        builder.AddSetting += gameObject =>{
            var label= gameObject.AddComponent<UILabel>();
            var boxCollider = gameObject.GetComponent<BoxCollider>();

            inputPrivateCodeBgSprite = gameObject.GetComponent<UISprite>();

            // NGUI needs a collider for the field to receive taps, so one is added at the
            // builder's size when it is missing. With Width 310 and Height 35 set above, the zero
            // fallbacks are skipped and the collider is 310x35.
            if(boxCollider == null) {
                // Fallback sizes: the width is text length times font size (for example, 10
                // characters at size 18 gives 180), and the height is one font size.
                if(builder.Width == 0) {
                    builder.Width = label.text.Length * fontSize;
                }

                if(builder.Height == 0) {
                    builder.Height = fontSize;
                }
                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }

            // The text label draws one level above the box background (inputLabel 3 over inputBg
            // 2). It is single-line and clamped so long input stays inside the box.
            label.depth     =  (int)Depth.inputLabel;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width      = builder.Width;
            label.height     = builder.Height;
            label.fontSize   = fontSize;
            label.fontStyle  = FontStyle.Normal;
            label.color      = Color.black;
            label.effectColor= Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment  = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            var input = gameObject.AddComponent<UIInput>();

            input.label              = label;
            input.value              = string.Empty;
            input.inputType          = UIInput.InputType.Standard;
            input.validation         = UIInput.Validation.Alphanumeric;
            input.onReturnKey        = UIInput.OnReturnKey.Submit;
            input.characterLimit     = characterlimit;
            input.activeTextColor    = Color.black;
            input.caretColor         = Color.black;
            input.label.color        = Color.black;
            input.label.width        = builder.Width;
            input.label.maxLineCount = 1;

            #pragma warning disable 0168
            // EventDelegate.Set replaces any existing onChange handlers. Each change therefore
            // only copies the value into inputPrivateCode, which feeds the modify button's enabled
            // check and its click handler.
            EventDelegate.Set(input.onChange, delegate(){
                inputPrivateCode     = input.value;
            });
            #pragma warning restore 0168
        };

        return builder;
    }

    //===================================
    //          ポップアップ説明文
    //===================================
    private static IVFGameObjectBuilder CreateModifyPasswordBodyLabelBuilder() {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            Message       = Message.InputPasswordBody,
            LocalPosition = new VFPosition(0f, 20f, 0f),
            Height        = 50,
            Width         = 375,
            Alignment     = NGUIText.Alignment.Center,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 15,
        };
    }
    //===================================
    //        パスワード入力エリア
    //===================================
    private static IVFGameObjectBuilder CreateInputPasswordTitleLabelBuilder() {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            Message       = Message.InputPasswordModifyTitle,
            LocalPosition = new VFPosition(-49f, -10f, 0f),
            Height        = 50,
            Width         = 200,
            Alignment     = NGUIText.Alignment.Left,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 15,
        };
    }


    /// <summary>
    /// Built the same way as the private code box but placed at y -36. It is a Password-type field
    /// (text is masked) with a 24-character limit and no validation rule, and its label is narrowed
    /// to 270 inside the 310-wide box.
    /// </summary>
    private static IVFGameObjectBuilder CreateInputPasswordBuilder() {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, -36f, 0f);
        builder.NameAndDepth  = Depth.inputBg;
        builder.Sprite        = HelpAndSettingAtlas.TextBox;
        builder.SpriteType    = UIBasicSprite.Type.Sliced;
        builder.Width         = 310;
        builder.Height        = 35;

        int fontSize = 18;
        int characterlimit = 24;
        builder.AddSetting += gameObject =>{
            var label= gameObject.AddComponent<UILabel>();
            var boxCollider = gameObject.GetComponent<BoxCollider>();

            inputPasswordBgSprite = gameObject.GetComponent<UISprite>();
            if(boxCollider == null) {
                if(builder.Width == 0) {
                    builder.Width = label.text.Length * fontSize;
                }

                if(builder.Height == 0) {
                    builder.Height = fontSize;
                }
                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }
            label.depth     =  (int)Depth.inputLabel;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width      = builder.Width;
            label.height     = builder.Height;
            label.fontSize   = fontSize;
            label.fontStyle  = FontStyle.Normal;
            label.color      = Color.black;
            label.effectColor= Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment  = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            var input = gameObject.AddComponent<UIInput>();

            input.label              = label;
            input.value              = string.Empty;
            input.inputType          = UIInput.InputType.Password;
            input.onReturnKey        = UIInput.OnReturnKey.Submit;
            input.characterLimit     = characterlimit;
            input.activeTextColor    = Color.black;
            input.caretColor         = Color.black;
            input.label.color        = Color.black;
            input.label.width        = 270;
            input.label.maxLineCount = 1;

            #pragma warning disable 0168
            // Copies each change into inputPassword for the enabled check and the click handler.
            EventDelegate.Set(input.onChange, delegate(){
                inputPassword      = input.value;
            });
            #pragma warning restore 0168
        };

        return builder;
    }

     /// <summary>
     /// Title label for a confirm-password field, placed at y -52.
     /// </summary>
     private static IVFGameObjectBuilder CreateInputConfirmPasswordTitleLabelBuilder() {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            Message       = Message.InputConfirmPasswordTitle,
            LocalPosition = new VFPosition(-50f, -52f, 0f),
            Height        = 50,
            Width         = 200,
            Alignment     = NGUIText.Alignment.Left,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 16,
        };
    }

    /// <summary>
    /// Confirm-password box at y -80. It is built like the password box but with font size 16, and
    /// its changes go to inputConfirmPassword.
    /// </summary>
    private static IVFGameObjectBuilder CreateInputConfirmPasswordBuilder(){
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, -80f, 0f);
        builder.NameAndDepth  = Depth.inputBg;
        builder.Sprite        = HelpAndSettingAtlas.TextBox;
        builder.SpriteType    = UIBasicSprite.Type.Sliced;
        builder.Width         = 310;
        builder.Height        = 35;

        int fontSize = 16;
        int characterlimit = 24;

        builder.AddSetting += gameObject =>{
            var label= gameObject.AddComponent<UILabel>();
            var boxCollider = gameObject.GetComponent<BoxCollider>();

            if(boxCollider == null) {
                if(builder.Width == 0) {
                    builder.Width = label.text.Length * fontSize;
                }

                if(builder.Height == 0) {
                    builder.Height = fontSize;
                }
                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }

            label.depth     =  (int)Depth.inputLabel;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width      = builder.Width;
            label.height     = builder.Height;
            label.fontSize   = fontSize;
            label.fontStyle  = FontStyle.Normal;
            label.color      = Color.black;
            label.effectColor= Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment  = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            var input = gameObject.AddComponent<UIInput>();

            input.label              = label;
            input.value              = string.Empty;
            input.inputType          = UIInput.InputType.Password;
            input.onReturnKey        = UIInput.OnReturnKey.Submit;
            input.characterLimit     = characterlimit;
            input.activeTextColor    = Color.black;
            input.caretColor         = Color.black;
            input.label.color        = Color.black;
            input.label.width        = 270;
            input.label.maxLineCount = 1;

            #pragma warning disable 0168
            EventDelegate.Set(input.onChange, delegate(){
                inputConfirmPassword = input.value;
            });
            #pragma warning restore 0168
        };
        return builder;

    }
    //===================================
    //      入力説明文・エラー表示文
    //===================================
    private static IVFGameObjectBuilder CreateRegistAttentionLabelBuilder() {
        // Small 10-point hint placed beside the private code title, at y 110 against the title's
        // 113.
        return new VFLabelBuilder(){
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = new VFPosition(44f, 110f, 0f),
            Message       = Message.InputPrivateCodeAttention,
            Height        = 25,
            Width         = 200,
            Alignment     = NGUIText.Alignment.Left,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 10,
        };
    }

    private static IVFGameObjectBuilder CreatePasswordRegistAttentionLabelBuilder() {
        // Password counterpart of the hint above, at y -12 beside the password title at -10.
        return new VFLabelBuilder(){
            NameAndDepth  = PopupDepth.Label,
            Message       = Message.InputPasswordAttention,
            LocalPosition = new VFPosition(44f, -12f, 0f),
            Height        = 25,
            Width         = 200,
            Alignment     = NGUIText.Alignment.Left,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            FontSize      = 10,
        };
    }
    //===================================
    //            下部ボタンエリア
    //===================================
    private static IVFGameObjectBuilder CreateModifyButtonBuilder() {
        // Main action button. It is enabled only while both fields hold text, and its click runs
        // the check request that decides between showing errors and moving on to the confirm
        // popup.
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = PopupDepth.OtherButton;
        builder.Sprite       = HelpAndSettingAtlas.TransferButtonOn;
        builder.DisableSprite= HelpAndSettingAtlas.TransferButtonOff;
        builder.Disabled     = Color.white;
        builder.LocalPosition= new VFPosition(5f, -140f, 0f);
        builder.SpriteType   = UIBasicSprite.Type.Sliced;
        builder.Width        = 250;
        builder.Height       = 68;
        builder.Children.Add(CreateRegistButtonLabelBuilder());
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        // Example: code "abc12" with an empty password returns false, so the button shows its
        // disabled sprite. Once a password character is typed, both fields are non-empty and this
        // returns true.
        builder.IsEnabled += (() => {
            if (string.IsNullOrEmpty(inputPrivateCode) || string.IsNullOrEmpty(inputPassword)) {
                return false;
            }
            return true;
        });
        builder.OnClick += () => {
            // The entered values are written to the session transfer object before the check
            // request is created and executed.
            SessionManager.Transfer.private_code = inputPrivateCode;
            SessionManager.Transfer.password = inputPassword;

            // The callback checks the two fields independently, so one click can show errors on
            // both. isError records whether either field failed.
            new CheckUserTransferInfoDao(dto => {
                bool isError = false;

                // Local checks come first. The server's validity flag in dto is consulted for a
                // field only when that field's local check returns NONE.
                privateCodeErrorType =
                    DataTransferErrorDisplayBuildHelper.GetPrivateCodeErrorType(inputPrivateCode, userPrivateCode);
                passwordErrorType =
                    DataTransferErrorDisplayBuildHelper.GetPasswordErrorType(inputPassword);

                if (privateCodeErrorType != DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE) {
                    isError = true;
                    inputPrivateCodeBgSprite.color = "#ffcccc".HexToColor();
                    // If no label is shown, one is created with the message for the type just set.
                    // If one is already shown, it is asked to go, and its AfterDestroy rebuilds it
                    // with the new type's message, because a label's message is fixed when its
                    // builder is made.
                    if (privateCodeErrorObj == null) {
                        CreatePrivateCodeErrorDetailLabelBuilder(
                            new VFPosition(0f, 50f, 0f)).Create(BaseObj);
                    } else {
                        isPrivateCodeErrorDestroy = true;
                        privateCodeErrorObj = null;
                    }

                } else if(!dto.is_valid_private_code) {
                    isError = true;
                    inputPrivateCodeBgSprite.color = "#ffcccc".HexToColor();
                    // A code that passes the local checks but is rejected by the server is
                    // reported as DUPLICATE, and that type picks the message of the label built
                    // below.
                    privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.DUPLICATE;
                    if (privateCodeErrorObj == null) {
                        CreatePrivateCodeErrorDetailLabelBuilder(
                            new VFPosition(0f, 50f, 0f)).Create(BaseObj);
                    } else {
                        isPrivateCodeErrorDestroy = true;
                        privateCodeErrorObj = null;
                    }
                } else {
                    // Valid: the box returns to white and any shown label is asked to go. Because
                    // the type is NONE, its AfterDestroy does not rebuild the label.
                    inputPrivateCodeBgSprite.color = Color.white;
                    isPrivateCodeErrorDestroy = true;
                    privateCodeErrorObj = null;
                }

                // The password follows the same pattern, with its error label at y -72 below the
                // password box.
                if (passwordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE) {
                    isError = true;
                    inputPasswordBgSprite.color = "#ffcccc".HexToColor();
                    if (passwordErrorObj == null) {
                        CreatePasswordErrorDetailLabelBuilder(
                            new VFPosition(0f, -72f, 0f)).Create(BaseObj);
                    } else {
                        isPasswordErrorDestroy = true;
                        passwordErrorObj = null;
                    }
                } else if(!dto.is_valid_password) {
                    isError = true;
                    inputPasswordBgSprite.color = "#ffcccc".HexToColor();
                    // A password that passes the local checks but is rejected by the server is
                    // reported as INCORRECT.
                    passwordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.INCORRECT;
                    if (passwordErrorObj == null){
                        CreatePasswordErrorDetailLabelBuilder(
                            new VFPosition(0f, -72f, 0f)).Create(BaseObj);
                    } else {
                        isPasswordErrorDestroy = true;
                        passwordErrorObj = null;
                    }
                } else {
                    inputPasswordBgSprite.color = Color.white;
                    isPasswordErrorDestroy = true;
                    passwordErrorObj = null;
                }

                // Any error keeps the popup open so the user can correct the marked fields.
                if (isError) {
                    return;
                }

                // Closes this popup and its mask, then opens the confirm popup with the entered
                // code and password for the PRIVATE_CODE flow.
                isDestroy = true;
                DataTransferModifyConfirmPopupBuildHelper.Initialize(
                    DataTransferDisplayType.PRIVATE_CODE, inputPrivateCode, inputPassword);

            }).Execute();
        };
        return builder;
    }

    /// <summary>
    /// Error label under the private code box. Its message comes from privateCodeErrorType when
    /// this builder is created, so callers set the type first. Once created, the label stays until
    /// isPrivateCodeErrorDestroy becomes true.
    /// </summary>
    private static VFLabelBuilder CreatePrivateCodeErrorDetailLabelBuilder(VFPosition pos) {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy     = () => isPrivateCodeErrorDestroy,
            AfterDestroy  = () => {
                // Clears the trigger so the next label's IsDestroy does not return true at once.
                // It then rebuilds the label at the same position while an error type is still
                // set, which is how a shown label is swapped for one with a new message.
                isPrivateCodeErrorDestroy = false;
                if (privateCodeErrorType != DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE) {
                    CreatePrivateCodeErrorDetailLabelBuilder(pos).Create(BaseObj);
                } else {
                    return;
                }
            },
            AddSetting = obj => privateCodeErrorObj = obj,
            Message       = DataTransferErrorDisplayBuildHelper.GetPrivateCodeErrorMessage(privateCodeErrorType),
            Height        = 25,
            Width         = 275,
            Font          = ResourceFont.MainFont,
            FontSize      = 11,
            MaxLine       = 8,
            Alignment     = NGUIText.Alignment.Left,
            FontColor     = Color.white
        };
    }

    /// <summary>
    /// Password counterpart of the private code error label, driven in the same way by
    /// isPasswordErrorDestroy, passwordErrorObj and passwordErrorType.
    /// </summary>
    private static VFLabelBuilder CreatePasswordErrorDetailLabelBuilder(VFPosition pos) {
        return new VFLabelBuilder() {
            NameAndDepth  = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy     = () => isPasswordErrorDestroy,
            AfterDestroy  = () => {
                // Clears the trigger before any rebuild so the new label is not removed
                // immediately, and rebuilds only while passwordErrorType is not NONE.
                isPasswordErrorDestroy = false;
                if (passwordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE) {
                    CreatePasswordErrorDetailLabelBuilder(pos).Create(BaseObj);
                } else {
                    return;
                }
            },
            AddSetting = obj => passwordErrorObj = obj,
            Message       = DataTransferErrorDisplayBuildHelper.GetPasswordErrorMessage(passwordErrorType),
            Height        = 25,
            Width         = 275,
            Font          = ResourceFont.MainFont,
            FontSize      = 11,
            MaxLine       = 8,
            Alignment     = NGUIText.Alignment.Left,
            FontColor     = Color.white
        };
    }

    /// <summary>
    /// Caption for the modify button, chosen from displayType. PASSWORD gives the password caption,
    /// while PRIVATE_CODE and any other value give the private code caption.
    /// </summary>
    private static IVFGameObjectBuilder CreateRegistButtonLabelBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.ButtonLabel;
        switch(displayType) {
            case DataTransferDisplayType.PRIVATE_CODE:
                builder.Message = Message.PrivateCodeModifyButton;
                break;
            case DataTransferDisplayType.PASSWORD:
                builder.Message = Message.PasswordModifyButton;
                break;
            default:
                builder.Message = Message.PrivateCodeModifyButton;
                break;
        }
        builder.Font         = ResourceFont.MainFont;
        builder.FontColor    = Color.white;
        builder.FontSize     = 20;
        builder.Width = 250;
        builder.Height = 68;
        return builder;
    }

    /// <summary>
    /// Close button. It takes down this popup and its mask through isDestroy.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder() {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth        = PopupDepth.OtherButton;
        builder.Sprite              = HelpAndSettingAtlas.CloseButton;
        builder.SpriteType          = UIBasicSprite.Type.Sliced;
        builder.Width               = 120;
        builder.Height              = 54;
        builder.Position            = new VFPosition(5f, -280f, 0f);
        builder.SE                  = ResourceSE.SE_02;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // After closing, requests the user's current private code and, when the response arrives,
        // reopens the main data transfer screen with that result.
        builder.OnClick += () => {isDestroy = true; new GetUserPrivateCodeDao(dto =>{
                DataTransferBuildHelper.Initialize(dto);}).Execute();};
        builder.Children.Add(CreateCloseButtonLabelBuilder());
        return builder;
    }

    /// <summary>
    /// Single-line caption shown inside the close button.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonLabelBuilder() {
        return new VFLabelBuilder(){
            NameAndDepth  = PopupDepth.ButtonLabel,
            Message       = Message.PopupCloseButtonLabel,
            Font          = ResourceFont.MainFont,
            FontColor     = Color.white,
            MaxLine       = 1,
            FontSize      = 20
        };
    }

}
