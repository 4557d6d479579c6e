using System;
using UnityEngine;
using LANNEZO.Core;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public static class DataTransferRestoreFormBuildHelper
{
    /// <summary>
    /// Latest text of the password field, written by its onChange handler. Initialize resets it to
    /// empty, so the transfer button stays disabled until the user types something.
    /// </summary>
    private static string inputPassword = null;

    /// <summary>
    /// Latest text of the private code field, written by its onChange handler. It is read by the
    /// button's IsEnabled check and sent in its click.
    /// </summary>
    private static string inputPrivateCode = null;

    // フォーム破棄フラグ
    private static bool IsDestroy = false;

    // スクロールバーのメイン
    static GameObject ScrollObject;

    // スクロールバー
    private static GameObject ScrollbarPrefabObject;

    /// <summary>
    /// DTO from Initialize, passed unchanged to GoogleInputPasswardPopupBuildHelper.Init when the
    /// Google button is clicked.
    /// </summary>
    private static CheckUserPasswordDto checkUserPasswordDto = null;

    /// <summary>
    /// Private code taken from the DTO in Initialize, passed with the typed code to
    /// GetPrivateCodeErrorType.
    /// </summary>
    private static string userPrivateCode;

    // エラー系の変数定義
    // 非同期処理でエラーを表出させる為の判定
    private static bool isPrivateCodeErrorDestroy = false;
    /// <summary>
    /// Set to true to have the current password error label removed. That label's AfterDestroy sets
    /// it back to false, so the next label built is not removed at once.
    /// </summary>
    public static bool isPasswordErrorDestroy = false;

    // エラー文言を出す為のオブジェクト 重複表示を回避する為
    private static GameObject privateCodeErrorObj;
    /// <summary>
    /// Error label objects currently shown, set in each label's AddSetting. Null means no label is
    /// tracked, so a click creates one; non-null means one exists and has to be removed and rebuilt
    /// instead.
    /// </summary>
    private static GameObject passwordErrorObj;

    // エラータイプのデフォルト宣言
    private static DataTransferErrorDisplayBuildHelper.PrivateCodeError privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE;
    /// <summary>
    /// Error types from the most recent click. A new error label reads its message from these, and
    /// AfterDestroy reads them to decide whether to rebuild the label.
    /// </summary>
    private static DataTransferErrorDisplayBuildHelper.PasswordError passwordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.NONE;

    // エラー発生時に入力欄の色を変える為の変数宣言（コード）
    private static UISprite inputPrivateCodeBgSprite;

    // エラー発生時に入力欄の色を変える為の変数宣言（パスワード）
    private static UISprite inputPasswordBgSprite;

    // Depth
    private enum Depth
    {
        /// <summary>
        /// Local depths, used as NameAndDepth for the heel sprite, the input backgrounds and the
        /// scroll bar.
        /// </summary>
        Background = 0,
        Heel = 1,
        Label = 2,
        inputBg = 3,
        inputLabel = 4,
        ScrollBar = 5,
    }

    /**
    * 初期化
    **/
    public static void Initialize(CheckUserPasswordDto dto)
    {
        checkUserPasswordDto = dto;
        userPrivateCode = dto.private_code;
        // Every builder in the form returns this flag from IsDestroy, and DestroyForm leaves it
        // true, so it has to be cleared before the builders are created again.
        IsDestroy = false;
        inputPassword = string.Empty;
        inputPrivateCode = string.Empty;
        // These sprite references are filled again by the input fields' AddSetting when the panel
        // is built. The click callback uses them to tint the fields.
        inputPrivateCodeBgSprite = null;
        inputPasswordBgSprite = null;

        // The order matters. The scroll view's AddSetting assigns ScrollObject, and the scroll
        // bar's AddSetting reads it to attach itself.
        CreateConfirmTransferScrollViewBuilder().Create(DataTransferBuildHelper.BaseObj);
        CreateScrollBarPrefabBuilder().Create(DataTransferBuildHelper.BaseObj);
    }

    /**
     *  フォーム破棄
     **/
    public static void DestroyForm()
    {
        // Only raises the flag. Removal happens through the IsDestroy delegates of the scroll
        // view, scroll bar and panels that return it.
        IsDestroy = true;
    }

    /**
     * 確認～移行スクロールビュー
     **/
    private static IVFGameObjectBuilder CreateConfirmTransferScrollViewBuilder()
    {
        // A 380×480 view shifted 25 units down. Both panels are its children, and AfterDestroy
        // clears ScrollObject so no stale object stays referenced.
        return new VFScrollViewBuilder()
        {
            IsDestroy = delegate { return IsDestroy; },
            AfterDestroy = delegate { ScrollObject = null; },
            NameAndDepth = NewPanelDepth.PopupScrollView,
            LocalPosition = new VFPosition(0, -25, 0),
            Height = 480,
            Width = 380,
            MarginTop = 10000,
            MarginBottom = 10000,
            DisableDragIfFits = true,
            Children =  {
                CreateTransferPanelBuilder(),
                CreateGoogleTransferPanelBuilder()
            },
            AddSetting = delegate (GameObject gameObject)
            {
                // Kept for the scroll bar hookup and as the parent for error labels created later
                // from the click callback.
                ScrollObject = gameObject;
                ScrollObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.Momentum;
            }
        };
    }

    /// <summary>
    /// x = 195 places the bar just past the right edge of the 380-wide view, whose half width is
    /// 190.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        return new VFPrefabBuilder()
        {
            Prefab = new LoadVerticalScrollbarPrefab(),
            LocalPosition = new VFPosition(195, -38, 0),
            NameAndDepth = Depth.ScrollBar,
            IsDestroy = delegate { return IsDestroy; },
            AddSetting = delegate (GameObject gameObject)
            {
                ScrollbarPrefabObject = gameObject;
                UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
                UIWidget widget = ScrollbarPrefabObject.GetComponent<UIWidget>();
                // The bar is made 495 tall, 15 more than the view's 480, with its sprite depth
                // forced to 5002.
                widget.height = 495;
                UIScrollBar scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
                UISprite scrollBarSprite = ScrollbarPrefabObject.GetComponentInChildren<UISprite>();
                scrollBarSprite.depth = 5002;
                // The bar is attached before ResetPosition, so the reset also updates the bar that
                // is now attached.
                scrollView.verticalScrollBar = scrollBar;
                scrollView.ResetPosition();
            }
        };
    }

    /// <summary>
    /// A 390×2 sliced separator. It is public, and both panels use it here.
    /// </summary>
    public static IVFGameObjectBuilder CreateLineBuilder(VFPosition pos)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = PopupDepth.Line,
            LocalPosition = pos,
            Sprite = HelpAndSettingAtlas.TransferPopupLine,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 390,
            Height = 2
        };
    }

    private static IVFGameObjectBuilder CreateHeelBuilder(VFPosition pos)
    {
        return new VFGameObjectBuilder()
        {
            LocalPosition = pos,
            Sprite = HelpAndSettingAtlas.Heel,
            NameAndDepth = Depth.Heel,
            Height = 22,
            Width = 28
        };
    }

    /// <summary>
    /// The manual transfer panel. Its children use positions inside the scroll view, from the title
    /// at y 220 down to the button at y -87.
    /// </summary>
    private static IVFPanelBuilder CreateTransferPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = NewPanelDepth.PopupForeground,
            IsDestroy = delegate { return IsDestroy; },
            AddSetting = delegate (GameObject obj) {
                BoxCollider collider = obj.AddComponent<BoxCollider>();
                // Adds a 396×1200 box collider to the panel object, much taller than the view's
                // 480.
                collider.size = new Vector2(396, 1200);
            },
            Children = {
                CreateLineBuilder(new VFPosition(0, 206, 0)),
                CreateHeelBuilder(new VFPosition(-174, 221, 0)),
                CreateTransferRestoreTitleLabelBuilder(),
                CreateTransferRestoreBodyLabelBuilder(),
                CreateIdRegistAttentionLabelBuilder(),
                CreatePasswordRegistAttentionLabelBuilder(),
                CreateInputIdTitleLabelBuilder(),
                CreateInputIdBuilder(),
                CreateInputPasswordTitleLabelBuilder(),
                CreateInputPasswordBuilder(),
                CreateTransferButtonBuilder()
            }
        };
    }

    /// <summary>
    /// The panel is shifted by -70, so its children sit 70 below their listed positions. For
    /// example, the line at -95 ends up at -165 in the scroll view.
    /// </summary>
    private static IVFPanelBuilder CreateGoogleTransferPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = NewPanelDepth.PopupForeground,
            LocalPosition = new VFPosition(0, -70, 0),
            IsDestroy = delegate { return IsDestroy; },
            Children =
            {
                CreateLineBuilder(new VFPosition(0, -95, 0)),
                CreateGoogleTransferRestoreTitleLabelBuilder(),
                CreateHeelBuilder(new VFPosition(-174, -80, 0)),
                CreateGoogleTransferRestoreBodyLabelBuilder(),
                CreateGoogleDomainButtonBuilder(),
                CreateAttentionTitleLabelBuilder(),
                CreateAttentionBodyTopLabelBuilder(),
                CreateAttentionBodyBottomLabelBuilder()
            }
        };
    }

    /**
    * 機種変のタイトル表示
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateTransferRestoreTitleLabelBuilder()
    {
        // Title for the manual transfer section, level with the heel sprite at y 221 and just
        // under the line at y 206.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.TransferRestoreTitle,
            LocalPosition = new VFPosition(45f, 220f, 0f),
            Height = 50,
            Width = 400,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 18
        };
    }

    /**
    * 機種変の本文表示
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateTransferRestoreBodyLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.TransferRestoreBody,
            LocalPosition = new VFPosition(0, 180f, 0),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16
        };
    }

    /**
    * 登録者ID入力欄の見出し
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateInputIdTitleLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPrivateCodeTitle,
            LocalPosition = new VFPosition(-130f, 140f, 0f),
            Height = 50,
            Width = 100,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 15
        };
    }

    /**
    * パスワード入力欄の見出し
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateInputPasswordTitleLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPasswordTitle,
            LocalPosition = new VFPosition(-84f, 41f, 0f),
            Height = 50,
            Width = 200,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 15
        };
    }

    /**
     * 登録者IDの入力欄下部の注釈
     **/
    private static IVFGameObjectBuilder CreateIdRegistAttentionLabelBuilder()
    {
        // This note and the password note below sit at x 160, right of their field titles, each 5
        // units above its field's title label.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPrivateCodeAttention,
            LocalPosition = new VFPosition(160, 135, 0),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 10
        };
    }

    /**
     * パスワードの入力欄下部の注釈
     **/
    private static IVFGameObjectBuilder CreatePasswordRegistAttentionLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.InputPasswordAttention,
            LocalPosition = new VFPosition(160, 36, 0),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 10
        };
    }

    /**
     * 移行ボタンビルダー
     **/
    private static IVFGameObjectBuilder CreateTransferButtonBuilder()
    {
        // The transfer button. It shows DisableSprite while IsEnabled returns false, and plays
        // SE_01.
        ButtonBuilder builder = new ButtonBuilder();
        builder.NameAndDepth = PopupDepth.OtherButton;
        builder.ButtonText = Message.TransferRestoreButton.Message;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 19;
        builder.Sprite = HelpAndSettingAtlas.TransferButtonOn;
        builder.DisableSprite = HelpAndSettingAtlas.TransferButtonOff;
        builder.Disabled = Color.white;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 250;
        builder.Height = 68;
        builder.LocalPosition = new VFPosition(5f, -87f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting = delegate (GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.IsEnabled = delegate
        {
            // Both fields must be non-empty. For example, code "AB12" with an empty password gives
            // false, and the button stays disabled.
            if (string.IsNullOrEmpty(inputPrivateCode) || string.IsNullOrEmpty(inputPassword))
            {
                return false;
            }
            return true;
        };
        builder.OnClick = delegate()
        {
            // The typed values go into SessionManager.Transfer before the request is executed.
            SessionManager.Transfer.private_code = inputPrivateCode;
            SessionManager.Transfer.password = inputPassword;

            // The callback runs on the response, after Execute starts the request. Each click
            // sends a new request.
            new GetUserTransferInfoDao(delegate (GetUserTransferInfoDto dto) 
            {
                bool isError = false;

                // 入力されたコードが不正な場合
                privateCodeErrorType = DataTransferErrorDisplayBuildHelper.GetPrivateCodeErrorType(inputPrivateCode, userPrivateCode);
                passwordErrorType = DataTransferErrorDisplayBuildHelper.GetPasswordErrorType(inputPassword);

                // エラー表示の制御
                if (privateCodeErrorType != DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE)
                {
                    isError = true;
                    // インプットの背景画像の色を変更
                    inputPrivateCodeBgSprite.color = VFStringUtil.HexToColor("#ffcccc");

                    // With no tracked label, one is created under ScrollObject. Otherwise the
                    // destroy flag is raised and the reference dropped, and the old label's
                    // AfterDestroy rebuilds it with the new type's message, so labels are replaced
                    // rather than stacked.
                    if (privateCodeErrorObj == null)
                    {
                        CreatePrivateCodeErrorDetailLabelBuilder(new VFPosition(0, 70, 0)).Create(ScrollObject);
                    }
                    else
                    {
                        isPrivateCodeErrorDestroy = true;
                        privateCodeErrorObj = null;
                    }
                } else {
                    // 入力されたデータが認証できない場合
                    if (dto.is_valid_private_code == false)
                    {
                        isError = true;
                        privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.INCORRECT;

                        // インプットの背景画像の色を変更
                        inputPrivateCodeBgSprite.color = VFStringUtil.HexToColor("#ffcccc");

                        if (privateCodeErrorObj == null)
                        {
                            CreatePrivateCodeErrorDetailLabelBuilder(new VFPosition(0, 70, 0)).Create(ScrollObject);
                        }
                        else
                        {
                            isPrivateCodeErrorDestroy = true;
                            privateCodeErrorObj = null;
                        }
                    } else {
                        // 入力項目の枠を元に戻す
                        inputPrivateCodeBgSprite.color = Color.white;
                        isPrivateCodeErrorDestroy = true;
                        privateCodeErrorObj = null;
                    }
                }

                // Same scheme as the private code, with the label 100 units lower at y -30, below
                // the password field.
                if (passwordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
                {
                    isError = true;
                    // インプットの背景画像の色を変更
                    inputPasswordBgSprite.color = VFStringUtil.HexToColor("#ffcccc");

                    if (passwordErrorObj == null)
                    {
                        CreatePasswordErrorDetailLabelBuilder(new VFPosition(0, -30, 0)).Create(ScrollObject);
                    }
                    else
                    {
                        isPasswordErrorDestroy = true;
                        passwordErrorObj = null;
                    }
                }
                else
                {
                    // 入力されたデータが認証できない場合
                    if (dto.is_valid_password == false)
                    {
                        isError = true;
                        // インプットの背景画像の色を変更
                        inputPasswordBgSprite.color = VFStringUtil.HexToColor("#ffcccc");

                        // The type is set before a label is built, because the label's message is
                        // taken from passwordErrorType when its builder is created.
                        passwordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.INCORRECT;

                        if (passwordErrorObj == null)
                        {
                            CreatePasswordErrorDetailLabelBuilder(new VFPosition(0, -30, 0)).Create(ScrollObject);
                        }
                        else
                        {
                            isPasswordErrorDestroy = true;
                            passwordErrorObj = null;
                        }
                    } else {
                        // 入力項目の枠を元に戻す
                        inputPasswordBgSprite.color = Color.white;
                        // Password accepted: the tint is reset to white, and the type is NONE, so
                        // a removed label is not rebuilt.
                        isPasswordErrorDestroy = true;
                        passwordErrorObj = null;
                    }
                }

                // Any error on either field keeps the form open with its labels and tints. Both
                // fields are always evaluated first, so both errors show at once.
                if (isError == true)
                {
                    return;
                }

                // フォームを破棄する
                DataTransferBuildHelper.DestroyPopup();

                // Runs after the popup is destroyed. The response DTO and the typed values go to
                // the confirmation popup, which is then built.
                TransferConfirmPopupBuildHelper.TransferInit(dto, inputPrivateCode, inputPassword);
                TransferConfirmPopupBuildHelper.CreatePanel().Create();
            }).Execute();
        };
        return builder;
    }

    /**
     * 登録者IDの入力欄
     **/
    private static IVFGameObjectBuilder CreateInputIdBuilder()
    {
        // The private code field: a 380×40 sliced text box at y 109, turned into an NGUI input in
        // AddSetting.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, 109, 0);
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 380;
        builder.Height = 40;
        int fontSize = 18;
        int characterlimit = 15;
        builder.AddSetting += delegate (GameObject gameObject)
        {
            UILabel spriteLabel = gameObject.AddComponent<UILabel>();
            BoxCollider spriteCollider = gameObject.GetComponent<BoxCollider>();
            // The background sprite is kept so the click callback can tint this field on error.
            inputPrivateCodeBgSprite = gameObject.GetComponent<UISprite>();

            // A collider is added only if the object has none. The size fallback applies only to a
            // zero dimension, e.g. width 0 with a 3-character label gives 3 × 18 = 54. Here width
            // 380 and height 40 are set, so the collider is 380×40.
            if (spriteCollider == null)
            {
                if (builder.Width == 0)
                {
                    builder.Width = spriteLabel.text.Length * fontSize;
                }
                if (builder.Height == 0)
                {
                    builder.Height = fontSize;
                }
                gameObject.AddBoxCollider(builder.Width, builder.Height);
            }

            spriteLabel.depth = 4;
            spriteLabel.bitmapFont = ResourceFont.MainFont.GetUIFont();
            spriteLabel.width = builder.Width;
            spriteLabel.height = builder.Height;
            spriteLabel.fontSize = fontSize;
            spriteLabel.fontStyle = FontStyle.Normal;
            spriteLabel.color = Color.black;
            spriteLabel.effectColor = Color.black;
            spriteLabel.effectStyle = UILabel.Effect.None;
            spriteLabel.alignment = NGUIText.Alignment.Center;

            // Overflow vs ClampContent vs ShrinkContent
            spriteLabel.overflowMethod = UILabel.Overflow.ClampContent;

            // TextInputの付与
            UIInput textInput = gameObject.AddComponent<UIInput>();
            textInput.label = spriteLabel;
            textInput.value = string.Empty;
            textInput.inputType = UIInput.InputType.Standard;
            // Only alphanumeric characters are accepted, up to 15.
            textInput.validation = UIInput.Validation.Alphanumeric;
            textInput.onReturnKey = UIInput.OnReturnKey.Submit;
            textInput.characterLimit = characterlimit;

            textInput.activeTextColor = Color.black;
            textInput.caretColor = Color.black;

            textInput.label.color = Color.black;
            textInput.label.width = builder.Width;
            textInput.label.maxLineCount = 1;

            // EventDelegate.Set replaces any onChange handlers with this one. It copies the value
            // on each edit, so the button's enabled state follows the text.
            EventDelegate.Set(textInput.onChange, delegate ()
            {
                inputPrivateCode = textInput.value;
            });
        };
        return builder;
    }

    /**
     * パスワードの入力欄
     **/
    private static IVFGameObjectBuilder CreateInputPasswordBuilder()
    {
        // The password field: the same 380×40 box, 99 units below the code field at y 10.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, 10, 0);
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 380;
        builder.Height = 40;
        int fontSize = 18;
        int characterlimit = 24;
        builder.AddSetting += delegate (GameObject gameObject)
        {
            UILabel spriteLabel = gameObject.AddComponent<UILabel>();
            BoxCollider spriteCollider = gameObject.GetComponent<BoxCollider>();
            inputPasswordBgSprite = gameObject.GetComponent<UISprite>();

            if (spriteCollider == null)
            {
                if (builder.Width == 0)
                {
                    builder.Width = spriteLabel.text.Length * fontSize;
                }
                if (builder.Height == 0)
                {
                    builder.Height = fontSize;
                }
                gameObject.AddBoxCollider(builder.Width, builder.Height);
            }

            spriteLabel.depth = 4;
            spriteLabel.bitmapFont = ResourceFont.MainFont.GetUIFont();
            spriteLabel.width = builder.Width;
            spriteLabel.height = builder.Height;
            spriteLabel.fontSize = fontSize;
            spriteLabel.fontStyle = FontStyle.Normal;
            spriteLabel.color = Color.black;
            spriteLabel.effectColor = Color.black;
            spriteLabel.effectStyle = UILabel.Effect.None;
            spriteLabel.alignment = NGUIText.Alignment.Center;

            // Overflow vs ClampContent vs ShrinkContent
            spriteLabel.overflowMethod = UILabel.Overflow.ClampContent;

            // TextInputの付与
            UIInput textInput = gameObject.AddComponent<UIInput>();
            textInput.label = spriteLabel;
            textInput.value = string.Empty;
            // The Password input type masks what is typed. Unlike the code field, no validation is
            // set, and the limit is 24 characters.
            textInput.inputType = UIInput.InputType.Password;
            textInput.onReturnKey = UIInput.OnReturnKey.Submit;
            textInput.characterLimit = characterlimit;

            textInput.activeTextColor = Color.black;
            textInput.caretColor = Color.black;

            textInput.label.color = Color.black;
            // The password label is 270 wide, narrower than the 380 box, while the code field's
            // label uses the full width.
            textInput.label.width = 270;
            textInput.label.maxLineCount = 1;

            EventDelegate.Set(textInput.onChange, delegate ()
            {
                // Keeps inputPassword in step with the field for IsEnabled and the click handler.
                inputPassword = textInput.value;
            });
        };
        return builder;
    }

    /**
    * googleの機種変のタイトル表示
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateGoogleTransferRestoreTitleLabelBuilder()
    {
        // Title of the Google section. Like the other children of that panel, it is offset by the
        // panel's -70.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.GoogleTransferRestoreTitle,
            LocalPosition = new VFPosition(42, -80f, 0f),
            Height = 50,
            Width = 400,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 18
        };
    }

    /**
    * googleの機種変の本文表示
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateGoogleTransferRestoreBodyLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.GoogleTransferRestoreBody,
            LocalPosition = new VFPosition(0, -135f, 0),
            Height = 75,
            Width = 375,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16
        };
    }

    /**
     * ドメインボタン
     **/
    private static IVFGameObjectBuilder CreateGoogleDomainButtonBuilder()
    {
        // The Google button has no IsEnabled, so it can always be pressed.
        return new ButtonBuilder()
        {
            NameAndDepth = PopupDepth.OtherButton,
            ButtonText = Message.GoogleTransferRestoreButton.Message,
            Font = ResourceFont.MainFont,
            FontSize = 19,
            Sprite = HelpAndSettingAtlas.TransferButtonOn,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 250,
            Height = 68,
            LocalPosition = new VFPosition(5f, -210f, 0f),
            OnClick = delegate ()
            {
                // フォームを破棄する
                DataTransferBuildHelper.DestroyPopup();

                // The popup is destroyed first. Then the DTO from Initialize is handed to the
                // Google popup before its builder is created.
                GoogleInputPasswardPopupBuildHelper.Init(checkUserPasswordDto);
                GoogleInputPasswardPopupBuildHelper.CreateGoogleInputPasswordPopupBuilder().Create();
            },
            SE = ResourceSE.SE_01
        };
    }

    /**
    * attentionタイトル表示(googleデータ移行)
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateAttentionTitleLabelBuilder()
    {
        // Centered title of the attention block. The two body labels below it are left-aligned, 65
        // units apart, and the bottom one is 100 tall.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.TransferAttentionTitle,
            LocalPosition = new VFPosition(-15, -260f, 0f),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16
        };
    }

    /**
    * attention本文表示上部(googleデータ移行)
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateAttentionBodyTopLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.TransferRestoreAttentionBodyTop,
            LocalPosition = new VFPosition(0, -295f, 0),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16
        };
    }

    /**
    * attention本文表示下部(googleデータ移行)
    * 
    * @return ViewForeground
    **/
    private static IVFGameObjectBuilder CreateAttentionBodyBottomLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.TransferRestoreAttentionBodyBottom,
            LocalPosition = new VFPosition(0, -360f, 0),
            Height = 100,
            Width = 375,
            Alignment = NGUIText.Alignment.Left,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 16
        };
    }

    /**
     * 登録者コード確認時のエラーメッセージ
     **/
    private static VFLabelBuilder CreatePrivateCodeErrorDetailLabelBuilder(VFPosition pos)
    {
        // The message is fixed from privateCodeErrorType when this builder is made. To show a
        // different message, the label must be removed and rebuilt, which AfterDestroy does.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = delegate { return isPrivateCodeErrorDestroy; },
            AfterDestroy = delegate () {
                // 一度消えた時に表示させるのをスキップさせないように処理を戻す
                isPrivateCodeErrorDestroy = false;
                // The flag is cleared first, then the label is rebuilt at the same position only
                // while an error type is still set. This is how an existing label gets its new
                // message.
                if (privateCodeErrorType != DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE) {
                    CreatePrivateCodeErrorDetailLabelBuilder(pos).Create(ScrollObject);
                }
            },
            AddSetting = delegate (GameObject obj) {
                // Recording the object lets the next click know that a label is already shown.
                privateCodeErrorObj = obj;
            },
            Message = DataTransferErrorDisplayBuildHelper.GetPrivateCodeErrorMessage(privateCodeErrorType),
            Height = 50,
            Width = 325,
            Font = ResourceFont.MainFont,
            FontSize = 13,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white
        };
    }

    /**
     * パスワード確認時のエラーメッセージ
     **/
    private static VFLabelBuilder CreatePasswordErrorDetailLabelBuilder(VFPosition pos)
    {
        // Mirrors the private code label, using isPasswordErrorDestroy and passwordErrorType.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = delegate { return isPasswordErrorDestroy; },
            AfterDestroy = delegate ()
            {
                // 一度消えた時に表示させるのをスキップさせないように処理を戻す
                isPasswordErrorDestroy = false;
                // The rebuilt label reads the current passwordErrorType, so it shows the latest
                // error message.
                if (passwordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE) {
                    CreatePasswordErrorDetailLabelBuilder(pos).Create(ScrollObject);
                }
            },
            AddSetting = delegate (GameObject obj)
            {
                // Recorded so the next click replaces this label instead of adding another.
                passwordErrorObj = obj;
            },
            Message = DataTransferErrorDisplayBuildHelper.GetPasswordErrorMessage(passwordErrorType),
            Height = 50,
            Width = 325,
            Font = ResourceFont.MainFont,
            FontSize = 13,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white
        };
    }
}
