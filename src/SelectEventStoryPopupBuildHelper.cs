/*
 * Builds the event-story selection popup. Create stores the caller's callback and fetches the
 * story list through EventStoryInfoDao, and only inside that response builds the panel tree: a
 * mask, and a popup base holding the close button, the charm and a scroll area with one button per
 * story. Static fields carry state between the builders, so the list must be loaded before
 * CreatePanelBuilder runs, and the scroll view must be captured before the scrollbar setting reads
 * it. Closing or picking a story sets IsDestroy, which the panel reads to tear itself down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class SelectEventStoryPopupBuildHelper
{
    /// <summary>
    /// Each member is passed as NameAndDepth to one element of the popup.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBase,
        PopupTitleBase,
        PopupTitleLabel,
        ScrollArea,
        Line,
        CaptionLabel,
        Charm,
        ColliderObject,
        Button,
        ButtonLabel,
        NewIcon,
        CloseButton,
        ScrollbarPrefab
    }

    /// <summary>
    /// Read by the panel through its IsDestroy hook; set by the close button and by any clicked
    /// story row.
    /// </summary>
    private static bool IsDestroy;
    private static List<StoryMapEventStoryInfoItemDto> StorymapEventStoryList;
    private static GameObject ScrollView;
    private static Action Callback;

    public static void Create(Action callback = null)
    {
        // Reset on every call because the field is static and stays true after the previous popup
        // closed.
        IsDestroy = false;
        Callback = callback;

        // The panel is built only inside the DAO response, since the scroll view builder reads
        // StorymapEventStoryList.
        new EventStoryInfoDao(dto => {
            StorymapEventStoryList = dto.event_story_list;
            CreatePanelBuilder().Create();
        }).Execute();

    }

    private static IVFGameObjectBuilder CreatePanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = NewPanelDepth.SemiPopupBase;
        builder.Children.Add(CreatePopupBaseBuilder());
        builder.Children.Add(CreateMaskBuilder());
        builder.IsDestroy += () => IsDestroy;
        // The caller's callback runs once the popup is gone, whether closed or left by a row.
        builder.AfterDestroy += () => { if (Callback != null) Callback(); };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Alpha 0.7 dims what lies behind the popup.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            Sprite = SubStoryMapAtlas.Mask,
            SpriteType = UIBasicSprite.Type.Sliced,
            Alpha = 0.7f,
        };
    }

    private static IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBase,
            Sprite = EventStoryMapAtlas.Background,
            LocalPosition = new VFPosition(0, 30),
            Animation = new PopupAnimation(),
            Children = {
                CreateCloseButtonBuilder(),
                CreateCharmMiddleObjectBuilder(),
                CreateScrollAreaBuilder()
            }
        };
    }

    private static IVFGameObjectBuilder CreateCharmMiddleObjectBuilder()
    {
        return new VFGameObjectBuilder(
            gameObject => {
                // Pivot at the top so the charm hangs down from its position.
                var widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
            }
        )
        {
            NameAndDepth = Depth.Charm,
            Sprite = EventStoryMapAtlas.HighHeel,
            Position = new VFPosition(135, 243),
            Animation = new CharmRightAnimation()
        };
    }

    private static IVFGameObjectBuilder CreateScrollAreaBuilder()
    {
        // The scroll view (280 by 358) fits inside this 285 by 360 area, with the scrollbar placed
        // at x 150 along its right edge.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ScrollArea,
            LocalPosition = new VFPosition(-2, -42),
            Width = 285,
            Height = 360,
            Children = {
                CreateScrollViewBuilder(),
                CreateScrollBarPrefabBuilder()
            }
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        var builder = new VFScrollViewBuilder(
            (gameObject) => {
                // Kept so the scrollbar setting can attach itself to this UIScrollView.
                ScrollView = gameObject;
            }
            );

        builder.NameAndDepth = NewPanelDepth.SemiPopupScrollView;
        builder.Height = 358;
        builder.Width = 280;
        builder.LocalPosition = new VFPosition(-2, 0);
        builder.DisableDragIfFits = true;

        // Rows are stacked 60 units apart from the top: index 0 at y 0, index 1 at -60, index 2 at
        // -120.
        for (int i = 0; i < StorymapEventStoryList.Count; i++)
        {
            builder.Children.Add(
                CreateStorySelectButton(StorymapEventStoryList[i], -60 * i)
            );
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        var builder = new VFPrefabBuilder();

        var loader = new LoadVerticalScrollbarPrefab();
        builder.Prefab = loader;

        builder.NameAndDepth = Depth.ScrollbarPrefab;
        builder.LocalPosition = new VFPosition(150, 0);
        // Runs after the prefab is instantiated; ScrollView must already be set, which relies on
        // the scroll view being added before this builder in the scroll area's children.
        builder.AddSetting += (gameObject) => {
            var widget = gameObject.GetComponentInChildren<UIWidget>();
            widget.height = 350;
            widget.width = 4;
            var bar = gameObject.GetComponent<UIScrollBar>();
            var barLabel = gameObject.GetComponentInChildren<UISprite>();
            barLabel.depth = 10;
            var panel = ScrollView.GetComponent<UIScrollView>();
            panel.verticalScrollBar = bar;
            panel.ResetPosition();
            // With a bar size under 0.95 the list is taller than the view, so the bar is forced
            // visible; otherwise the prefab's own show condition stays.
            if (bar.barSize < 0.95f)
            {
                panel.showScrollBars = UIScrollView.ShowCondition.Always;
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateStorySelectButton(StoryMapEventStoryInfoItemDto eventStory, float positionY)
    {
        var builder = new ButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.LocalPosition = new VFPosition(0, positionY);
        // Released stories get the gold base, others the gray one.
        if (eventStory.is_release)
        {
            builder.Sprite = EventStoryMapAtlas.ButtonOn;
        }
        else
        {
            builder.Sprite = EventStoryMapAtlas.ButtonOff;
        }
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.Disabled = Color.white;
        // IsDestroy is set at once so the popup closes while the read notification is sent; the
        // story starts only after that request answers.
        builder.OnClick += () => {
            IsDestroy = true;
            SessionManager.Story.SelectStoryId = eventStory.story_id;
            new EventStoryReadNotificationDao(
                result => {
                    StoryManager.SelectStoryStart(eventStory.story_id);
                }).Execute();
        };
        // The collider child carries UIDragScrollView so dragging on a row scrolls the list.
        builder.Children.Add(CreateScrollObjectBuilder());
        builder.Children.Add(CreateStorySelectButtonLabel(eventStory.chapter_name, eventStory.is_release));
        // The new icon is shown only for stories with unread content.
        if (eventStory.notice_flag)
        {
            builder.Children.Add(CreateNewIconBuilder());
        }
        // The button's enabled state follows is_release, matching the gray sprite and label used
        // for unreleased rows.
        builder.IsEnabled += () => eventStory.is_release;
        return builder;
    }

    private static LabelBuilder CreateStorySelectButtonLabel(string text, bool is_release)
    {
        var builder = new LabelBuilder();
        builder.NameAndDepth = Depth.ButtonLabel;
        builder.LocalPosition = new VFPosition(0, -4);
        builder.Height = 60;
        builder.Width = 260;
        builder.Text = text;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        if (is_release)
        {
            builder.FontColor = Color.white;
        }
        else
        {
            // Unreleased titles use a light gray text to match the gray button base.
            builder.FontColor = StringUtil.HexToColor("#B9B9B9");
        }
        builder.SpacingY = 3;
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = Color.black;
        builder.AddSetting += (gameObject) => {
            var label = gameObject.GetComponent<UILabel>();
            label.effectDistance = new Vector2(2, 2);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.NewIcon,
            Sprite = SubStoryMapAtlas.NewIcon,
            LocalPosition = new VFPosition(-114, 29),
            HasBoxCollider = false,
            LocalScale = new Vector3(0.85f, 0.85f),
            LocalEulerAngles = new Vector3(0, 0, 7)
        };
    }

    private static IVFGameObjectBuilder CreateScrollObjectBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ColliderObject;
        builder.HasBoxCollider = true;
        builder.Height = 90;
        builder.Width = 300;
        builder.AddSetting += (gameObject) => {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new ButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = SubStoryMapAtlas.CloseButton;
        builder.Width = 130;
        builder.Position = new VFPosition(0, -252);
        builder.ExternalTextKey = "common_button_close";
        builder.FontSize = 18;
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Only raises the flag; the panel reads it, destroys itself and then runs the caller's
        // callback.
        builder.OnClick += () => { IsDestroy = true; };
        return builder;
    }
}
