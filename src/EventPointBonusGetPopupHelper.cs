/*
 * Shows a popup announcing an event point bonus, with a background image, the points earned, a
 * caption, a reward icon, a present-box notice, a close button and an effect prefab. Create stores
 * the DTO in a static field and queues the background image for pre-download. The panel is built
 * only inside the pre-download callback, and every builder method then reads the DTO from that
 * static field. Closing works through a flag: the close button sets IsPanelDestroy, the panel's
 * IsDestroy delegate reports it, and AfterDestroy then runs the caller's closeAction.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class EventPointBonusGetPopupHelper
{
    // パネルの削除判定
    private bool IsPanelDestroy = false;
    private EventPointBonusGetPopupHelper.Status AnimeStatus;
    /// <summary>
    /// Static so the static CreateIconBuilder can read it. It is shared by all instances, so each
    /// call to Create replaces the DTO that any instance's later builders will read.
    /// </summary>
    private static EventPointBonusDto Dto;

    private enum Status
    {
        // 待機
        Idle,
        // 開く
        OpenAnime,
        // 閉じる
        CloseAnime
    }

    /// <summary>
    /// Each member is passed as NameAndDepth to the child builder of the same name.
    /// </summary>
    private enum Depth
    {
        // 透明背景
        Mask,
        // 背景
        Background,
        // アイコン
        Icon,
        // 獲得ラベル
        ClearPointLabel,
        // 獲得リソースラベル
        CaptionLabel,
        // 閉じるボタン
        CloseButton,
    }


    /// <summary>
    /// dto must not be null, because it is dereferenced at once. The background path and save
    /// directory queued here match the ones LoadGeneralImage uses in CreateBackgroundPopupBuilder.
    /// </summary>
    public void Create(EventPointBonusDto dto, Action closeAction)
    {
        Dto = dto;
        SingletonBehaviour<ImageLoader>.Instance.AddPreDownloadGeneralImage(SrcServer.EventMypage + dto.bg_image_file_name, ImageLoader.SaveDirectoryType.PERSISTENT);

        SingletonBehaviour<ImageLoader>.Instance.StartPreDownload(result =>
        {
            // The callback's result is ignored, so the panel is built whatever the pre-download
            // reports.
            CreatePanel(closeAction).Create();
        });
    }

    private IVFPanelBuilder CreatePanel(Action closeAction)
    {
        // closeAction is called only after the panel is destroyed, which happens once
        // IsPanelDestroy becomes true; a null closeAction would throw at that point.
        return new VFPanelBuilder()
        {
            NameAndDepth = NewPanelDepth.PopupBase, IsDestroy = () => IsPanelDestroy, AfterDestroy = () => closeAction(),
            Children = { CreateMaskBuilder(), CreateBackgroundPopupBuilder() }
        };
    }

    // ダークマスク作成
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = EventPointBonusGetPopupHelper.Depth.Mask, LocalPosition = new VFPosition(0f, 0f, 0f), Sprite = PopUpAtlas.CommonMaskBackground, Height = ScreenUtil.MaskHeight, Width = ScreenUtil.MaskWidth, SpriteType = UIBasicSprite.Type.Sliced
        };
        return builder;
    }

    // 背景＆ボタン表示
    private IVFGameObjectBuilder CreateBackgroundPopupBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = EventPointBonusGetPopupHelper.Depth.Background;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        // Runs on the created GameObject; the texture's width and height are set from the loaded
        // image, so the popup background takes the image's own size.
        builder.AddSetting += (gameobject) =>
        {
            UITexture uiTexture = gameobject.AddComponent<UITexture>();
            uiTexture.depth = 1;
            uiTexture.name = EventPointBonusGetPopupHelper.Depth.Background.ToString();
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(SrcServer.EventMypage + Dto.bg_image_file_name, delegate(Texture2D texture)
            {
                uiTexture.mainTexture = texture;
                uiTexture.width = texture.width;
                uiTexture.height = texture.height;
            }, ImageLoader.SaveDirectoryType.PERSISTENT);
        };
        builder.Animation = new PopupRotateAnimation();
        // All remaining content is attached as children of the background, not of the panel.
        builder.Children.Add(CreateClearPointLabelBuilder());
        builder.Children.Add(CreateIconBuilder());
        builder.Children.Add(CreateCaptionLabelBuilder());
        builder.Children.Add(CreateGetItemMemberCaptionLabelBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());
        builder.Children.Add(CreatePrefabBuilder());

        return builder;
    }

    // クリアポイントラベル
    private IVFGameObjectBuilder CreateClearPointLabelBuilder()
    {
        // The text is the point value followed by a localized suffix; for clear_point 500 it reads
        // "500" followed by that suffix.
        var builder = new LabelBuilder()
        {
            NameAndDepth = EventPointBonusGetPopupHelper.Depth.ClearPointLabel, Text = Dto.clear_point + SingletonBehaviour<ExternalTextController>.Instance.GetText("event_point_bonus_get_popup_label_pt"), Font = ResourceFont.MainFont, FontSize = 22, FontColor = Color.black, Width = 350, Height = 60, SpacingY = 2, Alignment = NGUIText.Alignment.Center, LocalPosition = new VFPosition(0f, 112f, 0f)
        };
        return builder;
    }

    // キャプションラベル
    private IVFGameObjectBuilder CreateCaptionLabelBuilder()
    {
        var builder = new LabelBuilder()
        {
            NameAndDepth = EventPointBonusGetPopupHelper.Depth.CaptionLabel, Text = Dto.caption, Font = ResourceFont.MainFont, FontSize = 22, FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null), Width = 350, Height = 60, SpacingY = 2, Alignment = NGUIText.Alignment.Center, LocalPosition = new VFPosition(0f, 51f, 0f)
        };
        return builder;
    }

    // プレゼントボックス送付ラベル
    private IVFGameObjectBuilder CreateGetItemMemberCaptionLabelBuilder()
    {
        var builder = new LabelBuilder();
        builder.NameAndDepth = EventPointBonusGetPopupHelper.Depth.CaptionLabel;
        // This uses the same test as CreateIconBuilder: with no icon file the reward is shown as a
        // card and gets the card wording, otherwise it gets the item wording.
        if (string.IsNullOrEmpty(Dto.icon_image_file_name))
        {
            builder.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("drop_bonus_popup_label_to_present_box");
        }
        else
        {
            builder.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText("drop_bonus_popup_item_label_to_present_box");
        }
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.FontColor = StringUtil.HexToColor("#888888", null);
        builder.Width = 350;
        builder.Height = 60;
        builder.SpacingY = 2;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.LocalPosition = new VFPosition(0f, -153f, 0f);
        return builder;
    }

    // ボーナスGET画像
    private static VFGameObjectBuilder CreateIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0f, -41f, 0f);
        builder.NameAndDepth = EventPointBonusGetPopupHelper.Depth.Icon;
        builder.AddSetting += (gameObject) =>
        {
            UITexture texture = gameObject.AddComponent<UITexture>();
            texture.name = EventBonusDepth.RewardItemIcon.ToString();
            texture.depth = 13;
            if (!string.IsNullOrEmpty(Dto.icon_image_file_name))
            {
                SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(texture, SrcServer.Item + Dto.icon_image_file_name, null, ImageLoader.SaveDirectoryType.PERSISTENT);
            }
            else
            {
                SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, texture, Dto.m_card_id, Dto.evolve_illust_flag, null);
            }
            // サイズ
            texture.width = 126;
            texture.height = 124;
        };
        return builder;
    }

    // 閉じるボタン
    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new ButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupBrown,
              ExternalTextKey = "common_button_close",
              LocalPosition = new VFPosition(0f, -256f, 0f),
              NameAndDepth = EventPointBonusGetPopupHelper.Depth.CloseButton
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // This only raises the flag; the panel's IsDestroy check then tears the popup down and
            // calls closeAction.
            IsPanelDestroy = true;
        };

        return builder;
    }

    // 演出用プレハブ作成
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var builder = new VFPrefabBuilder(gameObject =>
        {
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            // The effect prefab's UIPanel depth is set in the creation callback, so it draws by
            // that depth rather than the enum depths used for the other children.
            panel.depth = 5001;
        });
        var prefab = new LoginBonusEffectPrefab();
        builder.Name = "LoginBonusEffect";
        builder.Prefab = prefab;
        return builder;
    }
}
