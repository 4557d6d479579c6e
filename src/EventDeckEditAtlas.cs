/*
 * Static sprite catalog for the event deck edit screen. One VFAtlas, bound to the EventDeck asset
 * bundle, is built once, and every public field asks it for a sprite by name during static
 * initialization. Screens read these fields directly, so all lookups happen on first access to the
 * class.
 */
using LANNEZO.Core;

public class EventDeckEditAtlas
{
    /// <summary>
    /// Static field initializers run in textual order, so this atlas must stay declared above every
    /// sprite field; moved below them, the lookups would run against a null atlas.
    /// </summary>
    private static readonly VFAtlas ResourceAtlas = new VFAtlas("EventDeckEditAtlas", ResourceAssetBundle.EventDeck);

    // 共通
    public static readonly IVFSprite CloseButton = ResourceAtlas.GetSprite("button_common_rect_small_brown");
    public static readonly IVFSprite QuestionButton = ResourceAtlas.GetSprite("button_help_common_gray");

    // デッキ
    public static readonly IVFSprite PassionFrame = ResourceAtlas.GetSprite("object_event_deck_base_passion");
    public static readonly IVFSprite CoolFrame = ResourceAtlas.GetSprite("object_event_deck_base_cool");
    public static readonly IVFSprite PureFrame = ResourceAtlas.GetSprite("object_event_deck_base_pure");
    public static readonly IVFSprite QuestionThumbnail = ResourceAtlas.GetSprite("object_deck_icon_no");
    public static readonly IVFSprite SelectIcon = ResourceAtlas.GetSprite("object_card_selected");
    public static readonly IVFSprite SpecialAbilityPointUp = ResourceAtlas.GetSprite("object_event_special_ability_1");
    public static readonly IVFSprite SpecialAbilityOfferUp = ResourceAtlas.GetSprite("object_event_special_ability_2");
    public static readonly IVFSprite ExecuteButton = ResourceAtlas.GetSprite("button_card_decide_slice");
    public static readonly IVFSprite StaminaIcon = ResourceAtlas.GetSprite("object_event_routine_stamina");
    public static readonly IVFSprite StaminaBase = ResourceAtlas.GetSprite("object_event_routine_gauge_off_sliced");
    public static readonly IVFSprite StaminaBar = ResourceAtlas.GetSprite("object_event_routine_gauge_on");
    public static readonly IVFSprite StaminaBalloon = ResourceAtlas.GetSprite("object_routine_effusion_small");

    // 右部分
    public static readonly IVFSprite DeckEditButton = ResourceAtlas.GetSprite("button_common_diamond_black");
    public static readonly IVFSprite DeckResetButton = ResourceAtlas.GetSprite("button_common_diamond_gray");
    /// <summary>
    /// This uses the same sprite name as CloseButton, so both fields look up one asset and changing
    /// either name affects only that field.
    /// </summary>
    public static readonly IVFSprite AutoEditButton = ResourceAtlas.GetSprite("button_common_rect_small_brown");
    public static readonly IVFSprite TotalPowerFrame = ResourceAtlas.GetSprite("object_event_total_sliced");
    public static readonly IVFSprite RoutineStartButton = ResourceAtlas.GetSprite("button_common_rect_large_red");
    public static readonly IVFSprite TitleBase = ResourceAtlas.GetSprite("object_title_base_1");
}
