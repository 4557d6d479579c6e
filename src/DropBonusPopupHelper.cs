/*
 * Shows a drop-bonus popup. Create stores the dto in a static field and queues the background
 * image for pre-download, and the panel is built only when the pre-download callback runs.
 * CreatePanel puts a full-screen mask and a background builder under a popup panel, and the
 * background builder carries the icon, two caption labels, the close button and an opening-effect
 * prefab. The icon and the second caption each pick item or card content by the same test on
 * icon_image_file_name. The close button sets IsPanelDestroy, the panel's IsDestroy delegate reads
 * it, and closeAction is tied to AfterDestroy.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ボーナスポップアップヘルパー.
/// </summary>
public class DropBonusPopupHelper
{
    /// <summary>
    /// 背景画像.
    /// </summary>
    private const string BG_IMAGE_FILE_NAME = "bg_drop_bonus_popup.png";

    /// <summary>
    /// Depth.
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// マスク.
        /// </summary>
        Mask,

        /// <summary>
        /// 背景.
        /// </summary>
        Background,

        /// <summary>
        /// アイコン.
        /// </summary>
        Icon,

        /// <summary>
        /// キャプションラベル.
        /// </summary>
        CaptionLabel,

        /// <summary>
        /// 閉じるボタン.
        /// </summary>
        CloseButton
    }

    /// <summary>
    /// ポップアップ状態.
    /// </summary>
    private enum Status
    {
        /// <summary>
        /// アニメーションなし.
        /// </summary>
        Idle,

        /// <summary>
        /// ポップアップオープンアニメーション.
        /// </summary>
        OpenAnime,

        /// <summary>
        /// ポップアップクローズアニメーション(現状使ってない).
        /// </summary>
        CloseAnime
    }

    /// <summary>
    /// ダイアログ表示状態.
    /// </summary>
    private Status AnimeStatus;

    /// <summary>
    /// 完全に消すかどうか.
    /// </summary>
    private bool IsPanelDestroy = false;

    /// <summary>
    /// Static, so all instances share it and it holds the dto from the latest Create call on any
    /// instance. The caption is read from it when the builders are made, and the icon only when its
    /// AddSetting runs.
    /// </summary>
    private static DropBonusDto Dto;

    /// <summary>
    /// ポップアップを表示する.
    /// </summary>
    /// <param name="dto">ドロップボーナスDTO</param>
    /// <param name="closeAction">ポップアップを閉じる時のコールバック</param>
    public void Create(DropBonusDto dto, Action closeAction)
    {
        // Stored before the download starts because the caption builders and the static
        // CreateIconBuilder read the dto only from this field.
        Dto = dto;

        // 背景画像の事前DL
        SingletonBehaviour<ImageLoader>.Instance.AddPreDownloadGeneralImage(
            SrcServer.EventOfferBattle + BG_IMAGE_FILE_NAME,
            ImageLoader.SaveDirectoryType.PERSISTENT);

        // パネル作成
        SingletonBehaviour<ImageLoader>.Instance.StartPreDownload(
            (result) =>
            {
                // パネル作成
                this.CreatePanel(closeAction).Create();
            });
    }

    /// <summary>
    /// パネル作成.
    /// </summary>
    /// <param name="closeAction">ポップアップを閉じる時のアクション.</param>
    /// <returns>パネル.</returns>
    IVFPanelBuilder CreatePanel(Action closeAction)
    {
        // IsDestroy is a delegate, so each call reads the current IsPanelDestroy value rather than
        // the false it held when the builder was made.
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupBase,
            IsDestroy = () => { return this.IsPanelDestroy; }
        };

        // With a null closeAction no AfterDestroy is assigned, so nothing is set to run after the
        // panel is destroyed.
        if (closeAction != null)
        {
            panelBuilder.AfterDestroy = () =>
            {
                closeAction();
            };
        }

        // The mask is added before the background, and Depth.Mask (0) is the lowest value of the
        // enum, below Background (1).
        panelBuilder.Children.Add(this.CreateMaskBuilder());
        panelBuilder.Children.Add(this.CreateBackgroundPopupBuilder());

        return panelBuilder;
    }

    ///<summary>
    /// マスク.
    ///</summary>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        // The mask is placed at the origin and sized by ScreenUtil.MaskWidth and MaskHeight; it
        // uses a sliced sprite, so stretching to that size keeps the sprite's borders unscaled.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// 背景のポップアップ画像ビルダを生成する.
    /// </summary>
    /// <returns>ポップアップ画像ビルダ</returns>
    IVFGameObjectBuilder CreateBackgroundPopupBuilder()
    {
        var popupBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0, 0, 0)
        };

        popupBuilder.AddSetting = (gameobject) =>
        {
            // The texture component starts empty and is filled by the LoadGeneralImage callback,
            // using the same path that Create queued for pre-download.
            var bgImage = gameobject.AddComponent<UITexture>();
            bgImage.depth = 1;
            bgImage.name = Depth.Background.ToString();
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(
                SrcServer.EventOfferBattle + BG_IMAGE_FILE_NAME,
                (texture) =>
                {
                    // The texture is assigned first and its size is copied after, so until this
                    // callback runs the UITexture keeps its default size and shows no image.
                    bgImage.mainTexture = texture;

                    // 本来の画像の大きさを設定する
                    bgImage.width = texture.width;
                    bgImage.height = texture.height;
                },
            ImageLoader.SaveDirectoryType.PERSISTENT);
        };

        // The rotate animation sits on the background builder, which is the parent of every
        // element added below.
        popupBuilder.Animation = new PopupRotateAnimation();
        // Children are added in the order icon, caption, gift-box note, close button, effect
        // prefab; by y position they run from the caption at 85, through the icon at -23 and the
        // note at -137, down to the button at -256.
        popupBuilder.Children.Add(CreateIconBuilder());

        // キャプションテキストを設定
        popupBuilder.Children.Add(this.CreateCaptionLabelBuilder());

        // 報酬が贈答ボックスにも付与される旨のテキストを設定
        popupBuilder.Children.Add(this.CreateGetItemMemberCaptionLabelBuilder());

        // クローズボタンを指定.
        popupBuilder.Children.Add(this.CreateCloseButtonBuilder());

        // ポップアップオープンプレハブビルダーを生成.
        popupBuilder.Children.Add(CreatePrefabBuilder());

        return popupBuilder;
    }

    /// <summary>
    /// キャプションラベルビルダーを生成
    /// </summary>
    /// <returns>キャプションラベルビルダー</returns>
    IVFGameObjectBuilder CreateCaptionLabelBuilder()
    {
        // Dto.caption is read when this builder is created, which happens inside CreatePanel
        // during the pre-download callback.
        return new LabelBuilder
        {
            NameAndDepth = Depth.CaptionLabel,
            Text = Dto.caption,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            FontColor = Color.black,
            Width = 350,
            Height = 60,
            SpacingY = 2,
            Alignment = NGUIText.Alignment.Center,
            LocalPosition = new VFPosition(0, 85, 0),
        };
    }

    /// <summary>
    /// 報酬が贈答ボックスにも付与される旨のキャプションラベルビルダーを生成.
    /// </summary>
    /// <returns>キャプションラベルビルダー</returns>
    IVFGameObjectBuilder CreateGetItemMemberCaptionLabelBuilder()
    {
        // Uses Depth.CaptionLabel, the same value as the main caption.
        LabelBuilder label = new LabelBuilder();
        label.NameAndDepth = Depth.CaptionLabel;

        // アイテムの場合とキャラクターの場合でテキストを変える
        if (string.IsNullOrEmpty(Dto.icon_image_file_name))
        {
            // A null or empty icon_image_file_name is also the case where CreateIconBuilder loads
            // a card thumbnail, so this key goes with the card icon and the other key goes with
            // the item icon.
            label.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText(
                "drop_bonus_popup_label_to_present_box");
        }
        else
        {
            label.Text = SingletonBehaviour<ExternalTextController>.Instance.GetText(
                "achievement_label_to_present_box");
        }

        label.Font = ResourceFont.MainFont;
        label.FontSize = 14;
        // This text is size 14 and grey, below the icon, while the main caption is size 22 and
        // black.
        label.FontColor = StringUtil.HexToColor("#888888");
        label.Width = 350;
        label.Height = 60;
        label.SpacingY = 2;
        label.Alignment = NGUIText.Alignment.Center;
        label.LocalPosition = new VFPosition(0, -137, 0);
        return label;
    }

    /// <summary>
    /// アイコンビルダーを生成
    /// </summary>
    /// <returns>アイコンビルダー</returns>
    static VFGameObjectBuilder CreateIconBuilder()
    {
        // Static, so it reaches the dto only through the static Dto field, and reads it only when
        // AddSetting runs.
        var iconObj = new VFGameObjectBuilder();
        iconObj.LocalPosition = new VFPosition(0, -23, 0);
        iconObj.NameAndDepth = Depth.Icon;
        iconObj.AddSetting = (gameObject) =>
        {
            var iconImage = gameObject.AddComponent<UITexture>();
            // The name comes from EventBonusDepth.RewardItemIcon, while the builder itself uses
            // this class's Depth.Icon.
            iconImage.name = EventBonusDepth.RewardItemIcon.ToString();
            iconImage.depth = 13;

            // アイテム画像URLが設定されている場合
            if (!string.IsNullOrEmpty(Dto.icon_image_file_name))
            {
                // Item case: the file name is appended to SrcServer.Item and the image is loaded
                // directly into iconImage.
                SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(
                    iconImage,
                    SrcServer.Item + Dto.icon_image_file_name,
                    null,
                    ImageLoader.SaveDirectoryType.PERSISTENT);
            }
            else
            {
                // Card case: m_card_id and evolve_illust_flag select the square thumbnail loaded
                // into iconImage.
                SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
                    ImageLoader.CardImageType.THUMB_SQUARE,
                     iconImage,
                     Dto.m_card_id,
                     Dto.evolve_illust_flag);
            }

            // The size is fixed at 126 by 124 right after the load is requested, unlike the
            // background, which takes the texture's own size.
            iconImage.width = 126;
            iconImage.height = 124;
        };

        return iconObj;
    }

    /// <summary>
    /// クローズボタンビルダーを生成
    /// </summary>
    /// <returns>クローズボタンビルダー</returns>
    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        return new ButtonBuilder()
        {
            Sprite = PopUpAtlas.ButtonPopupBrown,
            ExternalTextKey = "common_button_close",
            LocalPosition = new VFPosition(0, -256, 0),
            NameAndDepth = Depth.CloseButton,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // This is the only place the flag becomes true, so it is the only route to
                // IsDestroy returning true.
                this.IsPanelDestroy = true;
            }
        };
    }

    /// <summary>
    /// ポップアップオープンプレハブビルダーを生成.
    /// </summary>
    /// <returns>ポップアップオープンプレハブビルダー.</returns>
    static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The callback sets the instantiated prefab's UIPanel depth to 5001. GetComponent returns
        // null when there is no UIPanel, so the prefab must carry one.
        var prefabBuilder = new VFPrefabBuilder((gameObject) =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.depth = 5001;
        });

        var prefab = new PopupOpenEffectPrefab();
        prefabBuilder.Name = "PopupOpenEffect";
        prefabBuilder.Prefab = prefab;
        return prefabBuilder;
    }
}
