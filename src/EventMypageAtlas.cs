/*
 * Exposes the event my-page sprites as static readonly fields, each fetched by name from one atlas
 * loaded from the EventMypage asset bundle. Static field initializers run in textual order, so
 * ResourceAtlas is built before any GetSprite call. If it were moved below the sprite fields,
 * those calls would read a null atlas. All sprites are fetched together the first time any member
 * of the class is touched, not one by one on use.
 */
using LANNEZO.Core;

public class EventMypageAtlas 
{
    private static readonly VFAtlas ResourceAtlas = new VFAtlas("EventMypageAtlas", ResourceAssetBundle.EventMypage, null);

    /// <summary>
    /// The routine button uses a common large red button sprite rather than an event-specific name.
    /// </summary>
    public static readonly IVFSprite RoutineButton = ResourceAtlas.GetSprite("button_common_rect_large_red");
    public static readonly IVFSprite BonusButton = ResourceAtlas.GetSprite("button_event_mypage_bonus_list");
    public static readonly IVFSprite RankingButton = ResourceAtlas.GetSprite("button_event_mypage_ranking");
    public static readonly IVFSprite HowToPlayButton = ResourceAtlas.GetSprite("button_event_mypage_rule");
    public static readonly IVFSprite StoryButton = ResourceAtlas.GetSprite("button_event_mypage_story");
    public static readonly IVFSprite UnreadBadge = ResourceAtlas.GetSprite("object_attention_badge");
    public static readonly IVFSprite OfferButton = ResourceAtlas.GetSprite("button_event_mypage_offer_attention");
    public static readonly IVFSprite PointFrame = ResourceAtlas.GetSprite("object_event_mypage_point_base");
    public static readonly IVFSprite RankingFrame = ResourceAtlas.GetSprite("object_event_mypage_ranking_base");
    /// <summary>
    /// The stamina gauge is drawn from an off base sprite and an on sprite.
    /// </summary>
    public static readonly IVFSprite StaminaBase = ResourceAtlas.GetSprite("object_event_routine_gauge_off_sliced");
    public static readonly IVFSprite StaminaBar = ResourceAtlas.GetSprite("object_event_routine_gauge_on");
    public static readonly IVFSprite StaminaIcon = ResourceAtlas.GetSprite("object_event_routine_stamina");
    public static readonly IVFSprite StaminaBalloon = ResourceAtlas.GetSprite("object_routine_effusion_small");
    public static readonly IVFSprite NextBonusPoint = ResourceAtlas.GetSprite("object_event_mypage_next_point");
    public static readonly IVFSprite PopupBackground = ResourceAtlas.GetSprite("bg_howtoplay_popup");
    /// <summary>
    /// The popup detail button reuses a card popup sprite.
    /// </summary>
    public static readonly IVFSprite PopupDetailButton = ResourceAtlas.GetSprite("button_card_popup_left_slice");
    public static readonly IVFSprite PopupArrowLeft = ResourceAtlas.GetSprite("button_common_arrow_left_gold_small");
    public static readonly IVFSprite PopupArrowRight = ResourceAtlas.GetSprite("button_common_arrow_right_gold_small");
    public static readonly IVFSprite PopupCloseButton = ResourceAtlas.GetSprite("button_common_rect_small_brown");
    /// <summary>
    /// The flick guide comes as an off and an on sprite pair, gold and red.
    /// </summary>
    public static readonly IVFSprite PopupFlickGuideOff = ResourceAtlas.GetSprite("object_common_flick_guide_gold");
    public static readonly IVFSprite PopupFlickGuideOn = ResourceAtlas.GetSprite("object_common_flick_guide_red");
}
