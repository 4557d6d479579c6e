/*
 * Builds the event header panel and runs its slide animation and its stamina pop-up balloons. The
 * header is a background strip at the top of the screen. On it sit a gem icon with an effect
 * prefab, a coin count label, an event title, and two stamina buttons: a routine stamina button
 * with a filled bar, and a battle stamina button with one gauge cell per point.
 * CreateCommonHeaderPanel must run first, because only the background's AddSetting stores
 * ParentGameObject, and Update later rebuilds the coin label and both buttons under that object.
 * All state is static and shared by every closure here, so building a new header resets the flags
 * left by the previous one. Hide and Show only change Status; the movement happens in the
 * background's UpdatePosition callback.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EventHeaderBuildHelper
{
    /// <summary>
    /// Each builder below takes one of these as its NameAndDepth; the balloon root reuses
    /// StaminaGauge rather than having its own entry.
    /// </summary>
    public enum Depth
    {
        Background = 0,
        ValueBase = 1,
        OfferStaminaGauge = 2,
        OfferStaminaObject = 3,
        OfferStaminaPartition = 4,
        OfferStaminaButton = 5,
        Gem = 6,
        Level = 7,
        StaminaGauge = 8,
        StaminaBar = 9,
        StaminaButton = 10,
        UpdateParts = 11,
        CoinNumLabel = 12,
        EventTitleLabel = 13,
        Balloon = 14,
        BalloonClock = 15,
        BalloonStamina = 16,
        TimeLabel = 17,
        StaminaLabel = 18
    }

    /// <summary>
    /// Set to true each time the background is built in CreateCommonHeader.
    /// </summary>
    public static bool IsStatusButtonEnabled { get; set; }

    /// <summary>
    /// Slide state machine: Hide moves Apparent to SlideOut, which becomes Waiting once the header
    /// reaches WaitingPositionY; Show moves any state to SlideIn, which becomes Apparent at
    /// DisplayPositionY.
    /// </summary>
    private enum HeaderStatus
    {
        Apparent = 0,
        SlideOut = 1,
        Waiting = 2,
        SlideIn = 3
    }

    /// <summary>
    /// Chooses which balloon contents CreateBalloonRootBuilder and CreateStaminaIconBuilder
    /// produce.
    /// </summary>
    private enum StaminaType
    {
        Stamina = 0,
        OfferStamina = 1
    }

    /// <summary>
    /// Spacing between battle stamina gauge cells: cells 0 to 3 use 14.5, cells from index 4 use
    /// 15.2, both measured from an x offset of 13.8 (cell 2 sits at 42.8, cell 4 at 74.6).
    /// </summary>
    private const float OfferStaminaGaugeInterval = 14.5f;
    private const float OfferStaminaEndGaugeInterval = 15.2f;
    private const float PositionDefaultZero = 0f;
    /// <summary>
    /// Slide speed in local units per second, multiplied by Time.deltaTime; at 60 fps one frame
    /// moves the header about 2.17 units.
    /// </summary>
    private const float SlideSpeed = 130f;

    /// <summary>
    /// The one position object the background builder is given and that UpdatePosition changes and
    /// returns on every call, so the slide continues from wherever the header currently is.
    /// </summary>
    private static VFPosition Position;
    /// <summary>
    /// Header centre when shown: half a header height below DisplayTop.
    /// </summary>
    private static float DisplayPositionY;
    /// <summary>
    /// Header centre when hidden: one full header height above the shown position.
    /// </summary>
    private static float WaitingPositionY;
    private static bool StatusButtonCreate = true;
    /// <summary>
    /// Every update-parts object polls this shared flag through IsDestroy; Update sets it, and each
    /// update-parts AfterDestroy clears it.
    /// </summary>
    private static bool IsUpdatePartsDestroy = false;
    /// <summary>
    /// Root that Update attaches freshly built update parts to; null until the background's
    /// AddSetting has run.
    /// </summary>
    private static GameObject ParentGameObject;
    /// <summary>
    /// Shared by both stamina buttons, so tapping either one while a balloon is open sets it to
    /// false and closes that balloon instead of opening a second.
    /// </summary>
    private static bool IsBalloonDisplay = false;
    /// <summary>
    /// Gates IsEnabled on both stamina buttons; a balloon clears it while its scale tween is
    /// between zero and one.
    /// </summary>
    private static bool CanStaminaButtonTap = false;
    private static HeaderStatus Status { get; set; }

    #region Common

    /// <summary>
    /// Resets the static flags, which would otherwise keep the values left by the previous header,
    /// then wraps the background in a header-depth panel. Passing true makes a button that allows a
    /// balloon build with its balloon already open.
    /// </summary>
    public static IVFPanelBuilder CreateCommonHeaderPanel(bool isBalloonDisplay = false)
    {
        IsBalloonDisplay = isBalloonDisplay;
        IsUpdatePartsDestroy = false;
        StatusButtonCreate = true;
        CanStaminaButtonTap = true;
        var builder = new VFPanelBuilder
                      {
                          NameAndDepth = NewPanelDepth.Header
                      };
        builder.Children.Add(CreateCommonHeader());
        // Set after the children are added but before anything is created, so the first
        // UpdatePosition call leaves the header at DisplayPositionY.
        Status = HeaderStatus.Apparent;
        return builder;
    }

    /// <summary>
    /// Starts sliding up from the current Y; calling it mid-SlideIn reverses direction without a
    /// jump.
    /// </summary>
    public static void Hide()
    {
        Status = HeaderStatus.SlideOut;
    }

    /// <summary>
    /// Starts sliding down from the current Y, including from a partly hidden position reached
    /// during SlideOut.
    /// </summary>
    public static void Show()
    {
        Status = HeaderStatus.SlideIn;
    }

    /// <summary>
    /// Rebuilds the coin label and both stamina buttons so they read the current SessionManager
    /// values, which those builders only read at build time (cell count, balloon state, label
    /// text).
    /// </summary>
    public static void Update()
    {
        // Raised before the new parts are created so the update-parts object already under
        // ParentGameObject reports IsDestroy.
        IsUpdatePartsDestroy = true;
        CreateUpdatePartsBuilder()
               .Create(ParentGameObject);
    }

    /// <summary>
    /// Computes the two slide targets, points Position at the shown target, and builds the
    /// background sprite sized to the full display width and the header height. The title label is
    /// added as a builder child. The gem, value base and update parts are created inside AddSetting
    /// so that they are parented to the created background object.
    /// </summary>
    private static IVFGameObjectBuilder CreateCommonHeader()
    {
        IsStatusButtonEnabled = true;
        DisplayPositionY = ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight / 2f;
        WaitingPositionY = DisplayPositionY + ScreenUtil.HeaderHeight;
        Position = new VFPosition(
            PositionDefaultZero,
            DisplayPositionY,
            PositionDefaultZero);
        var commonHeader = new VFGameObjectBuilder
                           {
                               NameAndDepth = Depth.Background,
                               Sprite = HeaderAtlas.EventHeaderBackground,
                               SpriteType = UIBasicSprite.Type.Sliced,
                               Height = (int)ScreenUtil.HeaderHeight,
                               Width = (int)ScreenUtil.DisplayWidth,
                               Position = Position,
                               AddSetting = (gameObject) =>
                               {
                                   ParentGameObject = gameObject;
                                   CreateGemBuilder()
                                           .Create(gameObject);
                                   // Backing plate at x 138 with width 87, matching the position
                                   // and width of the coin count label built in
                                   // CreateGemNumLabelBuilder.
                                   CreateValueBaseBuilder(new VFPosition(138, 14, 0), 87)
                                           .Create(gameObject);
                                   CreateUpdatePartsBuilder()
                                           .Create(gameObject);
                               }
                           };
        commonHeader.Children.Add(CreateEventTitleLabelBuilder());
        // Returns the header position for the current frame. Moving states step by deltaTime times
        // SlideSpeed toward their target; when the target is reached or passed, Y is set exactly
        // to the target and the state changes, so Waiting and Apparent return a fixed value.
        commonHeader.UpdatePosition = () =>
                                      {
                                          switch (Status)
                                          {
                                              case HeaderStatus.SlideOut:
                                                  // Y grows toward WaitingPositionY; for example, at
                                                  // 0.02 s per frame the header rises 2.6 units per
                                                  // call.
                                                  if (Position.Y < WaitingPositionY)
                                                  {
                                                      Position.Y = Position.Y + Time.deltaTime * SlideSpeed;
                                                  }
                                                  else
                                                  {
                                                      Position.Y = WaitingPositionY;
                                                      Status = HeaderStatus.Waiting;
                                                  }
                                                  break;
                                              case HeaderStatus.SlideIn:
                                                  // Mirror of SlideOut: Y shrinks toward
                                                  // DisplayPositionY, and the else branch snaps to it
                                                  // and returns to Apparent.
                                                  if (DisplayPositionY < Position.Y)
                                                  {
                                                      Position.Y = Position.Y - Time.deltaTime * SlideSpeed;
                                                  }
                                                  else
                                                  {
                                                      Position.Y = DisplayPositionY;
                                                      Status = HeaderStatus.Apparent;
                                                  }
                                                  break;
                                              // Resting states leave Position untouched.
                                              case HeaderStatus.Waiting:
                                              case HeaderStatus.Apparent:
                                              default:
                                                  break;
                                          }
                                          return Position;
                                      };
        return commonHeader;
    }

    /// <summary>
    /// Gem icon at x 79, with the effect prefab created as its child.
    /// </summary>
    private static IVFGameObjectBuilder CreateGemBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Gem,
                   Sprite = HeaderAtlas.Gem,
                   Position = new VFPosition(79, 14, 0),
                   Children = { CreateGemEffectPrefabBuilder() }
               };
    }

    private static IVFGameObjectBuilder CreateGemEffectPrefabBuilder()
    {
        var builder = new VFPrefabBuilder();
        var prefab = new GemEffectPrefab();
        builder.Name = "GemEffect";
        builder.Prefab = prefab;
        return builder;
    }

    /// <summary>
    /// Sliced sprite, so the given width stretches the middle of the plate without distorting its
    /// edges.
    /// </summary>
    private static IVFGameObjectBuilder CreateValueBaseBuilder(VFPosition position, int width)
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.ValueBase,
                   Sprite = HeaderAtlas.ValueBase,
                   SpriteType = UIBasicSprite.Type.Sliced,
                   Position = position,
                   Width = width
               };
    }

    /// <summary>
    /// Container at local zero under the background for every part that Update must refresh: the
    /// coin label and both stamina buttons. Its IsDestroy and AfterDestroy hooks tie its lifetime
    /// to IsUpdatePartsDestroy.
    /// </summary>
    private static IVFGameObjectBuilder CreateUpdatePartsBuilder()
    {
        var updateParts = new VFGameObjectBuilder
                          {
                              NameAndDepth = Depth.UpdateParts,
                              LocalPosition = new VFPosition(
                                  PositionDefaultZero,
                                  PositionDefaultZero,
                                  PositionDefaultZero)
                          };
        updateParts.Children.Add(CreateGemNumLabelBuilder());
        updateParts.Children.Add(CreateOfferStaminaButtonBuilder());
        updateParts.Children.Add(CreateStaminaButtonBuilder());
        // Adds to the builder's handlers rather than replacing them.
        updateParts.IsDestroy += () => IsUpdatePartsDestroy;
        updateParts.AfterDestroy += () =>
                                    {
                                        IsUpdatePartsDestroy = false;
                                    };
        return updateParts;
    }

    private static IVFGameObjectBuilder CreateGemNumLabelBuilder()
    {
        // Shows coin_count formatted and wrapped in bold tags; ShrinkContent keeps long numbers on
        // one line inside the 87-wide plate. The value is read once here, so it only changes when
        // Update rebuilds this label.
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.CoinNumLabel,
                   Message = new VFMessage(StringUtil.AddBoldTags(StringUtil.FormatNumber(SessionManager.Common.coin_count))),
                   Font = ResourceFont.SubFont,
                   FontSize = 15,
                   FontColor = Color.black,
                   Width = 87,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   Overflow = UILabel.Overflow.ShrinkContent,
                   LocalPosition = new VFPosition(138, 12, 0)
               };
    }

    /// <summary>
    /// Routine stamina button: an icon with the filled bar to its right. Tapping it opens or closes
    /// the routine stamina balloon. The button is tappable only while no balloon is tweening and
    /// the maximum routine recovery time is above zero.
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaButtonBuilder()
    {
        // Filled in by the construction callback so OnClick can parent the balloon under the
        // created button object.
        GameObject staminaButton = null;
        var button = new VFButtonBuilder(gameObject =>
                                         {
                                             staminaButton = gameObject;
                                             var collider = gameObject.GetComponent<BoxCollider>();
                                             // Collider of 120 by 30 shifted 40 to the right, so
                                             // taps on the gauge area at x 43 also count as taps
                                             // on the button.
                                             collider.size = new Vector3(
                                                 120,
                                                 30,
                                                 0);
                                             collider.center = new Vector3(
                                                 40,
                                                 0,
                                                 0);
                                         })
                     {
                         NameAndDepth = Depth.StaminaButton,
                         Sprite = HeaderAtlas.EventStaminaButton,
                         LocalPosition = new VFPosition(-153, 15, 0),
                         SE = ResourceSE.SE_01,
                         Disabled = Color.white,
                         OnClick = () =>
                                   {
                                       // Toggling on creates a new balloon; toggling off creates
                                       // nothing, because the open balloon sees the false flag in
                                       // its own Update and shrinks away.
                                       IsBalloonDisplay = !IsBalloonDisplay;
                                       if (IsBalloonDisplay)
                                           CreateBalloonRootBuilder(StaminaType.Stamina)
                                                   .Create(staminaButton);
                                   }
                     };
        button.Children.Add(CreateStaminaGaugeBuilder());
        button.Children.Add(CreateStaminaBarBuilder());
        // Rebuilds an open balloon when Update or a new header is built while IsBalloonDisplay is
        // true.
        if (IsBalloonDisplay && SessionManager.EventCommon.max_event_routine_stamina_recovery_time > 0)
            button.Children.Add(CreateBalloonRootBuilder(StaminaType.Stamina));
        // Evaluated on demand, so the button becomes enabled again once the balloon's tween
        // finishes or the balloon is destroyed.
        button.IsEnabled += () => CanStaminaButtonTap && SessionManager.EventCommon.max_event_routine_stamina_recovery_time > 0;
        return button;
    }

    private static IVFGameObjectBuilder CreateOfferStaminaGaugePartitionBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.OfferStaminaPartition,
                   Sprite = HeaderAtlas.EventOfferStaminaGaugePartition,
                   LocalPosition = new VFPosition(44, 1, 0),
                   SpriteType = UIBasicSprite.Type.Sliced
               };
    }

    /// <summary>
    /// Background of the battle stamina gauge at (44, 1); it uses the routine gauge partition
    /// sprite, and the separate partition overlay follows next.
    /// </summary>
    private static IVFGameObjectBuilder CreateOfferStaminaGaugeBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.OfferStaminaGauge,
                   Sprite = HeaderAtlas.EventStaminaGaugePartition,
                   LocalPosition = new VFPosition(44, 1, 0),
                   SpriteType = UIBasicSprite.Type.Sliced
               };
    }

    /// <summary>
    /// Routine gauge background at (43, 0), directly under the filled bar.
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaGaugeBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.StaminaGauge,
                   Sprite = HeaderAtlas.EventStaminaGaugePartition,
                   LocalPosition = new VFPosition(43, 0, 0),
                   SpriteType = UIBasicSprite.Type.Sliced
               };
    }

    /// <summary>
    /// Horizontal filled bar whose fill is current over maximum routine stamina, for example 30 of
    /// 50 gives 0.6. Float division, so a maximum of zero gives Infinity or NaN rather than an
    /// exception.
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaBarBuilder()
    {
        // Captured by both closures; Update recomputes the fill only when current stamina differs
        // from this, so a change in the maximum alone does not redraw the bar.
        var prevStamina = SessionManager.EventCommon.event_routine_stamina;
        UISprite uiSprite = null;
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.StaminaBar,
                   Sprite = HeaderAtlas.EventStaminaGauge,
                   LocalPosition = new VFPosition(43, 0.5f, 0),
                   SpriteType = UIBasicSprite.Type.Filled,
                   AddSetting = (gameObject) =>
                                {
                                    uiSprite = gameObject.GetComponent<UISprite>();
                                    uiSprite.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                                    uiSprite.fillAmount = (float)SessionManager.EventCommon.event_routine_stamina /
                                                          (float)SessionManager.EventCommon
                                                                               .recover_event_routine_stamina_max;
                                },
                   Update = () =>
                            {
                                // uiSprite is set in AddSetting, so this check assumes AddSetting
                                // has run before the first Update.
                                if (prevStamina == SessionManager.EventCommon.event_routine_stamina)
                                    return;
                                uiSprite.fillAmount = (float)SessionManager.EventCommon.event_routine_stamina /
                                                      (float)SessionManager.EventCommon.recover_event_routine_stamina_max;
                                prevStamina = SessionManager.EventCommon.event_routine_stamina;
                            }
               };
    }

    /// <summary>
    /// Battle stamina button: the same collider and toggle logic as the routine button, but with a
    /// segmented gauge and the battle stamina balloon. Tapping is gated on
    /// max_event_battle_stamina_recovery_time.
    /// </summary>
    private static IVFGameObjectBuilder CreateOfferStaminaButtonBuilder()
    {
        GameObject offerStaminaButton = null;
        var button = new VFButtonBuilder(gameObject =>
                                         {
                                             offerStaminaButton = gameObject;
                                             var collider = gameObject.GetComponent<BoxCollider>();
                                             collider.size = new Vector3(
                                                 120,
                                                 30,
                                                 0);
                                             collider.center = new Vector3(
                                                 40,
                                                 0,
                                                 0);
                                         })
                     {
                         NameAndDepth = Depth.OfferStaminaButton,
                         Sprite = HeaderAtlas.EventOfferStaminaButton,
                         LocalPosition = new VFPosition(-36, 14, 0),
                         SE = ResourceSE.SE_01,
                         Disabled = Color.white,
                         OnClick = () =>
                                   {
                                       IsBalloonDisplay = !IsBalloonDisplay;
                                       if (IsBalloonDisplay)
                                           CreateBalloonRootBuilder(StaminaType.OfferStamina)
                                                   .Create(offerStaminaButton);
                                   }
                     };
        button.Children.Add(CreateOfferStaminaGaugeBuilder());
        button.Children.Add(CreateOfferStaminaGaugePartitionBuilder());
        // One cell per point of maximum battle stamina; the count is fixed at build time, so a new
        // maximum appears only after a rebuild. With a maximum of 5 and a current value of 3,
        // cells 0 to 2 start visible and cells 3 and 4 start hidden.
        for (var gageCount = 0; gageCount < SessionManager.EventCommon.recover_event_battle_stamina_max; gageCount++)
        {
            button.Children.Add(CreateGaugeBuilder(gageCount, gageCount < SessionManager.EventCommon.event_battle_stamina));
        }
        if (IsBalloonDisplay && SessionManager.EventCommon.max_event_battle_stamina_recovery_time > 0)
            button.Children.Add(CreateBalloonRootBuilder(StaminaType.OfferStamina));
        // Same rule as the routine button, checked against the battle stamina recovery time
        // instead.
        button.IsEnabled += () => CanStaminaButtonTap && SessionManager.EventCommon.max_event_battle_stamina_recovery_time > 0;
        return button;
    }
        
    /// <summary>
    /// One cell of the battle gauge. Indices 4 and above use the end sprite and the wider spacing;
    /// lower indices use the inside sprite. Visibility is shown through alpha, 1 or 0.
    /// </summary>
    private static IVFGameObjectBuilder CreateGaugeBuilder(int gageCount, bool isGaugeOn)
    {
        var gauge = new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.OfferStaminaObject
               };
        if (gageCount >= 4)
        {
            gauge.Sprite = HeaderAtlas.EventOfferStaminaGaugeEnd;
            gauge.LocalPosition = new VFPosition(13.8f + gageCount * OfferStaminaEndGaugeInterval, 1.1f, 0);
        }
        else
        {
            gauge.Sprite = HeaderAtlas.EventOfferStaminaGaugeInside;
            gauge.LocalPosition = new VFPosition(13.8f + gageCount * OfferStaminaGaugeInterval, 1.1f, 0);
        }
        // Initial alpha from the build-time check, so the cell is correct before UpdateAlpha first
        // runs.
        if (isGaugeOn) gauge.Alpha = 1;
        else gauge.Alpha = 0;
        gauge.UpdateAlpha = () =>
                            {
                                // Recomputed from live session values: lit only when the index is
                                // below both the current and the maximum battle stamina. The
                                // second test matters only if the maximum drops below the number
                                // of cells already built.
                                return gageCount < SessionManager.EventCommon.event_battle_stamina
                                               ? gageCount < SessionManager.EventCommon.recover_event_battle_stamina_max
                                                         ? 1
                                                         : 0
                                               : 0;
                            };
        return gauge;
    }

    /// <summary>
    /// Root of a pop-up balloon that scales from zero to one over 0.3 s. It shrinks back when
    /// IsBalloonDisplay turns false or after 5 seconds, and it is destroyed once fully shrunk.
    /// Creating it disables both stamina buttons until its tween is at rest.
    /// </summary>
    private static IVFGameObjectBuilder CreateBalloonRootBuilder(StaminaType type)
    {
        CanStaminaButtonTap = false;
        var balloonRoot = new VFGameObjectBuilder();
        var timer = 0f;
        TweenScale tween = null;
        balloonRoot.NameAndDepth = Depth.StaminaGauge;
        balloonRoot.LocalPosition = new VFPosition(PositionDefaultZero, PositionDefaultZero, PositionDefaultZero);
        // TweenScale from zero to one; NGUI tweens play forward when added, which produces the
        // pop-in.
        balloonRoot.AddSetting = (gameObject) =>
                                 {
                                     tween =gameObject.AddComponent<TweenScale>();
                                     tween.duration = 0.3f;
                                     tween.from = Vector3.zero;
                                     tween.to = Vector3.one;
                                 };
        balloonRoot.Update = () =>
                             {
                                 const float maxTime = 5.0f;
                                 timer += Time.deltaTime;
                                 // Unity's Vector3 equality is approximate, so these match only
                                 // when the tween is at rest at either end; taps stay blocked
                                 // while scaling.
                                 if (tween.value == Vector3.one ||
                                     tween.value == Vector3.zero)
                                 {
                                     CanStaminaButtonTap = true;
                                 }
                                 else
                                 {
                                     CanStaminaButtonTap = false;
                                 }
                                 // The tween is reversed on every frame while closed; the balloon
                                 // stays on screen until the scale reaches zero.
                                 if (IsBalloonDisplay == false)
                                 {
                                     tween.PlayReverse();
                                 }
                                 else if (timer > maxTime)
                                 {
                                     // Auto-close after 5 seconds also clears the shared flag, so
                                     // the next tap on either button opens a balloon instead of
                                     // toggling one off.
                                     tween.PlayReverse();
                                     IsBalloonDisplay = false;
                                 }
                             };
        // The timer check stops the balloon from being destroyed before its first Update, when the
        // scale still starts at zero.
        balloonRoot.IsDestroy = () => timer > 0 && tween.value == Vector3.zero;
        // Restores tapping in case the last Update ran while the tween was still moving.
        balloonRoot.AfterDestroy = () => { CanStaminaButtonTap = true; };

        if (type == StaminaType.OfferStamina)
        {
            balloonRoot.Children.Add(CreateOfferStaminaBalloonBuilder());
        }
        else
        {
            balloonRoot.Children.Add(CreateStaminaBalloonBuilder());
        }
        return balloonRoot;
    }

    /// <summary>
    /// Routine stamina balloon at (40, -45) below the button: clock, icon, time until next
    /// recovery, and current over maximum routine stamina. No box collider, so it does not block
    /// taps.
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaBalloonBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Balloon,
                   Sprite = HeaderAtlas.BalloonSlice,
                   LocalPosition = new VFPosition(40, -45, 0),
                   SpriteType = UIBasicSprite.Type.Sliced,
                   Width = 122,
                   HasBoxCollider = false,
                   Children =
                   {
                       CreateClockBuilder(),
                       CreateStaminaIconBuilder(StaminaType.Stamina),
                       CreateTimeLabelBuilder(),
                       CreateStaminaLabelBuilder()
                   }
               };
    }

    /// <summary>
    /// Battle stamina counterpart, one unit higher at y -44, with the battle stamina icon and
    /// labels.
    /// </summary>
    private static IVFGameObjectBuilder CreateOfferStaminaBalloonBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Balloon,
                   Sprite = HeaderAtlas.BalloonSlice,
                   LocalPosition = new VFPosition(40, -44, 0),
                   SpriteType = UIBasicSprite.Type.Sliced,
                   Width = 122,
                   HasBoxCollider = false,
                   Children =
                   {
                       CreateClockBuilder(),
                       CreateStaminaIconBuilder(StaminaType.OfferStamina),
                       CreateOfferTimeLabelBuilder(),
                       CreateOfferStaminaLabelBuilder()
                   }
               };
    }

    private static IVFGameObjectBuilder CreateClockBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.BalloonClock,
                   Sprite = HeaderAtlas.Clock,
                   LocalPosition = new VFPosition(-46, 11, 0)
               };
    }

    /// <summary>
    /// Reuses the matching button sprite as the balloon icon, placed under the clock at (-46, -13).
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaIconBuilder(StaminaType type)
    {
        var builder = new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.BalloonStamina
               };

        if (type == StaminaType.OfferStamina)
            builder.Sprite = HeaderAtlas.EventOfferStaminaButton;
        else
            builder.Sprite = HeaderAtlas.EventStaminaButton;
        
        builder.LocalPosition = new VFPosition(-46, -13, 0);
        return builder;
    }

    /// <summary>
    /// Remaining time until the next routine stamina recovery, rounded up to whole seconds and
    /// passed as minutes and seconds to the external text template. For example 89.2 s becomes 90,
    /// which is 1 and 30. TimeSpan.Minutes excludes whole hours, so 3725 s shows 2 and 5.
    /// </summary>
    private static IVFGameObjectBuilder CreateTimeLabelBuilder()
    {
        var timeFormat = TimeSpan.FromSeconds(Math.Ceiling(SessionManager.NextEventStaminaRecoveryTime));
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.TimeLabel,
                   Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("statusbar_template_rest_time"), timeFormat.Minutes, timeFormat.Seconds)),
                   FontSize = 17,
                   FontColor = Color.black,
                   Width = 100,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   LocalPosition = new VFPosition(-7, 11, 0),
                   UpdateText = () =>
                                {
                                    // Recomputed on every UpdateText call, so the countdown
                                    // follows SessionManager without rebuilding.
                                    timeFormat = TimeSpan.FromSeconds(Math.Ceiling(SessionManager.NextEventStaminaRecoveryTime));
                                    return new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText(
                                                                           "statusbar_template_rest_time"),
                                                                       timeFormat.Minutes,
                                                                       timeFormat.Seconds));
                                }
               };
    }

    /// <summary>
    /// Current over maximum routine stamina, for example "30/50".
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.StaminaLabel,
                   Message = new VFMessage(SessionManager.EventCommon.event_routine_stamina +
                                           "/" +
                                           SessionManager.EventCommon.recover_event_routine_stamina_max),
                   FontSize = 17,
                   FontColor = Color.black,
                   Width = 100,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   LocalPosition = new VFPosition(-3, -14, 0),
                   UpdateText = () =>
                                {
                                    // Returns null instead of a new message while the session
                                    // update flag is off.
                                    if (SessionManager.IsEventStaminaLabelUpdate == false)
                                    {
                                        return null;
                                    }
                                    return new VFMessage(
                                               SessionManager.EventCommon.event_routine_stamina +
                                               "/" +
                                               SessionManager.EventCommon.recover_event_routine_stamina_max);
                                }
               };
    }

    /// <summary>
    /// Same countdown as CreateTimeLabelBuilder, but reading the battle stamina recovery time and
    /// placed 3 units further left.
    /// </summary>
    private static IVFGameObjectBuilder CreateOfferTimeLabelBuilder()
    {
        var timeFormat = TimeSpan.FromSeconds(Math.Ceiling(SessionManager.NextEventOfferStaminaRecoveryTime));
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.TimeLabel,
                   Message = new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("statusbar_template_rest_time"), timeFormat.Minutes, timeFormat.Seconds)),
                   FontSize = 17,
                   FontColor = Color.black,
                   Width = 100,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   LocalPosition = new VFPosition(-10, 11, 0),
                   UpdateText = () =>
                                {
                                    timeFormat = TimeSpan.FromSeconds(Math.Ceiling(SessionManager.NextEventOfferStaminaRecoveryTime));
                                    return new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText(
                                                                           "statusbar_template_rest_time"),
                                                                       timeFormat.Minutes,
                                                                       timeFormat.Seconds));
                                }
               };
    }

    /// <summary>
    /// Current over maximum battle stamina; it refreshes only while IsEventOfferStaminaLabelUpdate
    /// is true and returns null otherwise.
    /// </summary>
    private static IVFGameObjectBuilder CreateOfferStaminaLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.StaminaLabel,
                   Message = new VFMessage(SessionManager.EventCommon.event_battle_stamina +
                                           "/" +
                                           SessionManager.EventCommon.recover_event_battle_stamina_max),
                   FontSize = 17,
                   FontColor = Color.black,
                   Width = 100,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   LocalPosition = new VFPosition(-10, -14, 0),
                   UpdateText = () =>
                                {
                                    if (SessionManager.IsEventOfferStaminaLabelUpdate == false)
                                    {
                                        return null;
                                    }
                                    return new VFMessage(
                                               SessionManager.EventCommon.event_battle_stamina +
                                               "/" +
                                               SessionManager.EventCommon.recover_event_battle_stamina_max);
                                }
               };
    }

    /// <summary>
    /// White title text from event_title, one line, 245 wide. A null or empty title becomes an
    /// empty message, so the label always receives a non-null string.
    /// </summary>
    private static IVFGameObjectBuilder CreateEventTitleLabelBuilder()
    {
        var eventTitle = new VFLabelBuilder
               {
                   NameAndDepth = Depth.EventTitleLabel
               };

        if (string.IsNullOrEmpty(SessionManager.EventCommon.event_title))
        {
            eventTitle.Message = new VFMessage(string.Empty);
        }
        else
        {
            eventTitle.Message = new VFMessage(SessionManager.EventCommon.event_title);
        }
        eventTitle.FontSize = 17;
        eventTitle.FontColor = Color.white;
        eventTitle.Width = 245;
        eventTitle.Height = 26;
        eventTitle.Alignment = NGUIText.Alignment.Center;
        eventTitle.MaxLine = 1;
        // 18 units below the header centre, under the icon row.
        eventTitle.LocalPosition = new VFPosition(0, -18, 0);
        return eventTitle;
    }

    #endregion
}
