/*
 * Builds a password-change popup from builder objects and runs its validation flow, keeping all of
 * its state in static fields. Initialize resets that state and creates a popup panel plus a
 * full-screen mask panel, both of which close once the static IsDestroy becomes true. Each of the
 * three password boxes copies its text into a static string on every change, and the modify button
 * reads those strings to decide whether it is enabled. A click stores the current password in
 * SessionManager, runs CheckUserTransferInfoDao, then tints boxes and builds, rebuilds or removes
 * error labels from local checks and the server's is_valid_password. With no errors it closes the
 * popup and opens the confirmation popup; the close button instead reloads the transfer screen.
 */
using UnityEngine;
using LANNEZO.Core;

public static class DataTransferModifyPasswordPopupBuildHelper
{
    /// <summary>
    /// 深度
    /// </summary>
    enum Depth
    {
        /// <summary>
        /// 背景
        /// </summary>
        Background = 0,

        /// <summary>
        /// ラベル
        /// </summary>
        Label = 1,

        /// <summary>
        /// 入力枠背景
        /// </summary>
        inputBg = 2,

        /// <summary>
        /// 入力枠ラベル
        /// </summary>
        inputLabel = 3,

        /// <summary>
        /// ヒールのオブジェクト
        /// </summary>
        Charm = 4
    }

    /// <summary>
    /// Typed values, written only by the onChange callbacks of the matching input boxes and read by
    /// the modify button's IsEnabled and OnClick.
    /// </summary>
    static string inputCurrentPassword;
    static string inputNewPassword;
    static string inputConfirmPassword;
    /// <summary>
    /// Root object of the popup panel, captured in its AddSetting; error labels built after a click
    /// are created under it.
    /// </summary>
    static GameObject BaseObj;
    /// <summary>
    /// Private code given to Initialize, forwarded unchanged to the confirmation popup on success.
    /// </summary>
    static string userPrivateCode;
    /// <summary>
    /// When true, the displayed current-password error label's IsDestroy callback reports true; its
    /// AfterDestroy resets this flag to false.
    /// </summary>
    static bool isCurrentPasswordErrorDestroy;
    /// <summary>
    /// Same role as the flag above, for the error label under the new and confirmation boxes.
    /// </summary>
    public static bool isNewPasswordErrorDestroy;
    /// <summary>
    /// Error label currently shown, set through the label's AddSetting; null means the next error
    /// creates a new label instead of refreshing one.
    /// </summary>
    static GameObject currentPasswordErrorObj;
    static GameObject newPasswordErrorObj;
    /// <summary>
    /// Error type at the last click; read when an error label's Message is built and in
    /// AfterDestroy to decide whether a fresh label replaces the destroyed one.
    /// </summary>
    static DataTransferErrorDisplayBuildHelper.PasswordError currentPasswordErrorType;
    static DataTransferErrorDisplayBuildHelper.PasswordError newPasswordErrorType;
    /// <summary>
    /// Background sprites of the three input boxes, captured when each box is built so the click
    /// handler can tint them; they are null from Initialize until then.
    /// </summary>
    static UISprite inputCurrentPasswordBgSprite;
    static UISprite inputNewPasswordBgSprite;
    static UISprite inputNewConfirmPasswordBgSprite;
    /// <summary>
    /// Polled by both panels through IsDestroy callbacks; setting it to true closes the popup and
    /// the mask together.
    /// </summary>
    static bool IsDestroy = false;

    /// <summary>
    /// 表示する際に必要な情報を初期化
    /// </summary>
    public static void Initialize(string privateCode)
    {
        // All state is reset before any Create call, because the builders and callbacks created
        // below read these statics.
        userPrivateCode = privateCode;
        IsDestroy = false;
        inputCurrentPassword = string.Empty;
        inputNewPassword = string.Empty;
        inputConfirmPassword = string.Empty;
        inputCurrentPasswordBgSprite = null;
        inputNewPasswordBgSprite = null;
        inputNewConfirmPasswordBgSprite = null;
        isCurrentPasswordErrorDestroy = false;
        isNewPasswordErrorDestroy = false;
        currentPasswordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.NONE;
        newPasswordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.NONE;

        //モーダルウィンドウを表示する
        CreatePanel().Create();  //パスワード変更のパネル
        // The mask panel is given the same IsDestroy source as the popup panel, so it closes
        // whenever the popup does.
        CreateMaskPanelBuilder().Create(); //背景
    }
    /// <summary>
    /// パスワード変更のパネルの作成。
    /// </summary>
    /// <returns></returns>
    static IVFPanelBuilder CreatePanel()
    {


        // Children are built in this list order; the charm uses this file's own Depth enum (Charm
        // = 4), while the other children use PopupDepth or explicit values.
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
            Animation = new PopupAnimation(),
            IsDestroy = () => IsDestroy,
            AddSetting = obj =>
            {
                // Captured so that error labels can be attached to this panel later, long after
                // Initialize has returned.
                BaseObj = obj;
            },
            Children =
            {
                CreateBackgroundBuilder(), //背景
                CreateTitleLineBuilder(),  //タイトルの線
                CreateTitleLabelBuilder(), //パスワード変更のタイトル
                CreateModifyBodyLabelBuilder(), //説明文
                CreateInputCurrentPasswordTitleLabelBuilder(),//現在のパスワードラベル
                CreateInputCurrentPassowordBuilder(),//現在のパスワード入力枠
                CreateModifyPasswordBodyLabelBuilder(),//新しいパスワード入力テキスト
                CreateInputNewPasswordTitleLabelBuilder(),//新規パスワードラベル
                CreateInputNewPasswordBuilder(), //新規パスワード枠
                CreateRegistAttentionLabelBuilder(),//パスワード添え書き
                CreatePasswordRegistAttentionLabelBuilder(),//パスワード添え書き
                CreateInputConfirmPasswordTitleLabelBuilder(),//確認用パスワードラベル
                CreateInputConfirmPasswordBuilder(), //確認用パスワード枠
                CreateModifyButtonBuilder(), //OKボタン
                CreateCloseButtonBuilder(),  //閉じるボタン
                CreateCharmRightBuilder(new VFPosition(135, 213, 0)), //ハイヒール
            },
        };
    }

    /// <summary>
    /// マスクのパネルを作成
    /// </summary>
    /// <returns></returns>
    static IVFPanelBuilder CreateMaskPanelBuilder()
    {
        // Panel holding only the mask sprite, placed at NewPanelDepth.PopupBase rather than
        // PopupControl.
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = NewPanelDepth.PopupBase;

        builder.Children.Add(CreateMaskBuilder());

        // Added with += on a freshly created builder, reading the same IsDestroy flag as the popup
        // panel.
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }
    /// <summary>
    /// マスクを作成
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Sized from ScreenUtil's mask dimensions and sliced, so the single sprite stretches to
        // cover that area.
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Mask,

            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,

            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };

    }

    /// <summary>
    /// 背景のビルダーを作成。
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Background,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.BgPopupMiddle,
        };
    }

    /// <summary>
    /// ハイヒールを作成。
    /// </summary>
    /// <returns></returns>
    static VFGameObjectBuilder CreateCharmRightBuilder(VFPosition position)
    {
        // The constructor callback runs on the built object and moves the widget's pivot to its
        // top edge, so the given position places the top of the high-heel sprite.
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            // Depth.Charm is the highest value in this file's Depth enum, one above inputLabel.
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelRight,
            Position = position,
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// パスワード変更のタイトルを作成
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        // Sets Name and a numeric Depth of 4 directly instead of NameAndDepth, left-aligned in a
        // 200-wide box at y 220, above the title line at y 200.
        return new VFLabelBuilder()
        {
            Name = "Title",
            Depth = 4,
            LocalPosition = new VFPosition(4, 220, 0f),
            Message = Message.ModifyPasswordPopupTitle,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = Color.white,
            Width = 200,
            Height = 30,
            Alignment = NGUIText.Alignment.Left,
        };
    }

    /// <summary>
    /// タイトルラインを作成
    /// </summary>
    /// <returns></returns>
    public static IVFGameObjectBuilder CreateTitleLineBuilder()
    {

        // Width 310 matches the width of the three input boxes below it.
        return new VFGameObjectBuilder
        {

            NameAndDepth = PopupDepth.Line,
            LocalPosition = new VFPosition(0, 200, 0f), //枠の改修により枠が伸びたため修正
            Sprite = HelpAndSettingAtlas.TransferPopupLine,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 310,
        };
    }

    /// <summary>
    /// 説明文を作成。
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateModifyBodyLabelBuilder()
    {
        // Centered text in a 375-wide box at y 166, between the title line (y 200) and the
        // current-password label (y 135).
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 166, 0), //枠の改修により少し変更
            Message = Message.InputPasswordBody,
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16,
        };
    }

    /// <summary>
    /// 入力枠の文の作り
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateInputCurrentPasswordTitleLabelBuilder()
    {
        // Left-aligned caption at y 135, placed above the current-password box at y 110.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPasswordModifyTitle,
            LocalPosition = new VFPosition(-90, 135, 0), //枠の改修により値に少し変更
            Height = 50,
            Width = 125,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 15,
        };
    }

    /// <summary>
    /// 入力枠の矩形を作成する
    /// </summary>
    static IVFGameObjectBuilder CreateInputCurrentPassowordBuilder()
    {
        // Text box whose UILabel and UIInput are added in AddSetting after the sprite object
        // exists; the explicit 310×35 size is also used for the collider and label.
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, 110, 0); //枠の改修により値を少し変更
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 310;
        builder.Height = 35;

        // Used both as the label's font size and as the fallback height and per-character width
        // when no size is set.
        var fontSize = 18;
        var characterlimit = 24;

        builder.AddSetting += (gameObject) =>
        {
            //UILabelの追加
            var label = gameObject.AddComponent<UILabel>();

            // A collider is added only if the object has none; the fallbacks apply only to a zero
            // size, so with 310×35 set above they do not run. For example, Width 0 and 10
            // characters of text would give 10 × 18 = 180.
            var boxCollider = gameObject.GetComponent<BoxCollider>();
            // Saved so the click handler can tint this box pink on error and back to white once it
            // is valid.
            inputCurrentPasswordBgSprite = gameObject.GetComponent<UISprite>();
            if (boxCollider == null)
            {
                if (builder.Width == 0)
                {
                    builder.Width = label.text.Length * fontSize;
                }
                if (builder.Height == 0)
                {
                    builder.Height = fontSize;
                }
                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }

            // Depth 3 puts the text above the box sprite, matching inputLabel (3) over inputBg (2)
            // in the Depth enum.
            label.depth = 3;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            // This width is set again to 270 below through input.label, which is this same label,
            // so the text keeps 20 units of margin on each side inside the 310-wide box.
            label.width = builder.Width;
            label.height = builder.Height;
            label.fontSize = fontSize;
            label.fontStyle = FontStyle.Normal;
            label.color = Color.black;
            label.effectColor = Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            //UIInputの追加、設定
            var input = gameObject.AddComponent<UIInput>();
            input.label = label;
            // Starting empty keeps the box consistent with inputCurrentPassword, which Initialize
            // sets to an empty string.
            input.value = string.Empty;
            // Password input type masks the typed characters; characterLimit caps the text at 24.
            input.inputType = UIInput.InputType.Password;
            input.onReturnKey = UIInput.OnReturnKey.Submit;
            input.characterLimit = characterlimit;
            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            input.label.width = 270;
            input.label.maxLineCount = 1;
            // EventDelegate.Set replaces any existing onChange handlers; every edit copies the
            // text to the static string that the button's IsEnabled and OnClick read.
            EventDelegate.Set(input.onChange, new EventDelegate.Callback(() =>
            {
                inputCurrentPassword = input.value;
            }));

        };
        return builder;
    }

    /// <summary>
    /// 新規パスワードボディラベルを作る
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateModifyPasswordBodyLabelBuilder()
    {


        // Centered text at y 40, introducing the new-password section below the current-password
        // box.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputNewPasswordBody,
            LocalPosition = new VFPosition(2, 40, 0), //枠の改修により値を少し変更
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16,
        };

    }

    /// <summary>
    /// 新規パスワード入力ボディラベルを作る
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateInputNewPasswordTitleLabelBuilder()
    {
        // Caption at y 16 for the new-password box at y -10.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPasswordModifyTitle,
            LocalPosition = new VFPosition(-50, 16, 0), //枠の改修により値少し変更
            Height = 125,
            Width = 200,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 15,
        };
    }

    /// <summary>
    /// 新いパスワード枠を作る。
    /// </summary>
    static IVFGameObjectBuilder CreateInputNewPasswordBuilder()
    {

        // Same construction as the current-password box, placed at y -10, storing its sprite in
        // inputNewPasswordBgSprite.
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, -10, 0); //枠の改修により値を少し変更
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 310;
        builder.Height = 35;

        var fontSize = 18;
        var characterlimit = 24;

        // The steps match the current-password box: the collider is added only if missing, the
        // label is sized to the box and then narrowed to 270, and the input is masked and limited
        // to 24 characters.
        builder.AddSetting += (gameObject) =>
        {
            //UILabelの追加
            var label = gameObject.AddComponent<UILabel>();

            var boxCollider = gameObject.GetComponent<BoxCollider>();
            // Tinted together with the confirmation box whenever the new-password check fails.
            inputNewPasswordBgSprite = gameObject.GetComponent<UISprite>();
            if (boxCollider == null)
            {
                if (builder.Width == 0)
                {
                    builder.Width = label.text.Length * fontSize;
                }
                if (builder.Height == 0)
                {
                    builder.Height = fontSize;
                }
                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }

            label.depth = 3;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width = builder.Width;
            label.height = builder.Height;
            label.fontSize = fontSize;
            label.fontStyle = FontStyle.Normal;
            label.color = Color.black;
            label.effectColor = Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            //UIInputの追加、設定
            var input = gameObject.AddComponent<UIInput>();
            input.label = label;
            input.value = string.Empty;
            input.inputType = UIInput.InputType.Password;
            input.onReturnKey = UIInput.OnReturnKey.Submit;
            input.characterLimit = characterlimit;
            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            input.label.width = 270;
            input.label.maxLineCount = 1;
            // Keeps inputNewPassword in step with the box; this value is what the confirmation
            // popup receives on success.
            EventDelegate.Set(input.onChange, new EventDelegate.Callback(() =>
            {
                inputNewPassword = input.value;
            }));

        };

        return builder;
    }

    /// <summary>
    /// 確認用パスワードの入力ラベルを作る。
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateInputConfirmPasswordTitleLabelBuilder()
    {
        // Caption at y -52 for the confirmation box at y -80.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputConfirmPasswordModifyTitle,
            LocalPosition = new VFPosition(-50, -52, 0), //枠の改修により値を少し変更
            Height = 50,
            Width = 200,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 15,
        };
    }

    /// <summary>
    /// 確認用パスワード入力を作る。
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateInputConfirmPasswordBuilder()
    {
        // Third copy of the text-box construction, at y -80, storing its sprite in
        // inputNewConfirmPasswordBgSprite.
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, -80, 0); //枠の改修により値を少し変更
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 310;
        builder.Height = 35;

        var fontSize = 18;
        var characterlimit = 24;

        // Same setup as the other two boxes; only the static fields it writes to differ.
        builder.AddSetting += (gameObject) =>
        {
            //UILabelの追加
            var label = gameObject.AddComponent<UILabel>();

            var boxCollider = gameObject.GetComponent<BoxCollider>();
            inputNewConfirmPasswordBgSprite = gameObject.GetComponent<UISprite>();
            if (boxCollider == null)
            {
                if (builder.Width == 0)
                {
                    builder.Width = label.text.Length * fontSize;
                }
                if (builder.Height == 0)
                {
                    builder.Height = fontSize;
                }
                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }

            label.depth = 3;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width = builder.Width;
            label.height = builder.Height;
            label.fontSize = fontSize;
            label.fontStyle = FontStyle.Normal;
            label.color = Color.black;
            label.effectColor = Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            //UIInputの追加、設定
            var input = gameObject.AddComponent<UIInput>();
            input.label = label;
            input.value = string.Empty;
            input.inputType = UIInput.InputType.Password;
            input.onReturnKey = UIInput.OnReturnKey.Submit;
            input.characterLimit = characterlimit;
            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            input.label.width = 270;
            input.label.maxLineCount = 1;
            // Keeps inputConfirmPassword current; the click handler passes it with
            // inputNewPassword to one shared error check.
            EventDelegate.Set(input.onChange, new EventDelegate.Callback(() =>
            {
                inputConfirmPassword = input.value;
            }));

        };

        return builder;
    }

    /// <summary>
    /// 添え書きを作る。
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateRegistAttentionLabelBuilder()
    {
        // Small note at (44, 133), to the right of the current-password caption.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(44, 133, 0), //説明文下に注意文作成
            Message = Message.InputPasswordAttention,
            Height = 25,
            Width = 200,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 10,
        };
    }

    /// <summary>
    /// 添え書きを作る。
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreatePasswordRegistAttentionLabelBuilder()
    {
        // Same message as the note above, placed at (44, 13) beside the new-password caption.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPasswordAttention,
            LocalPosition = new VFPosition(44, 13, 0), //ヒール固定により値を少し変更
            Height = 25,
            Width = 200,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 10,
        };
    }
    /// <summary>
    /// パスワード変更ボタンのビルダーを新規作成。
    /// </summary>
    static IVFGameObjectBuilder CreateModifyButtonBuilder()
    {
        // The DisableSprite is shown while IsEnabled returns false, with Disabled set to white.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = PopupDepth.OtherButton,
            Sprite = HelpAndSettingAtlas.TransferButtonOn,
            DisableSprite = HelpAndSettingAtlas.TransferButtonOff,
            Disabled = Color.white,
            LocalPosition = new VFPosition(5.0f, -180, 0f), //枠の色替やヒール固定により値を少し変更
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 250,
            Height = 68
        };

        // The label child is 250×68, the same size as the button.
        builder.Children.Add(CreateRegistButtonLabelBuilder());

        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Returns true only when all three static strings are non-empty; they are updated on every
        // keystroke, so the result follows the current contents of the boxes.
        builder.IsEnabled += () =>
        {
            //現在のパスワード入力欄、新しいパスワード入力欄に入力が無い場合ボタンを押せなくする
            if (string.IsNullOrEmpty(inputCurrentPassword) || string.IsNullOrEmpty(inputNewPassword) || string.IsNullOrEmpty(inputConfirmPassword))
            {
                return false;
            }
            return true;
        };
        //ボタンを押したとの処理
        builder.OnClick += () =>
        {
            //SessionManagerに入力された現在のパスワードを入れる
            SessionManager.Transfer.private_code = string.Empty;
            // Both SessionManager.Transfer fields are set before the DAO below executes.
            SessionManager.Transfer.password = inputCurrentPassword;
            //引き継ぎ情報を取りに行く
            new CheckUserTransferInfoDao(dto =>
            {
                // Collects failures from both checks, so one click can flag the current and new
                // password fields together before deciding whether to continue.
                bool Error = false;
                // The local format check runs first; the server's is_valid_password is only
                // consulted in the else-if branch, when the format is acceptable.
                currentPasswordErrorType = DataTransferErrorDisplayBuildHelper.GetPasswordErrorType(inputCurrentPassword);
                // One error type covers both the new and the confirmation value, so both boxes are
                // tinted together.
                newPasswordErrorType = DataTransferErrorDisplayBuildHelper.GetPasswordErrorType(inputNewPassword, inputConfirmPassword);

                if (currentPasswordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
                {
                    Error = true;

                    //入力欄の背景色を変更する
                    inputCurrentPasswordBgSprite.color = "#ffcccc".HexToColor();
                    //エラー文を表示する ※
                    if (currentPasswordErrorObj == null)
                    {
                        // Placed at y 70, between the current-password box (y 110) and the
                        // new-password text (y 40).
                        CreateCurrentPasswordErrorDetailLabelBuilder(new VFPosition(0, 70, 0)).Create(BaseObj);
                    }
                    else
                    {
                        // An existing label cannot change its message, which is fixed when it is
                        // built, so it is marked for destruction; its AfterDestroy then builds a
                        // fresh label from the error type just stored.
                        isCurrentPasswordErrorDestroy = true;
                        currentPasswordErrorObj = null;
                    }
                }
                else if (!dto.is_valid_password)
                {
                    Error = true;
                    //入力欄の背景色を変更する
                    inputCurrentPasswordBgSprite.color = "#ffcccc".HexToColor();
                    // Set before any label is built or rebuilt, because the label reads this type
                    // for its message. For example, with a valid format and is_valid_password
                    // false, an existing label is destroyed and rebuilt with the INCORRECT
                    // message.
                    currentPasswordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.INCORRECT;
                    //エラー文を表示する ※
                    if (currentPasswordErrorObj == null)
                    {
                        CreateCurrentPasswordErrorDetailLabelBuilder(new VFPosition(0, 70, 0)).Create(BaseObj);
                    }
                    else
                    {
                        isCurrentPasswordErrorDestroy = true;
                        currentPasswordErrorObj = null;
                    }
                }
                else
                {
                    // Valid entry: the white tint is restored and any label is destroyed, and
                    // AfterDestroy builds no new label because the type is NONE.
                    inputCurrentPasswordBgSprite.color = Color.white;
                    isCurrentPasswordErrorDestroy = true;
                    currentPasswordErrorObj = null;
                }

                if (newPasswordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
                {
                    Error = true;
                    //入力欄の背景色を変更する
                    inputNewPasswordBgSprite.color = "#ffcccc".HexToColor();
                    inputNewConfirmPasswordBgSprite.color = "#ffcccc".HexToColor();
                    //エラー文を表示する ※
                    if (newPasswordErrorObj == null)
                    {
                        // Placed at y -120, between the confirmation box (y -80) and the modify
                        // button (y -180).
                        CreateNewPasswordErrorDetailLabelBuilder(new VFPosition(0, -120, 0)).Create(BaseObj);
                    }
                    else
                    {
                        isNewPasswordErrorDestroy = true;
                        newPasswordErrorObj = null;

                    }


                }
                else
                {
                    inputNewPasswordBgSprite.color = Color.white;
                    inputNewConfirmPasswordBgSprite.color = Color.white;
                    // With the type NONE, the AfterDestroy of any existing new-password label
                    // removes it without rebuilding.
                    isNewPasswordErrorDestroy = true;
                    newPasswordErrorObj = null;

                }

                // Any error keeps the popup open with its tints and labels; otherwise IsDestroy
                // closes both panels and the confirmation popup receives the private code and new
                // password.
                if (Error)
                {
                    return;
                }
                //不正が無ければ現在画面を閉じる
                IsDestroy = true;
                //確認画面表示
                DataTransferModifyConfirmPopupBuildHelper.Initialize(DataTransferDisplayType.PASSWORD, userPrivateCode, inputNewPassword);
            }).Execute();
        };

        return builder;
    }

    /// <summary>
    /// 次へボタンのラベル
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateRegistButtonLabelBuilder()
    {
        // Caption sized to the full 250×68 button so it centers on it.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.ButtonLabel,
            Message = Message.PasswordModifyButton,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 20,
            Width = 250,
            Height = 68
        };
    }

    /// <summary>
    /// 閉じるボタンの作成
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        // Uses Position rather than LocalPosition, at y -280 below the modify button, and plays
        // SE_02 when pressed.
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = PopupDepth.OtherButton;
        builder.Sprite = HelpAndSettingAtlas.CloseButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 120;
        builder.Height = 54;
        builder.Position = new VFPosition(5.0f, -280, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // Closes both panels at once, before the request below finishes; the transfer screen
            // is then rebuilt from the fetched data.
            IsDestroy = true;
            new GetUserPrivateCodeDao(dto =>
            {
                DataTransferBuildHelper.Initialize(dto);
            }).Execute();
        };
        builder.Children.Add(CreateCloseButtonLabelBuilder());
        return builder;
    }

    /// <summary>
    /// 閉じるボタンのテキスト
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateCloseButtonLabelBuilder()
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

    /// <summary>
    /// 現在入力値のエラー文表示
    /// </summary>
    /// <returns></returns>
    static VFLabelBuilder CreateCurrentPasswordErrorDetailLabelBuilder(VFPosition pos)
    {
        // Message is computed from currentPasswordErrorType when this builder is created, so the
        // type must be stored before this call.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = () => isCurrentPasswordErrorDestroy,
            AfterDestroy = () =>
            {
                // The flag is reset first, so the label built next is not destroyed straight away
                // by the same flag.
                isCurrentPasswordErrorDestroy = false;
                if (currentPasswordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
                {
                    // Rebuilds at the same position under BaseObj with the stored type, which
                    // replaces the old message with the current one.
                    CreateCurrentPasswordErrorDetailLabelBuilder(pos).Create(BaseObj);
                }
            },
            AddSetting = obj =>
            {
                // Marks the label as displayed, so the next error refreshes it instead of creating
                // a second one.
                currentPasswordErrorObj = obj;
            },
            Message = DataTransferErrorDisplayBuildHelper.GetPasswordErrorMessage(currentPasswordErrorType),
            Height = 25,
            Width = 275,
            Font = ResourceFont.MainFont,
            FontSize = 11,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white,
        };
    }

    /// <summary>
    /// 新しいパスワード入力値のエラー文表示
    /// </summary>
    /// <returns></returns>
    static VFLabelBuilder CreateNewPasswordErrorDetailLabelBuilder(VFPosition pos)
    {
        // Same lifecycle as the current-password error label, driven by isNewPasswordErrorDestroy
        // and newPasswordErrorType.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = () => isNewPasswordErrorDestroy,
            AfterDestroy = () =>
            {
                // Reset before any rebuild, so the replacement label stays until the next click
                // raises the flag again.
                isNewPasswordErrorDestroy = false;
                if (newPasswordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
                {
                    // Rebuilt only while an error remains; with the type NONE the label simply
                    // disappears.
                    CreateNewPasswordErrorDetailLabelBuilder(pos).Create(BaseObj);
                }
            },
            AddSetting = obj =>
            {
                newPasswordErrorObj = obj;
            },
            Message = DataTransferErrorDisplayBuildHelper.GetPasswordErrorMessage(newPasswordErrorType),
            Height = 25,
            Width = 275,
            Font = ResourceFont.MainFont,
            FontSize = 11,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white,
        };
    }
}
