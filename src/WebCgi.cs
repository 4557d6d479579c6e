/*
 * Describes each server API as a Cgi object, made once at type initialization from a path name and
 * an optional factory for its parameters. The Directory shared by every Cgi turns the name into a
 * full address by appending it to VCAppConfig.ServerUrl. Params runs the factory anew on every
 * read, so its values are whatever SessionManager holds at that moment. A Cgi without a factory
 * sends an empty dictionary. EpisodeParams and TransferParams are factories that several Cgis
 * share.
 */
using System;
using LANNEZO.Core;
using SolteDor.Core;

/// <summary>
/// One Cgi per API of the game's server. Names are paths under the server's base URL. Params are
/// read from SessionManager when the request is built, so callers set the session just before
/// Execute().
/// </summary>
public static class WebCgi
{
    class ServerDirectory : IVFDirectory
    {
        /// <summary>
        /// Plain concatenation, read on each call: a ServerUrl of S/ and the name api/top give
        /// S/api/top. No slash is added, so ServerUrl must end with one.
        /// </summary>
        public string GetPath(string name) { return VCAppConfig.ServerUrl + name; }
    }

    class Cgi : AbstractVFCgi
    {
        /// <summary>
        /// Holds no state, so one instance serves every Cgi.
        /// </summary>
        static readonly IVFDirectory Server = new ServerDirectory();
        readonly string name;
        /// <summary>
        /// A factory rather than a dictionary: it runs on each Params read, not when the static
        /// field is created.
        /// </summary>
        readonly Func<VFJsonDictionary> param;

        public Cgi(string name, Func<VFJsonDictionary> param = null)
        {
            this.name = name;
            this.param = param;
        }

        protected override IVFDirectory Directory { get { return Server; } }
        public override string Name { get { return name; } }
        /// <summary>
        /// Every read builds a new dictionary, with or without a factory, so changing a returned
        /// one does not affect a later read.
        /// </summary>
        public override VFJsonDictionary Params { get { return param == null ? new VFJsonDictionary() : param(); } }
    }

    /// <summary>
    /// Cgis made with no factory send no parameters of their own.
    /// </summary>
    public static readonly IVFCgi TopCgi = new Cgi("api/top");
    public static readonly IVFCgi TicketShopList = new Cgi("api/ticket_shop_list");
    public static readonly IVFCgi StatusUpdate = new Cgi("api/status_update");
    public static readonly IVFCgi ReceiveBoxList = new Cgi("api/receive_box_list");
    public static readonly IVFCgi Policy = new Cgi("api/policy");
    public static readonly IVFCgi InitialPolicy = new Cgi("api/initial_policy");
    public static readonly IVFCgi DownloadList = new Cgi("api/download_list");
    public static readonly IVFCgi NameSetting = new Cgi("api/name_setting");
    public static readonly IVFCgi Achievement = new Cgi("api/achievement");
    public static readonly IVFCgi StoryMapEvent = new Cgi("api/story_map_event");
    /// <summary>
    /// EpisodeParams is a method group, not a field, so these initializers may use it even though
    /// it is declared further down.
    /// </summary>
    public static readonly IVFCgi AchievementHurdleCheck = new Cgi("api/achievement_hurdle_check", EpisodeParams);
    public static readonly IVFCgi AchievementInfo = new Cgi("api/achievement_info", EpisodeParams);
    public static readonly IVFCgi ChallengeListCgi = new Cgi("api/challenge_list");
    public static readonly IVFCgi ChallengeRewardReceiveCgi = new Cgi("api/challenge_reward_receive");
    public static readonly IVFCgi IncentiveCampaign = new Cgi("api/incentive_campaign");
    public static readonly IVFCgi IncentiveConversionPoint = new Cgi("api/incentive_conversion_point");
    public static readonly IVFCgi CardDetail = new Cgi("api/card_detail", () => new VFJsonDictionary { { "u_card_collect_id", SessionManager.CardDetail.u_card_collect_id } });
    public static readonly IVFCgi UseTicket = new Cgi("api/use_ticket");
    public static readonly IVFCgi ExchangeMedalShop = new Cgi("api/exchange_medal_shop", () => new VFJsonDictionary { { "tab_number", SessionManager.Shop.TabNumber } });
    public static readonly IVFCgi MedalExchange = new Cgi("api/medal_exchange", () => new VFJsonDictionary { { "m_medal_exchange_id", SessionManager.Shop.MedalExchangeId } });

    // Data transfer: the ID and password typed on the form are in SessionManager.Transfer.
    public static readonly IVFCgi CheckUserPassword = new Cgi("api/check_user_password");
    /// <summary>
    /// The five transfer Cgis from here on send private_code and password; CheckUserPassword above
    /// has no factory and sends neither.
    /// </summary>
    public static readonly IVFCgi GetUserTransferInfo = new Cgi("api/get_user_transfer_info", TransferParams);
    public static readonly IVFCgi TransferSetting = new Cgi("api/transfer_setting", TransferParams);
    public static readonly IVFCgi CheckUserTransferInfo = new Cgi("api/check_user_transfer_info", TransferParams);
    public static readonly IVFCgi UserTransferInfoRegister = new Cgi("api/user_transfer_info_register", TransferParams);
    public static readonly IVFCgi UserTransferPasswordRegister = new Cgi("api/user_transfer_password_register", TransferParams);

    // Event
    public static readonly IVFCgi EventMypage = new Cgi("api/event/mypage");
    public static readonly IVFCgi BorderCheckCgi = new Cgi("api/event/border_check");
    public static readonly IVFCgi EventRankingCgi = new Cgi("api/event/ranking", () => new VFJsonDictionary { { "border_id", SessionManager.EventRanking.BorderId } });
    // Auto edit fills one team (deck_type) or, with deck_type 0, all of them.
    public static readonly IVFCgi EventAutoDeckEdit = new Cgi("api/event/auto_deck_edit", () => new VFJsonDictionary
    {
        { "event_deck_id", SessionManager.EventMemberChangeRequestParam.event_deck_id },
        { "deck_type", SessionManager.EventMemberChangeRequestParam.deck_type },
    });
    /// <summary>
    /// Shares SessionManager.EventMemberChangeRequestParam with EventAutoDeckEdit and
    /// EventMemberChange, so a value left there by one of them goes into this request unless it is
    /// overwritten.
    /// </summary>
    public static readonly IVFCgi EventDeckEditCardList = new Cgi("api/event/deck_edit_card_list", () => new VFJsonDictionary
    {
        { "event_deck_id", SessionManager.EventMemberChangeRequestParam.event_deck_id },
        { "prev_card_collect_id", SessionManager.EventMemberChangeRequestParam.prev_card_collect_id },
    });
    public static readonly IVFCgi EventDeckList = new Cgi("api/event/deck_list");
    /// <summary>
    /// display_deck_type is sent as its int value.
    /// </summary>
    public static readonly IVFCgi EventDeckEditTop = new Cgi("api/event/deck_edit_top", () => new VFJsonDictionary { { "deck_type", (int)SessionManager.EventDeckList.display_deck_type } });
    public static readonly IVFCgi EventDeckReset = new Cgi("api/event/deck_reset", () => new VFJsonDictionary { { "event_deck_id", SessionManager.EventDeckList.reset_deck_id } });
    /// <summary>
    /// u_card_collect_ids joins select_card_list with commas: ids 3, 7 and 9 give 3,7,9, and an
    /// empty list gives an empty string.
    /// </summary>
    public static readonly IVFCgi EventRoutinePlay = new Cgi("api/event/routine_play", () => new VFJsonDictionary
    {
        { "m_event_id", SessionManager.EventRoutinePlay.m_event_id },
        { "m_event_routine_id", SessionManager.EventRoutinePlay.m_event_routine_id },
        { "u_card_collect_ids", string.Join(",", SessionManager.EventDeckList.select_card_list) },
    });
    public static readonly IVFCgi EventDeckSkillCheck = new Cgi("api/event/deck_skill_check", () => new VFJsonDictionary { { "event_deck_id", SessionManager.EventDeckList.skill_check_deck_id } });
    /// <summary>
    /// Reads the session object once into a local, then builds all five entries from it.
    /// </summary>
    public static readonly IVFCgi EventMemberChange = new Cgi("api/event/member_change", () =>
    {
        var param = SessionManager.EventMemberChangeRequestParam;
        return new VFJsonDictionary
        {
            { "event_deck_id", param.event_deck_id },
            { "prev_card_collect_id", param.prev_card_collect_id },
            { "new_card_collect_id", param.new_card_collect_id },
            { "edit_offset", param.edit_offset },
            { "deck_type", param.deck_type },
        };
    });
    public static readonly IVFCgi EventStaminaRecovery = new Cgi("api/event/stamina_recovery", () => new VFJsonDictionary
    {
        { "m_event_routine_stamina_recover_item_id", SessionManager.EventStaminaRecovery.m_event_routine_stamina_recover_item_id },
        { "recover_count", SessionManager.EventStaminaRecovery.recover_count },
    });
    public static readonly IVFCgi OfferStaminaRecovery = new Cgi("api/event/offer_stamina_recovery", () =>
    {
        var session = SessionManager.EventOfferStaminaRecovery;
        return new VFJsonDictionary
        {
            { "m_event_offer_battle_stamina_recover_item_id", session.m_event_offer_battle_stamina_recover_item_id },
            { "use_item_count", session.use_item_count },
            { "use_exchange_coin_count", session.use_exchange_coin_count },
        };
    });
    public static readonly IVFCgi EventBattleOfferReadyCgi = new Cgi("api/event/battle_offer_ready");
    /// <summary>
    /// boost_index and u_card_deck_id come from SessionManager.EventBattleOffer; the ready and
    /// give-up requests beside this one send nothing.
    /// </summary>
    public static readonly IVFCgi EventBattleOfferPlayCgi = new Cgi("api/event/battle_offer_play", () => new VFJsonDictionary
    {
        { "boost_index", SessionManager.EventBattleOffer.BoostIndex },
        { "u_card_deck_id", SessionManager.EventBattleOffer.u_card_deck_id },
    });
    public static readonly IVFCgi EventBattleOfferGiveUpCgi = new Cgi("api/event/battle_offer_give_up");
    public static readonly IVFCgi EventPointBonusListCgi = new Cgi("api/event/point_bonus_list");
    public static readonly IVFCgi EventRankingBonusListCgi = new Cgi("api/event/ranking_bonus_list");
    public static readonly IVFCgi EventStoryInfo = new Cgi("api/event/story_info");
    /// <summary>
    /// SelectStoryId is the value StoryManager.SelectStoryStart stores, so this names the story
    /// last started through it.
    /// </summary>
    public static readonly IVFCgi EventStoryReadNotification = new Cgi("api/event/story_read_notification", () => new VFJsonDictionary { { "story_id", SessionManager.Story.SelectStoryId } });

    // Mission battle: the player's picks in turn order.
    public static readonly IVFCgi MissionBattleResult = new Cgi("api/mission_battle/result", () => new VFJsonDictionary { { "select_card_list", SessionManager.MissionBattle.PlayerSelectCardList } });

    // Web pages
    public static readonly IVFCgi FlickBannerToWeb = new Cgi("web/banner?from=game");
    /// <summary>
    /// Web page names use the same ServerDirectory and send no parameters, so the page address is
    /// ServerUrl followed by the name.
    /// </summary>
    public static readonly IVFCgi EventHowToPlay = new Cgi("web/event_how_to_play");
    public static readonly IVFCgi WhatsEventTeam = new Cgi("web/whats_event_team");

    /// <summary>
    /// Shared by AchievementHurdleCheck and AchievementInfo; episode_id is read from
    /// StoryMap.EpisodeId on each build.
    /// </summary>
    static VFJsonDictionary EpisodeParams()
    {
        return new VFJsonDictionary { { "episode_id", SessionManager.StoryMap.EpisodeId } };
    }

    /// <summary>
    /// Both keys are always sent, with whatever the session holds at build time, so a code or
    /// password left from an earlier step is sent unless it is overwritten first.
    /// </summary>
    static VFJsonDictionary TransferParams()
    {
        return new VFJsonDictionary
        {
            { "private_code", SessionManager.Transfer.private_code },
            { "password", SessionManager.Transfer.password },
        };
    }
}
