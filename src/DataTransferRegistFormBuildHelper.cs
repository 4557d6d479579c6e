/*
 * Builds the data-transfer registration form as a scroll view with two panels: one for registering
 * or changing a transfer ID and password, and one for saving the account to Google. Initialize
 * copies the user's state from the DTO, resets the static fields and assembles builders for the
 * scroll view, its panels and a custom scrollbar. The shared IsDestroy flag and the per-label
 * destroy flags are read back through IsDestroy callbacks to tear the views down. The input fields
 * copy their text into static strings through onChange. The register button reads those strings to
 * enable itself, validates them together with a server check, and either shows error labels or
 * hands off to the confirmation popup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// 引き継ぎ登録画面 Viewを作成する
/// </summary>
public static class DataTransferRegistFormBuildHelper
{
    private static bool IsErrorDestroy = false;

    /// <summary>
    /// One teardown flag shared by the scroll view, the scrollbar and both panels through their
    /// IsDestroy callbacks. DestroyForm and the close action of the Google completion popup set it
    /// to true, and Initialize sets it back to false.
    /// </summary>
    private static bool IsDestroy = false; // 破棄するかどうか

    /// <summary>
    /// データ引き継ぎ時に表示されるスクロールビュー
    /// </summary>
    private static GameObject ScrollObject = null;

    /// <summary>
    ///  カスタムスクロールバーのプレハブ
    /// </summary>
    private static GameObject ScrollbarPrefabObject = null;

    // 入力された引き継ぎID
    private static string inputPrivateCode = string.Empty;
    // 入力されたパスワード
    private static string inputPassword = string.Empty;
    // 入力された確認用パスワード
    private static string inputConfirmPassword = string.Empty;

    // 現在のユーザーのID
    private static string userPrivateCode = string.Empty;

    // すでに登録済みかどうか
    private static bool isRegisted = false;

    /// <summary>
    /// Teardown flags for the two error-detail labels. The register button sets one to true to
    /// remove the label it currently shows, and that label's AfterDestroy sets it back to false.
    /// </summary>
    private static bool isPrivateCodeErrorDestroy = false;
    public static bool isPasswordErrorDestroy = false;

    /// <summary>
    /// The error-detail labels currently on screen, captured in their AddSetting. A null value
    /// tells the register button it must create a new label rather than replace an existing one.
    /// </summary>
    private static GameObject privateCodeErrorObj = null;
    private static GameObject passwordErrorObj = null;

    /// <summary>
    /// Results of the most recent validation. The error-label builders read them to pick their
    /// message, and AfterDestroy reads them to decide whether to rebuild the label once the old one
    /// is gone.
    /// </summary>
    private static DataTransferErrorDisplayBuildHelper.PrivateCodeError privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE;
    private static DataTransferErrorDisplayBuildHelper.PasswordError passwordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.NONE;

    // 入力欄の背景スプライト
    private static UISprite inputPrivateCodeBgSprite;
    /// <summary>
    /// Background sprites of the three input boxes, captured when each box is built. The register
    /// button tints them for errors and resets them to white when valid. They are only assigned in
    /// the unregistered layout, which is also the only layout with a register button.
    /// </summary>
    private static UISprite inputPasswordBgSprite;
    private static UISprite inputConfirmPasswordBgSprite;

    /// <summary>
    /// 画面の深度一覧
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Depth order inside the form: a higher value draws above a lower one. inputLabel's value
        /// of 8 matches the literal label.depth = 8 that the input fields set by hand.
        /// </summary>
        Background = 0, // 背景
        ScrollViewBase = 1, // ScrollView
        Heel = 2,           // 画面下部背景
        Label = 3,
        Button = 4,
        ButtonLabel = 5,
        ScrollBar = 6,
        inputBg = 7,
        inputLabel = 8
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Initialize(CheckUserPasswordDto dto)
    {
        // These are copied before any builder is made. The panel builders branch on isRegisted,
        // and the code label takes userPrivateCode as its text while the builders are being
        // assembled.
        userPrivateCode = dto.private_code;
        isRegisted = dto.is_registed_password;

        // Clears the flags, the typed text and the captured sprites, so a reopened form starts
        // empty and with no errors.
        IsDestroy = false;
        inputPrivateCode = string.Empty;
        inputPassword = string.Empty;
        inputConfirmPassword = string.Empty;
        inputPrivateCodeBgSprite = null;
        inputPasswordBgSprite = null;
        inputConfirmPasswordBgSprite = null;

        isPrivateCodeErrorDestroy = false;
        isPasswordErrorDestroy = false;

        privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE;
        passwordErrorType = DataTransferErrorDisplayBuildHelper.PasswordError.NONE;

        // Assigning null drops every earlier subscriber, so after += exactly one
        // ShowGoogleCompletePopup handler is attached, however many times Initialize runs.
        if (GoogleTransferManager.Instance.CompleteSaveData != null)
        {
            GoogleTransferManager.Instance.CompleteSaveData = null;
        }
        GoogleTransferManager.Instance.CompleteSaveData += ShowGoogleCompletePopup;


        #region スクロールViewとスクロールバー
        // The scroll view has to be created first. The scrollbar's AddSetting reads ScrollObject,
        // and with the calls in the other order that field would not be set yet.
        CreateConfirmTransferScrollViewBuilder().Create(DataTransferBuildHelper.BaseObj);
        CreateScrollBarPrefabBuilder().Create(DataTransferBuildHelper.BaseObj);
        #endregion
    }

    /// <summary>
    /// 画面を破棄
    /// </summary>
    public static void DestroyForm()
    {
        // Only raises the shared flag. Each builder whose IsDestroy callback returns it is torn
        // down through that callback, so this method removes nothing directly.
        IsDestroy = true;
    }

    /// <summary>
    /// 引き継ぎを確認するスクロールビューのBuilderを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateConfirmTransferScrollViewBuilder()
    {
        // The scroll view that holds both panels. Its AddSetting stores the created object in
        // ScrollObject, and its AfterDestroy clears that field, so ScrollObject points at a live
        // view only between creation and teardown.
        var builder = new VFScrollViewBuilder();
        builder.IsDestroy = (() => IsDestroy);
        builder.AfterDestroy = (() => { ScrollObject = null; });
        builder.NameAndDepth = NewPanelDepth.PopupScrollView;
        builder.LocalPosition = new VFPosition(0f, -25f, 0f);
        builder.Height = 480;
        builder.Width = 380;
        builder.MarginTop = 10000;
        builder.MarginBottom = 10000;
        builder.DisableDragIfFits = true;

        // The transfer panel is added before the Google panel, and both use the PopupForeground
        // name and depth.
        builder.Children.Add(CreateTransferPanelBuilder());
        builder.Children.Add(CreateGoogleTransferPanelBuilder());

        builder.AddSetting += ((GameObject gameObject) =>
        {
            ScrollObject = gameObject;
            // Momentum makes the content coast after a drag.
            gameObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.Momentum;
        });

        return builder;
    }

    /// <summary>
    /// カスタムスクロールバーのBuiderを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        var builder = new VFPrefabBuilder();
        var prefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = prefab;
        // x = 195 puts the bar just outside the right edge of the 380-wide scroll view, which ends
        // at 190 from its centre.
        builder.LocalPosition = new VFPosition(195f, -38f, 0f);
        builder.NameAndDepth = DataTransferRegistFormBuildHelper.Depth.ScrollBar;
        builder.IsDestroy += (() => IsDestroy);
        builder.AddSetting += ((GameObject gameObject) =>
        {
            ScrollbarPrefabObject = gameObject;
            // Depends on ScrollObject having been set by the scroll view's AddSetting.
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
            UIWidget widget = ScrollbarPrefabObject.GetComponent<UIWidget>();

            // The bar widget is set to 495 high, taller than the 480-high view it tracks.
            widget.height = 495;

            UIScrollBar scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
            UISprite scrollBarSprite = ScrollbarPrefabObject.GetComponentInChildren<UISprite>();
            // The bar sprite is given a fixed depth of 5002.
            scrollBarSprite.depth = 5002;
            // Links the bar to the scroll view, then calls ResetPosition so the view's content
            // position is reset after the bar is attached.
            scrollView.verticalScrollBar = scrollBar;
            scrollView.ResetPosition();
        });
        return builder;
    }


    /// <summary>
    /// 引き継ぎパネルのBuilderを作成
    /// </summary>
    private static IVFPanelBuilder CreateTransferPanelBuilder()
    {
        // Panel for ID and password registration. Its children depend on whether a password is
        // already registered.
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = NewPanelDepth.PopupForeground;
        builder.IsDestroy = (() => IsDestroy);

        builder.AddSetting = ((GameObject obj) =>
        {
            // The Vector2 size becomes a Vector3 with z = 0, so the collider is 396 by 1200 with
            // no depth.
            obj.AddComponent<BoxCollider>().size = new Vector2(396, 1200);
        });

        // Registered users see their current ID read-only and two buttons that open the change
        // popups. Unregistered users get three input fields and a register button.
        if (isRegisted)
        {
            builder.Children.Add(CreateTransferTitleLabelBuilder());      // 引き継ぎタイトル
            builder.Children.Add(CreateHeelBuilder(new VFPosition(-174f, 221f, 0f)));    // 引き継ぎタイトル下ヒール
            builder.Children.Add(CreateLineBuilder(new VFPosition(0f, 206f, 0f)));       // 引き継ぎタイトル下線
            builder.Children.Add(CreateTransferRegistedBodyLabelBuilder());     // 引き継ぎ登録済みときに表示する説明文
            builder.Children.Add(CreateInputIdTitleLabelBuilder());

            builder.Children.Add(CreateDisplayPrivateCodeBuilder());
            builder.Children.Add(CreateModifyPrivateCodeButtonBuilder());
            builder.Children.Add(CreateModifyPasswordButtonBuilder());
            builder.Children.Add(CreateModifyAttentionLabelBuilder());
        }
        else
        {
            builder.Children.Add(CreateTransferTitleLabelBuilder());      // 引き継ぎタイトル
            builder.Children.Add(CreateHeelBuilder(new VFPosition(-174f, 221f, 0f)));    // 引き継ぎタイトル下ヒール
            builder.Children.Add(CreateLineBuilder(new VFPosition(0f, 206f, 0f)));       // 引き継ぎタイトル下線
            builder.Children.Add(CreateTransferBodyLabelBuilder());           // 引き継ぎのときに表示する説明文

            builder.Children.Add(CreateInputIdTitleLabelBuilder());
            // The ID input box sits at y = 109. The title at y = 140 and the attention label at y
            // = 135 sit above it.
            builder.Children.Add(CreateInputIdBuilder());

            builder.Children.Add(CreateInputPasswordBuilder());
            builder.Children.Add(CreateInputConfirmPasswordBuilder());

            // The password titles are added after their input boxes. Each child is placed by its
            // own LocalPosition and depth, so the order of the list does not affect the layout.
            builder.Children.Add(CreateInputPasswordTitleLabelBuilder());
            builder.Children.Add(CreateInputConfirmPasswordTitleLabelBuilder());

            builder.Children.Add(CreateIdRegistAttentionLabelBuilder());        // ID入力の説名
            builder.Children.Add(CreatePasswordRegistAttentionLabelBuilder());  // パスワード入力の説明

            // The only button in the unregistered layout. It stays disabled until all three fields
            // have text.
            builder.Children.Add(CreateRegistButtonBuilder());                  // 入力内容確定ボタン
        }

        return builder;
    }

    /// <summary>
    /// Google引き継ぎパネルのBuilderを作成
    /// </summary>
    private static IVFPanelBuilder CreateGoogleTransferPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = NewPanelDepth.PopupForeground;
        // Children of this panel use positions relative to it. When a password is registered the
        // panel moves up 195, so its title at y = -210 lands at -15, directly under the shorter
        // registered layout.
        if (isRegisted)
        {
            builder.LocalPosition = new VFPosition(0f, 195f, 0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        }
        builder.IsDestroy = (() => IsDestroy);
        builder.Children.Add(CreateGoogleTransferTitleLabelBuilder());
        // The same heel and line builders as the upper panel, with y values 431 lower: 221 becomes
        // -210, and 206 becomes -225.
        builder.Children.Add(CreateHeelBuilder(new VFPosition(-174f, -210f, 0f)));
        builder.Children.Add(CreateLineBuilder(new VFPosition(0f, -225f, 0f)));

        builder.Children.Add(CreateGoogleTransferBodyLabelBuilder());

        builder.Children.Add(CreateAttentionTitleLabelBuilder());      // 注意事項

        builder.Children.Add(CreateAttentionBodyTopLabelBuilder());
        builder.Children.Add(CreateAttentionBodyBottomLabelBuilder());
        builder.Children.Add(CreateGoogleTransferButtonBuilder());
        builder.Children.Add(CreateGoogleTransferAttentionLabelBuilder());

        return builder;
    }

    /// <summary>
    /// 引き継ぎタイトル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateTransferTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferRegistFormTitle;
        builder.LocalPosition = new VFPosition(45f, 220f, 0f);
        builder.Height = 50;
        builder.Width = 400;
        // Left alignment and the x offset of 45 move the title's text toward the left edge, in
        // line with the heel sprite at x = -174.
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 18;

        return builder;
    }

    /// <summary>
    /// 画面下部背景ヒール生成
    /// </summary>
    private static IVFGameObjectBuilder CreateHeelBuilder(VFPosition pos)
    {
        // A small 28 by 22 sprite drawn next to a section title. The caller passes the position so
        // both panels can reuse it.
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = pos;
        builder.Sprite = HelpAndSettingAtlas.Heel;
        builder.NameAndDepth = DataTransferRegistFormBuildHelper.Depth.Heel;
        builder.Height = 22;
        builder.Width = 28;

        return builder;
    }

    /// <summary>
    ///  区切り線生成
    /// </summary>
    public static IVFGameObjectBuilder CreateLineBuilder(VFPosition pos)
    {
        // A 390-wide, 2-high sliced sprite that separates a title from its body. Its depth comes
        // from PopupDepth rather than from this form's Depth enum.
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = PopupDepth.Line;
        builder.LocalPosition = pos;
        builder.Sprite = HelpAndSettingAtlas.TransferPopupLine;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 390;
        builder.Height = 2;

        return builder;
    }

    /// <summary>
    /// 引き継ぎ生成 Bodyのラベル
    /// </summary>
    private static IVFGameObjectBuilder CreateTransferBodyLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferRegistFormBody;
        builder.LocalPosition = new VFPosition(0f, 180f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 16;

        return builder;
    }

    /// <summary>
    /// 引き継ぎ登録済みユーザー用　引き継ぎ生成 Bodyのラベル
    /// </summary>
    private static IVFGameObjectBuilder CreateTransferRegistedBodyLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.RegistedIdAndPassword;
        builder.LocalPosition = new VFPosition(0f, 180f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 16;

        return builder;
    }

    /// <summary>
    /// 引き継ぎID生成 引き継ぎID入力の見出し生成
    /// </summary>
    private static IVFGameObjectBuilder CreateInputIdTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.InputPrivateCodeTitle;
        builder.LocalPosition = new VFPosition(-130f, 140f, 0f);
        builder.Height = 50;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 15;

        return builder;
    }

    /// <summary>
    /// 引き継ぎIDを表示する生成
    /// </summary>
    private static IVFGameObjectBuilder CreateDisplayPrivateCodeBuilder()
    {
        // A read-only box the same size as the ID input box (380 by 40), at almost the same height
        // (110 instead of 109), so both layouts line up.
        var builder = new VFGameObjectBuilder();
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.NameAndDepth = Depth.inputBg;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 380;
        builder.Height = 40;
        builder.LocalPosition = new VFPosition(0f, 110f, 0f);
        builder.Children.Add(CreatePrivateCodeLabelBuilder());

        return builder;
    }

    /// <summary>
    /// 引き継ぎIDを表示用のラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreatePrivateCodeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.black;
        builder.Width = 200;
        builder.Height = 25;
        // The text is fixed when the builder is made, from userPrivateCode as Initialize set it.
        // Later changes to that field do not update this label.
        builder.Message = new VFMessage(userPrivateCode);
        builder.NameAndDepth = Depth.inputLabel;

        return builder;
    }

    /// <summary>
    /// 引き継ぎIDを変更ボタン生成
    /// </summary>
    private static IVFGameObjectBuilder CreateModifyPrivateCodeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.TransferButtonOff;
        builder.Height = 35;
        builder.Width = 160;
        builder.LocalPosition = new VFPosition(-95f, 65f, 0f);
        builder.Children.Add(CreateModifyPrivateCodeButtonLabelBuilder());
        // Closes the whole transfer popup first, then opens the ID-change popup and passes it the
        // current ID.
        builder.OnClick = (() =>
        {
            DataTransferBuildHelper.DestroyPopup();
            DataTransferModifyPrivateCodePopupBuildHelper.Initialize(userPrivateCode);
        });

        return builder;
    }

    /// <summary>
    /// 引き継ぎID変更ボタンのラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateModifyPrivateCodeButtonLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ButtonLabel;
        builder.Message = Message.PrivateCodeModifyButton;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 13;
        builder.Width = 250;
        builder.Height = 68;

        return builder;
    }

    /// <summary>
    /// 引き継ぎパスワードを変更ボタン生成
    /// </summary>
    private static IVFGameObjectBuilder CreateModifyPasswordButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.TransferButtonOff;
        builder.LocalPosition = new VFPosition(85f, 65f, 0f);
        builder.Height = 35;
        builder.Width = 160;
        // Same pattern as the ID button: close the popup, then open the password-change popup with
        // the current ID.
        builder.OnClick = (() =>
            {
                DataTransferBuildHelper.DestroyPopup();
                DataTransferModifyPasswordPopupBuildHelper.Initialize(userPrivateCode);
            });
        builder.Children.Add(CreateModifyPasswordButtonLabelBuilder());
        return builder;
    }

    /// <summary>
    /// 引き継ぎパスワード変更ボタンのラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateModifyPasswordButtonLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ButtonLabel;
        builder.Message = Message.PasswordModifyButton;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 13;
        builder.Width = 250;
        builder.Height = 68;

        return builder;
    }

    /// <summary>
    /// 引き継ぎ登録済みユーザー用　情報の変更の説明生成
    /// </summary>
    private static IVFGameObjectBuilder CreateModifyAttentionLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(0f, 25f, 0f);
        // A 68-high label below the two change buttons, at y = 25.
        builder.Message = Message.RegistInfoModifyAttention;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 15;
        builder.Width = 400;
        builder.Height = 68;

        return builder;
    }

    /// <summary>
    /// 引き継ぎID入力欄生成
    /// </summary>
    private static IVFGameObjectBuilder CreateInputIdBuilder()
    {
        // The ID entry box: a sliced text-box sprite that gets a UILabel and a UIInput added in
        // AddSetting.
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, 109f, 0f);
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 380;
        builder.Height = 40;

        int fontSize = 18;
        // The character limit of 15 is applied to the UIInput below. The font size feeds both the
        // label and the collider fallback.
        int characterlimit = 15;

        builder.AddSetting += ((GameObject gameObject) =>
        {
            var label = gameObject.AddComponent<UILabel>();
            var boxCollider = gameObject.GetComponent<BoxCollider>();
            inputPrivateCodeBgSprite = gameObject.GetComponent<UISprite>();

            // The fallback size only applies when the box has no collider. Width and Height are
            // already 380 and 40 here, so neither zero branch runs, and the collider is added at
            // 380 by 40.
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

            // The literal 8 is Depth.inputLabel, one above the box's inputBg of 7, so the text
            // draws over the box.
            label.depth = 8;
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width = builder.Width;
            label.height = builder.Height;
            label.fontSize = fontSize;
            label.fontStyle = FontStyle.Normal;
            label.color = Color.black;
            label.effectColor = Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment = NGUIText.Alignment.Center;
            // ClampContent clips text that does not fit the label instead of resizing it.
            label.overflowMethod = UILabel.Overflow.ClampContent;

            var input = gameObject.AddComponent<UIInput>();

            input.label = label;
            input.value = string.Empty;
            input.inputType = UIInput.InputType.Standard;
            // Alphanumeric validation together with the limit of 15 restricts what can be typed
            // into the ID field.
            input.validation = UIInput.Validation.Alphanumeric;
            input.onReturnKey = UIInput.OnReturnKey.Submit;
            input.characterLimit = characterlimit;

            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            input.label.width = builder.Width;
            input.label.maxLineCount = 1;

            // EventDelegate.Set replaces any earlier onChange handlers with this one. Each edit
            // copies the text into inputPrivateCode, which the register button reads to enable
            // itself and to validate.
            EventDelegate.Set(input.onChange, delegate()
                {
                    inputPrivateCode = input.value;
                });
        });

        return builder;
    }


    /// <summary>
    /// 引き継ぎパスワード入力上の見出し生成
    /// </summary>
    private static IVFGameObjectBuilder CreateInputPasswordTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.InputPasswordTitle;
        builder.LocalPosition = new VFPosition(-84f, 41f, 0f);
        builder.Height = 50;
        builder.Width = 200;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 15;

        return builder;
    }

    /// <summary>
    /// 引き継ぎパスワード入力欄生成
    /// </summary>
    private static IVFGameObjectBuilder CreateInputPasswordBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, 10f, 0f);
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 380;
        builder.Height = 40;

        int fontSize = 18;
        // Passwords allow up to 24 characters, against 15 for the ID.
        int characterlimit = 24;

        builder.AddSetting += ((GameObject gameObject) =>
        {
            var label = gameObject.AddComponent<UILabel>();
            var boxCollider = gameObject.GetComponent<BoxCollider>();
            inputPasswordBgSprite = gameObject.GetComponent<UISprite>();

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

            label.depth = 8;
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

            var input = gameObject.AddComponent<UIInput>();

            input.label = label;
            // Starts from inputPassword, which Initialize has reset to empty. The other two fields
            // start from string.Empty directly.
            input.value = inputPassword;
            // The Password input type masks the typed characters.
            input.inputType = UIInput.InputType.Password;
            input.onReturnKey = UIInput.OnReturnKey.Submit;
            input.characterLimit = characterlimit;
            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            // The text label is narrowed to 270 inside the 380-wide box.
            input.label.width = 270;
            input.label.maxLineCount = 1;

            EventDelegate.Set(input.onChange, delegate()
                {
                    inputPassword = input.value;
                });
        });

        return builder;
    }

    /// <summary>
    /// 引き継ぎパスワード再入力確認の見出し生成
    /// </summary>
    private static IVFGameObjectBuilder CreateInputConfirmPasswordTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.InputConfirmPasswordTitle;
        builder.LocalPosition = new VFPosition(-72f, -29f, 0f);
        builder.Height = 50;
        builder.Width = 225;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 15;

        return builder;
    }

    /// <summary>
    /// 引き継ぎパスワード再入力確認入力欄生成
    /// </summary>
    private static IVFGameObjectBuilder CreateInputConfirmPasswordBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, -60f, 0f);
        builder.NameAndDepth = Depth.inputBg;
        builder.Sprite = HelpAndSettingAtlas.TextBox;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 380;
        builder.Height = 40;

        int fontSize = 18;
        int characterlimit = 24;

        builder.AddSetting += ((GameObject gameObject) =>
        {
            var label = gameObject.AddComponent<UILabel>();
            var boxCollider = gameObject.GetComponent<BoxCollider>();
            inputConfirmPasswordBgSprite = gameObject.GetComponent<UISprite>();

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

            label.depth = 8;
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

            var input = gameObject.AddComponent<UIInput>();

            input.label = label;
            // The confirmation field's value is mirrored into inputConfirmPassword, which is later
            // compared with inputPassword.
            input.value = string.Empty;
            input.inputType = UIInput.InputType.Password;
            input.onReturnKey = UIInput.OnReturnKey.Submit;
            input.characterLimit = characterlimit;
            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            input.label.width = 270;
            input.label.maxLineCount = 1;

            EventDelegate.Set(input.onChange, delegate()
                {
                    inputConfirmPassword = input.value;
                });
        });

        return builder;
    }

    /// <summary>
    /// 引き継ぎID登録説明のラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateIdRegistAttentionLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.InputPrivateCodeAttention;
        // x = 160 with a 375-wide, left-aligned label places this small note to the right of the
        // ID title.
        builder.LocalPosition = new VFPosition(160f, 135f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 10;

        return builder;
    }

    /// <summary>
    /// 引き継ぎパスワード登録説明のラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreatePasswordRegistAttentionLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.InputPasswordAttention;
        builder.LocalPosition = new VFPosition(160f, 36f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 10;

        return builder;
    }

    /// <summary>
    /// Google引き継ぎタイトル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateGoogleTransferTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.GoogleTransferTitle;
        builder.LocalPosition = new VFPosition(43f, -210f, 0f);
        builder.Height = 50;
        builder.Width = 400;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 18;

        return builder;
    }

    /// <summary>
    /// Google引き継ぎ生成 Bodyのラベル
    /// </summary>
    private static IVFGameObjectBuilder CreateGoogleTransferBodyLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.GoogleTransferBody;
        builder.LocalPosition = new VFPosition(0f, -265f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 16;

        return builder;
    }

    /// <summary>
    /// 引き継ぎ確認ボタン生成
    /// </summary>
    private static IVFGameObjectBuilder CreateRegistButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        // The On sprite is used when the button is enabled and the Off sprite when it is disabled,
        // with a white tint in the disabled state.
        builder.Sprite = HelpAndSettingAtlas.TransferButtonOn;
        builder.DisableSprite = HelpAndSettingAtlas.TransferButtonOff;
        builder.Disabled = Color.white;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 250;
        builder.Height = 68;

        builder.Children.Add(CreateRegistButtonLabelBuilder());
        builder.AddSetting += ((GameObject gameObject) =>
        {
            // Adds a scale-up effect when the button is pressed.
            ButtonUtility.PressedScaleUpEffect(gameObject);
        });
        builder.LocalPosition = new VFPosition(5f, -152f, 0f);
        // Disabled while any of the three strings is null or empty. For example, if only the
        // confirmation field is empty, the button stays disabled.
        builder.IsEnabled += (() =>
        {
            if (string.IsNullOrEmpty(inputPrivateCode) || string.IsNullOrEmpty(inputPassword) || string.IsNullOrEmpty(inputConfirmPassword))
            {
                return false;
            }
            return true;
        });
        builder.OnClick += (() =>
        {
            // The typed ID is written into the session transfer data before the server check is
            // sent.
            SessionManager.Transfer.private_code = inputPrivateCode;
            // The checks and any screen change happen in this callback, once the DAO returns a dto
            // with is_valid_private_code.
            new CheckUserTransferInfoDao((dto) =>
            {
                bool isError = false;
                // Local checks: the ID is checked against the user's current ID, and the password
                // against its confirmation. Both results are stored in the static fields that the
                // error labels read.
                privateCodeErrorType = DataTransferErrorDisplayBuildHelper.GetPrivateCodeErrorType(inputPrivateCode, userPrivateCode);
                passwordErrorType = DataTransferErrorDisplayBuildHelper.GetPasswordErrorType(inputPassword, inputConfirmPassword);

                // A local ID error takes priority. The server's validity flag is only consulted
                // when the local check returns NONE.
                if (privateCodeErrorType != DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE)
                {
                    isError = true;
                    inputPrivateCodeBgSprite.color = "#ffcccc".HexToColor();
                    // With no label shown, a new one is created under ScrollObject. With a label
                    // shown, that label is flagged for removal, and its AfterDestroy rebuilds it
                    // from the new error type, which refreshes the message.
                    if (privateCodeErrorObj == null)
                    {
                        CreatePrivateCodeErrorDetailLabelBuilder(new VFPosition(0f, 70f, 0f)).Create(ScrollObject);
                    }
                    else
                    {
                        isPrivateCodeErrorDestroy = true;
                        privateCodeErrorObj = null;
                    }
                }
                else if (!dto.is_valid_private_code)
                {
                    // Reached only when the local ID check passed but the server reports the code
                    // as not valid. The type is set to DUPLICATE so the label shows that message.
                    isError = true;
                    inputPrivateCodeBgSprite.color = "#ffcccc".HexToColor();
                    privateCodeErrorType = DataTransferErrorDisplayBuildHelper.PrivateCodeError.DUPLICATE;
                    if (privateCodeErrorObj == null)
                    {
                        CreatePrivateCodeErrorDetailLabelBuilder(new VFPosition(0f, 70f, 0f)).Create(ScrollObject);
                    }
                    else
                    {
                        isPrivateCodeErrorDestroy = true;
                        privateCodeErrorObj = null;
                    }
                }
                else
                {
                    // Valid ID: the box goes back to white and the label is flagged for removal.
                    // Its AfterDestroy sees NONE and does not rebuild it.
                    inputPrivateCodeBgSprite.color = Color.white;
                    isPrivateCodeErrorDestroy = true;
                    privateCodeErrorObj = null;
                }

                // The password is checked independently of the ID. A single press can therefore
                // show both error labels, at y = 70 and y = -100.
                if (passwordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
                {
                    isError = true;
                    inputPasswordBgSprite.color = "#ffcccc".HexToColor();
                    inputConfirmPasswordBgSprite.color = "#ffcccc".HexToColor();
                    if (passwordErrorObj == null)
                    {
                        CreatePasswordErrorDetailLabelBuilder(new VFPosition(0f, -100f, 0f)).Create(ScrollObject);
                    }
                    else
                    {
                        isPasswordErrorDestroy = true;
                        passwordErrorObj = null;
                    }
                }
                else
                {
                    inputPasswordBgSprite.color = Color.white;
                    inputConfirmPasswordBgSprite.color = Color.white;
                    isPasswordErrorDestroy = true;
                    passwordErrorObj = null;
                }
                // On any error the form stays open with its tinted boxes and labels, and nothing
                // is passed on.
                if (isError)
                {
                    return;
                }

                // Both checks passed: the popup is closed, and the confirmation popup opens in
                // REGIST mode with the typed ID and password.
                DataTransferBuildHelper.DestroyPopup();
                DataTransferModifyConfirmPopupBuildHelper.Initialize(DataTransferDisplayType.REGIST, inputPrivateCode, inputPassword);
            }).Execute();
        });

        return builder;
    }

    /// <summary>
    /// 引き継ぎ確認ボタンのラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateRegistButtonLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ButtonLabel;
        builder.Message = Message.TransferRegistButton;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 19;
        builder.Width = 250;
        builder.Height = 68;

        return builder;
    }

    /// <summary>
    /// Google引き継ぎ確認ボタン生成
    /// </summary>
    private static IVFGameObjectBuilder CreateGoogleTransferButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.TransferButtonOn;
        builder.DisableSprite = HelpAndSettingAtlas.TransferButtonOff;
        builder.Disabled = Color.white;
        builder.LocalPosition = new VFPosition(5f, -330f, 0f);
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 250;
        builder.Height = 68;
        builder.Children.Add(CreateGoogleTransferButtonLabelBuilder());
        // Closes the form, shows the loading indicator and starts the cloud save with the current
        // ID. ShowGoogleCompletePopup, subscribed in Initialize, handles the completion.
        builder.OnClick = (() =>
        {
            DataTransferBuildHelper.DestroyPopup();
            VFLoadingIndicator.Show();
            GoogleTransferManager.Instance.SaveToCloud(userPrivateCode);
        });
        builder.SE = ResourceSE.SE_01;
        // Enabled only when a password was already registered when Initialize ran. The flag is not
        // refreshed while the form is open.
        builder.IsEnabled += (() => isRegisted);
        return builder;
    }

    /// <summary>
    /// Google引き継ぎ確認ボタンのラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateGoogleTransferButtonLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ButtonLabel;
        builder.Message = Message.GoogleTransferRegistButton;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 19;
        builder.Width = 250;
        builder.Height = 68;

        return builder;
    }

    /// <summary>
    /// A centred 300-wide note under the Google button, at y = -372.
    /// </summary>
    private static IVFGameObjectBuilder CreateGoogleTransferAttentionLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.GoogleTransferRegistAttention;
        builder.LocalPosition = new VFPosition(0f, -372f, 0f);
        builder.Height = 50;
        builder.Width = 300;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 14;

        return builder;
    }

    /// <summary>
    /// 注意事項タイトル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateAttentionTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferAttentionTitle;
        // The notes section runs down the panel: the title at -410, the upper body at -437 and the
        // 100-high lower body at -500, all relative to the Google panel.
        builder.LocalPosition = new VFPosition(-15f, -410f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 16;

        return builder;
    }

    /// <summary>
    /// 注意事項ラベル上半分
    /// </summary>
    private static IVFGameObjectBuilder CreateAttentionBodyTopLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferAttentionBodyTop;
        builder.LocalPosition = new VFPosition(0f, -437f, 0f);
        builder.Height = 50;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 16;

        return builder;
    }

    /// <summary>
    /// 注意事項ラベル下半分
    /// </summary>
    private static IVFGameObjectBuilder CreateAttentionBodyBottomLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferAttentionBodyBottom;
        builder.LocalPosition = new VFPosition(0f, -500f, 0f);
        builder.Height = 100;
        builder.Width = 375;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 16;

        return builder;
    }

    /// <summary>
    /// Runs through GoogleTransferManager's CompleteSaveData. It hides the loading indicator that
    /// the Google button showed, then opens a close-only popup built from two labels. Closing that
    /// popup sets IsDestroy, which tears down any part of the form still alive.
    /// </summary>
    private static void ShowGoogleCompletePopup()
    {
        VFLoadingIndicator.Hide();
        PopupBuildHelper.CreateCommonClosePopup(
            CreatePopupLabelBuilderList(),
            () => { IsDestroy = true; },
            PopUpAtlas.CommonMaskBackground
        );
    }

    /// <summary>
    /// ポップアップのラベル一覧
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList()
    {
        // The title comes first and the body second. Each label sets its own position (y = 37 and
        // y = -30).
        IList<IVFGameObjectBuilder> result = new List<IVFGameObjectBuilder>();
        result.Add(CreateGoogleCompleteLabel());
        result.Add(CreateGoogleCompletePasswordEntryLabel());
        return result;
    }

    /// <summary>
    /// Google引き継ぎポップアップ完了タイトルラベル生成
    /// </summary>
    private static VFLabelBuilder CreateGoogleCompleteLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0f, 37f, 0f);
        builder.Message = Message.GoogleTransferRegistCompleteTitle;
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 8;
        builder.Alignment = NGUIText.Alignment.Center;
        // The title uses the site's main colour. The body below is black.
        builder.FontColor = SiteSettings.SiteColorMain;
        return builder;
    }

    /// <summary>
    /// Google引き継ぎポップアップ完了本文ラベル生成
    /// </summary>
    private static VFLabelBuilder CreateGoogleCompletePasswordEntryLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0f, -30f, 0f);
        builder.Message = Message.GoogleTransferRegistCompleteBody;
        builder.Height = 172;
        builder.Width = 306;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.MaxLine = 8;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = Color.black;
        return builder;
    }

    /// <summary>
    /// 引き継ぎID入力エラーの詳細ラベル生成
    /// </summary>
    private static VFLabelBuilder CreatePrivateCodeErrorDetailLabelBuilder(VFPosition pos)
    {
        // An error-detail label placed under ScrollObject. It is created, flagged for removal and
        // rebuilt according to the register button's results.
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = pos;
        // Removal is driven only by isPrivateCodeErrorDestroy, which the register button sets to
        // true.
        builder.IsDestroy = (() => isPrivateCodeErrorDestroy);

        // After removal, the flag is reset and, if an error is still recorded, a fresh label is
        // built at the same position. For example, if a second press changes the error to
        // DUPLICATE, the old label is removed and a new one shows the DUPLICATE message.
        builder.AfterDestroy = (delegate()
        {
            isPrivateCodeErrorDestroy = false;
            if (privateCodeErrorType != DataTransferErrorDisplayBuildHelper.PrivateCodeError.NONE)
            {
                CreatePrivateCodeErrorDetailLabelBuilder(pos).Create(ScrollObject);
            }
        });
        // Records the live label so the next press knows one is on screen.
        builder.AddSetting = ((GameObject obj) =>
        {
            privateCodeErrorObj = obj;
        });

        // The message is chosen once, when the builder is made. Changing the shown text therefore
        // means destroying the label and rebuilding it.
        builder.Message = DataTransferErrorDisplayBuildHelper.GetPrivateCodeErrorMessage(privateCodeErrorType);
        builder.Height = 50;
        builder.Width = 325;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 13;
        builder.MaxLine = 8;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.FontColor = Color.white;

        return builder;
    }

    /// <summary>
    /// パスワード入力エラーの詳細ラベル生成
    /// </summary>
    private static VFLabelBuilder CreatePasswordErrorDetailLabelBuilder(VFPosition pos)
    {
        // The same lifecycle as the ID error label, driven by isPasswordErrorDestroy and
        // passwordErrorType.
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = pos;
        builder.IsDestroy = (() => isPasswordErrorDestroy);

        builder.AfterDestroy = (delegate()
        {
            isPasswordErrorDestroy = false;
            if (passwordErrorType != DataTransferErrorDisplayBuildHelper.PasswordError.NONE)
            {
                // Rebuilt only while a password error is still recorded, so a valid second press
                // leaves this label removed.
                CreatePasswordErrorDetailLabelBuilder(pos).Create(ScrollObject);
            }
        });
        builder.AddSetting = ((GameObject obj) =>
        {
            passwordErrorObj = obj;
        });

        // The message is taken from the stored passwordErrorType when this builder is made.
        builder.Message = DataTransferErrorDisplayBuildHelper.GetPasswordErrorMessage(passwordErrorType);
        builder.Height = 50;
        builder.Width = 325;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 13;
        builder.MaxLine = 8;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.FontColor = Color.white;

        return builder;
    }
}
