/*
 * Builds a small modal popup announcing an event story release: a full-screen mask, plus a
 * background holding a charm sprite, a text label, a check button and a close button. CreatePanel
 * owns a local isExist flag, and both buttons close the popup by clearing it through the shared
 * destroyPanel action. From then on the panel's IsDestroy reports true. Once the panel is
 * destroyed, AfterDestroy runs the caller's afterClosePopup. The check button also opens the story
 * selection popup before running onOpenStoryPopup.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class EventStoryReleasePopup
{   
    /// <summary>
    /// Values follow member order, from Mask = 0 to Charm = 5, and each child builder takes its
    /// NameAndDepth from one of them.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        Label,
        CheckButton,
        CloseButton,
        Charm,
    }

    public void Create(Action afterClosePopup = null, Action onOpenStoryPopup = null)
    {
        // Left null, so Create passes no window-closed handler, and closing is driven by the
        // panel's IsDestroy check instead.
        Action<GameObject> onWindowClosed = null;

        CreatePanel(afterClosePopup, onOpenStoryPopup).Create(onWindowClosed);
    }

    IVFGameObjectBuilder CreatePanel(Action afterClosePopup, Action onOpenStoryPopup)
    {    
        // The lambdas below capture this variable, so destroyPanel and IsDestroy share this one
        // flag for as long as this panel lives.
        var isExist = true;
        Action destroyPanel = () => isExist = false;

        var panel = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupBase,
            Children =
            {
                CreateMask(),
                CreateBackground(destroyPanel, onOpenStoryPopup)
            },
            IsDestroy = () => !isExist,
            AfterDestroy = () =>
            {
                if (afterClosePopup != null) afterClosePopup();
            }
        };
        return panel;
    }
    
    VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(center: VFPositionType.Center, y: 0.0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }
    
    VFGameObjectBuilder CreateBackground(Action close, Action onOpenStoryPopup)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            Position = new VFPosition(2.0f, 36.0f),
            Animation = new PopupAnimation(),
            Children = { CreateCharmHeelRightBuilder(), CreateEventStoryNameLabel(), CreateCheckButton(close, onOpenStoryPopup), CreateCloseButton(close) },
        };
    }
    
    static VFGameObjectBuilder CreateCharmHeelRightBuilder()
    {
        // The constructor callback receives the created GameObject and sets its UIWidget pivot to
        // Top, so the charm's Position is measured from its top edge.
        return new VFGameObjectBuilder(gameObject => {
                var widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
            }) {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmHighHeelLeft,
            Position = new VFPosition(138.0f, 126.0f, 0.0f),
            Animation = new CharmLeftAnimation()   
        };
    }
    
    LabelBuilder CreateEventStoryNameLabel()
    {   
        return new LabelBuilder {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0.0f, 25.0f),
            ExternalTextKey = "event_bonus_release_event_story",
            Height = 60,
            Width = 310,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            SpacingY = 5,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    ButtonBuilder CreateCheckButton(Action close, Action onOpenStoryPopup)
    {
        return new ButtonBuilder
        {
            NameAndDepth = Depth.CheckButton,  
            Sprite = PopUpAtlas.ButtonPopupRed,
            ExternalTextKey = "member_story_release_popup_button",
            Width = 240,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0.0f, -53.0f),
            SE = ResourceSE.SE_02,

            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () => 
            {         
                // The selection popup is created first, then this popup is flagged for
                // destruction, then the caller is notified, so onOpenStoryPopup runs after the new
                // popup exists.
                SelectEventStoryPopupBuildHelper.Create();     

                close ();

                if (onOpenStoryPopup != null) onOpenStoryPopup();
            }
        };
    }

    VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var button = new ButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,  
            Sprite = PopUpAtlas.ButtonPopupBrown,
            ExternalTextKey = "common_button_close",
            Position = new VFPosition(5.0f, -134.0f),
            SE = ResourceSE.SE_02,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = closeEvent
        };
        return button;
    }
}
