/// <summary>
/// The server's image folders, relative to the image root (ImageLoader's server roots).
/// </summary>
public static class SrcServer
{
    public const string Card = "card/";
    public const string CharaSD = "chara_sd/";
    public const string Item = "item/";
    public const string Player = "player/";
    public const string Battle = "battle/";
    public const string HuntEvent = "hunt_event/";
    public const string EventMypage = "event_mypage/";
    public const string EventRanking = "event_ranking/";
    public const string EventOfferBattle = "event_offer_battle/";
}
