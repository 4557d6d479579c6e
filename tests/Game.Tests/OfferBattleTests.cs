/*
 * Covers the offer battle from its ready screen through play, the result and the reward popups.
 * Each test reaches the offer scene through OpenOffer, after changing the shipped replies with
 * Edit. The ready view's labels, boost buttons and team controls are read under fixed path
 * prefixes, and what the game sent is counted from the server's request log with Sent and Request.
 * Animation events are delivered by hand through ClipEvent and SkipPlayEffect, so the play and
 * result flows reach their ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

// Offer battle (jobs 8, 9, 10, 22, 26): the ready screen, stamina recovery, play and result, reward popups.
public class OfferBattleTests : GameTest
{
    const string Ready = "UIRoot/Camera/Control/EventBattleUnit/readyController/";
    const string Boost = Ready + "teamBoostController/";
    const string Popup = "UIRoot/Camera/PopupControl/Background/";
    const string Reward = "UIRoot/Camera/PopupBase/Background/";
    const string Result = "UIRoot/Camera/Control/EventBattleUnit/resultController/";
    const string Effect = "UIRoot/EventOfferPlayEffect";
    const string Header = "UIRoot/Camera/Header/Background";
    const string Footer = "UIRoot/Camera/Footer/Background";

    static string Text(string path) => Find(path).GetComponent<UILabel>().text;
    static string Sprite(string path) => Find(path).GetComponent<UISprite>().spriteName;
    static float Y(string path) => Find(path).transform.localPosition.y;
    static void AtHome() => Assert.Same(Scene.EventMypage, VFSceneManager.CurrentScene);
    /// <summary>
    /// Sent counts every request that names the API. Request returns the latest one, and Last
    /// throws when none was sent.
    /// </summary>
    int Sent(string api) => Server.Requests.Count(r => r.Contains("/api/event/" + api));
    string Request(string api) => Server.Requests.Last(r => r.Contains("/api/event/" + api));

    // The shipped reply of an API, changed.
    void Edit(string api, Action<JsonNode> change)
    {
        // Edit always starts from the shipped reply in the build output, not from the copy in
        // DataDir, so each edit replaces earlier edits to that API rather than stacking on them.
        var json = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data/api/event", api + ".json")));
        change(json);
        Reply("api/event/" + api, json.ToJsonString());
    }

    // The offer scene from the event home's offer button; the program starts on a home without
    // entry popups.
    void OpenOffer()
    {
        // The game starts only once per test, and later calls enter the offer scene again so that
        // a changed reply is fetched.
        if (VFSceneManager.CurrentScene == null)
        {
            Edit("mypage", r => r["get_point_bonus_list"] = new JsonArray());
            StartGame();
        }
        // When the offer scene is already showing, Move reloads it and Settle waits for its
        // requests.
        if (VFSceneManager.CurrentScene != Scene.EventBattleOffer) Tap("UIRoot/Camera/SceneBase/OfferButton");
        else { Scene.EventBattleOffer.Move(); Settle(); }
    }

    // Clip events are art the stand-in does not fire: sent here as the clip would.
    static void ClipEvent(string path, params string[] methods)
    {
        // Each method name is sent in turn to the object at path, and frames then run until the
        // requests settle.
        foreach (var method in methods) Find(path).SendMessage(method);
        Settle();
    }

    // The play effect through its skip path to its end.
    static void SkipPlayEffect()
    {
        Tap(Effect + "/skipAllButton");
        // The messages follow the effect's own order: the heroine steps, the result's end, then
        // the finish button and the finish clip's end.
        ClipEvent(Effect, "Anim_LastHeroine_Init", "Anim_LastHeroine_CreatePost", "Anim_LastHeroine_ScrollSnsView", "Anim_LastHeroine_EndAnimation", "Anim_Result_EndAnimation");
        Tap(Effect + "/finishEffectButton");
        ClipEvent(Effect, "Anim_Finish_EndAnimation");
    }

    [Fact]
    public void Job8_ReadyScreenShowsTheOfferTeamsBoostAndStaminaAndGivesUp()
    {
        OpenOffer();
        Assert.Equal("Studio photo shoot", Text(Ready + "OfferTitleLabel"));
        Assert.Equal("Goal 1000 pt", Text(Ready + "BattleOfferTargetPointLabel"));
        Assert.Equal("400", Text(Ready + "BattleOfferTargetPointRemainLabel"));
        Assert.Equal("object_icon_cool", Sprite(Ready + "EnemyAttributeIcon"));
        Assert.NotNull(Find(Ready + "coolDeckController/AdvantageBalloon"));
        Assert.Null(Find(Ready + "passionDeckController/AdvantageBalloon"));
        Assert.Equal("object_event_deck_special_ability_small_1", Sprite(Ready + "passionDeckController/SpecialAbilityMarkList0"));
        // The time label is matched by a pattern because some seconds can pass between the reply
        // and this check.
        Assert.Matches("^Time left (59:00|58:5[0-9])$", Text(Ready + "TimeLimitLabel"));
        Assert.Equal("3 / 5", Text(Ready + "OfferStaminaLabel"));
        Assert.NotNull(Find(Ready + "OfferStaminaProgressSpriteList2"));
        // Three progress sprites show for 3 of 5 stamina, and the fourth is absent.
        Assert.Null(Find(Ready + "OfferStaminaProgressSpriteList3"));
        Assert.Equal("Stamina x3", Text(Boost + "UseStaminaLabelList2"));
        // The event header and footer beside the ready view; a gauge tap opens its balloon.
        Assert.Equal("[b]1,200[/b]", Text(Header + "/UpdateParts/CoinNumLabel"));
        Assert.NotNull(Find(Header + "/UpdateParts/StaminaButton/StaminaBar"));
        Tap(Header + "/UpdateParts/OfferStaminaButton");
        Assert.Equal("3/5", Text(Header + "/UpdateParts/OfferStaminaButton/StaminaGauge/Balloon/StaminaLabel"));
        Assert.NotNull(Find(Footer + "/EventButton"));

        Assert.Equal("450", Text(Boost + "DeckTotalPowerLabel"));
        Assert.Equal("object_offer_good", Sprite(Boost + "JudgeStatusImage"));
        // Tapping the first boost lowers the total from 450 to 300, turns the judge to bad and
        // gives that button the on sprite.
        Tap(Boost + "BattleBoostButtonList0");
        Assert.Equal("300", Text(Boost + "DeckTotalPowerLabel"));
        Assert.Equal("object_offer_bad", Sprite(Boost + "JudgeStatusImage"));
        Assert.Equal("button_event_offer_stamina_enable_on", Find(Boost + "BattleBoostButtonList0").GetComponent<UIButton>().normalSprite);

        // A team's reset asks, sends and reloads the offer; its edit opens the team edit unit.
        Tap(Ready + "passionDeckController/TeamResetButton");
        Tap(Popup + "OKButton");
        Assert.EndsWith("event_deck_id=1", Request("deck_reset"));
        Tap(Popup + "OKButton");
        Assert.Equal(2, Sent("battle_offer_ready"));
        Tap(Ready + "coolDeckController/TeamEditButton");
        // The cool team's edit asks for deck_type 2.
        Assert.EndsWith("deck_type=2", Request("deck_edit_top"));
        Assert.NotNull(Find("UIRoot/Camera/EventDeckEditUnit"));

        Tap(Ready + "BattleGiveUpButton");
        Assert.Equal("Give Up", Text(Popup + "Message"));
        Tap(Popup + "ExecuteButton");
        Assert.Equal(1, Sent("battle_offer_give_up"));
        AtHome();
    }

    [Fact]
    public void DefaultBoostIsTheFirstOverThePointsLeftAndARedrawKeepsTheChoice()
    {
        OpenOffer();
        // With the shipped reply the default boost is index 1; raising the player's points to 990
        // moves it to 0, and a hurdle of 5000 moves it to the last, 4.
        Assert.Equal(1, SessionManager.EventBattleOffer.BoostIndex);
        Assert.Equal("button_event_offer_stamina_enable_on", Find(Boost + "BattleBoostButtonList1").GetComponent<UIButton>().normalSprite);

        Edit("battle_offer_ready", r => r["player_offer_point"] = 990);
        OpenOffer();
        Assert.Equal(0, SessionManager.EventBattleOffer.BoostIndex);

        Edit("battle_offer_ready", r => r["hurdle_point"] = 5000);
        OpenOffer();
        Assert.Equal(4, SessionManager.EventBattleOffer.BoostIndex);

        // A redraw keeps the index set before it and clears the flag, and index 2 gives a total
        // power of 600.
        SessionManager.EventBattleOffer.isRedraw = true;
        SessionManager.EventBattleOffer.BoostIndex = 2;
        OpenOffer();
        Assert.Equal(2, SessionManager.EventBattleOffer.BoostIndex);
        Assert.False(SessionManager.EventBattleOffer.isRedraw);
        Assert.Equal("600", Text(Boost + "DeckTotalPowerLabel"));
    }

    [Fact]
    public void StartChecksTimeThenStaminaThenMembersAndLaterGoesHome()
    {
        // Three stamina against the top boost's five: the recovery list, no play.
        OpenOffer();
        Tap(Boost + "BattleBoostButtonList4");
        Tap(Ready + "BattleStartButton");
        Assert.Equal("Recover battle stamina?", Text(Popup + "AlertMessage"));
        Tap(Popup + "CloseButton");

        // Also with no coin entries in the list: the coin popup then has no buttons.
        Edit("battle_offer_ready", r => { var list = r["offer_stamina_recover_item_list"].AsArray(); while (list.Count > 2) list.RemoveAt(2); });
        OpenOffer();
        Tap(Boost + "BattleBoostButtonList4");
        Tap(Ready + "BattleStartButton");
        // The #2 suffix picks the second active UseExchangeButton.
        Tap(Popup + "UseExchangeButton#2");
        Assert.Equal("How many coins will you use?", Text(Popup + "Message"));
        Assert.Null(Find(Popup + "ExchangeShopButton"));
        Tap(Popup + "CloseButton");
        Tap(Popup + "CloseButton");

        // Enough stamina, three members in all.
        Edit("battle_offer_ready", r => r["deck_list"][0]["card_list"][1] = null);
        OpenOffer();
        Tap(Ready + "BattleStartButton");
        Assert.Equal("Not enough members for this offer.\nAdd members to your team.", Text(Popup + "AlertMessage"));
        // The alert's button here returns to the home.
        Tap(Popup + "ExchangeShopButton");
        AtHome();

        // Time over comes first.
        Edit("battle_offer_ready", r => r["limit_timestamp"] = 0);
        OpenOffer();
        Assert.Equal("00:00", Text(Ready + "TimeLimitLabel"));
        Tap(Ready + "BattleStartButton");
        Assert.Equal("Time is up. The offer has ended.", Text(Popup + "Label"));
        Tap(Popup + "OKButton");
        AtHome();
        Assert.Equal(0, Sent("battle_offer_play"));

        // An empty change restores the shipped reply, because Edit starts from it.
        Edit("battle_offer_ready", r => { });
        OpenOffer();
        Tap(Ready + "BattleRetryLaterButton");
        AtHome();
    }

    [Fact]
    public void Job9_StaminaRecoveryByItemRefreshesTheReadyViewAndCoinsShortShowTheAlert()
    {
        Edit("mypage", r => { r["get_point_bonus_list"] = new JsonArray(); r["common"]["coin_count"] = 0; });
        // Starting here keeps the zero coins, because OpenOffer edits the home reply only when no
        // scene is showing yet.
        StartGame();
        OpenOffer();
        Edit("battle_offer_play", r => r["success_flag"] = false);
        // The failed play returns to the ready screen, where the top boost is chosen and start
        // opens the recovery list.
        Tap(Ready + "BattleStartButton");
        SkipPlayEffect();
        Tap(Boost + "BattleBoostButtonList4");
        Tap(Ready + "BattleStartButton");

        Tap(Popup + "UseExchangeButton#2");
        Assert.Equal("How many coins will you use?", Text(Popup + "Message"));
        Tap(Popup + "ExchangeShopButton");
        // With 0 coins and 1 needed, the coin path stops at the short-coins alert.
        Assert.Equal("Not enough coins.\nYou have 0; this needs 1.", Text(Popup + "AlertMessage"));
        Tap(Popup + "CloseButton");

        Tap(Popup + "UseExchangeButton");
        Assert.Equal("How many Offer drink will you use?", Text(Popup + "Message"));
        Tap(Popup + "ExchangeShopButton");
        Tap(Popup + "ExecuteButton");
        // The item path sends item 11 with one use and no coins.
        Assert.EndsWith("m_event_offer_battle_stamina_recover_item_id=11&use_item_count=1&use_exchange_coin_count=0", Request("offer_stamina_recovery"));
        Tap(Popup + "OKButton");
        Assert.Equal("4 / 5", Text(Ready + "OfferStaminaLabel"));
        Assert.NotNull(Find(Ready + "OfferStaminaProgressSpriteList3"));
        // The chosen boost, 4, survives the recovery, and the total shows 900.
        Assert.Equal(4, SessionManager.EventBattleOffer.BoostIndex);
        Assert.Equal("900", Text(Boost + "DeckTotalPowerLabel"));
        // The play's and the recovery's offer stamina notice are one, under 11.
        Assert.Equal(Message.EventBattleOfferStaminaRecover.Message, LocalPushHelper.Reserved[11].message);
        Assert.Single(LocalPushHelper.Reserved.Values, v => v.message == Message.EventBattleOfferStaminaRecover.Message);
    }

    [Fact]
    public void RecoveryConfirmSendsTheCoinChoiceAndFollowsTheReplyStatus()
    {
        // recover_status 1 shows the short-coins alert. The reply has no event_common, and after
        // status 3 the ready view still reads 3 / 5.
        Edit("offer_stamina_recovery", r => { r["recover_status"] = 1; r.AsObject().Remove("event_common"); });
        OpenOffer();
        Tap(Boost + "BattleBoostButtonList4");
        Tap(Ready + "BattleStartButton");
        Tap(Popup + "UseExchangeButton#2");
        Tap(Popup + "ExchangeShopButton");
        Tap(Popup + "ExecuteButton");
        Assert.EndsWith("m_event_offer_battle_stamina_recover_item_id=0&use_item_count=0&use_exchange_coin_count=1", Request("offer_stamina_recovery"));
        Assert.StartsWith("Not enough coins.", Text(Popup + "AlertMessage"));
        Tap(Popup + "CloseButton");
        Tap(Popup + "CloseButton");

        Edit("offer_stamina_recovery", r => { r["recover_status"] = 3; r.AsObject().Remove("event_common"); });
        Tap(Ready + "BattleStartButton");
        Tap(Popup + "StaminaSmallButton");
        Tap(Popup + "ExecuteButton");
        Assert.EndsWith("m_event_offer_battle_stamina_recover_item_id=12&use_item_count=1&use_exchange_coin_count=0", Request("offer_stamina_recovery"));
        Assert.Equal("Battle stamina is already full.", Text(Popup + "Label"));
        Tap(Popup + "OKButton");
        // OK closes the notice together with the recovery popup.
        Assert.Null(Find(Popup + "OKButton"));
        Assert.Equal("3 / 5", Text(Ready + "OfferStaminaLabel"));

        // A caller's callback runs after a recovery by coins, kept through the popups' close
        // buttons, and after one by item.
        Edit("offer_stamina_recovery", r => { });
        int called = 0;
        // The local function opens a recovery popup with a counting callback, then taps the given
        // buttons in turn.
        void Recover(params string[] buttons)
        {
            EventOfferStaminaRecoveryPopupBuildHelper.CreatePanel(SessionManager.EventOfferStaminaRecovery.staminaRecoverItemList, () => called++).Create();
            Settle();
            foreach (var button in buttons) Tap(Popup + button);
        }
        // The coin popups are closed twice before the coin recovery, and the count is still 1, so
        // the callback outlives those closes.
        Recover("UseExchangeButton", "CloseButton", "UseExchangeButton#2", "CloseButton", "UseExchangeButton#2", "ExchangeShopButton", "ExecuteButton", "OKButton");
        Assert.Equal(1, called);
        Recover("UseExchangeButton", "ExchangeShopButton", "ExecuteButton", "OKButton");
        Assert.Equal(2, called);
    }

    [Fact]
    public void Job10_22_26_PlayShowsTheEffectThenPointsRewardsGreetingAndGoesHome()
    {
        OpenOffer();
        // While the effect plays, the header moves up and the footer moves down by their heights;
        // both return once the game is back home.
        float headerY = Y(Header), footerY = Y(Footer);
        Tap(Ready + "BattleStartButton");
        Assert.True(RunUntil(() => Y(Header) == headerY + ScreenUtil.HeaderHeight && Y(Footer) == footerY - ScreenUtil.FooterHeight));
        // The third space-separated field is the request body, and the play sends the default
        // boost index 1.
        Assert.StartsWith("boost_index=1", Request("battle_offer_play").Split(' ')[2]);
        Assert.Equal("The shoot starts soon. Who can help?", Text(Effect + "/snsView/contentRoot/contentPrefab(Clone)/messageLabel"));

        // The chara view shows a member again after the heroine's image.
        var chara = Find(Effect + "/charaView").GetComponent<EventOfferPlayEffect.EventOfferPlayEffectCharaView>();
        string Chara() => Find(Effect + "/charaView/charaTexture").GetComponent<UITexture>().mainTexture?.name;
        var member = new EventOfferPlayEffect.EventBattleEffectMemberData { card_id = 1001 };
        // Loading the member, then the heroine's still, then the member again checks that the view
        // replaces the image each time instead of keeping the heroine's.
        chara.LoadImage(member, true);
        Assert.True(RunUntil(() => Chara() == "bustup_1001.png"));
        chara.LoadImage(new EventOfferPlayEffect.EventBattleEffectHeroineData { still_image_file_name = "still_heroine_01.png" }, true);
        Assert.True(RunUntil(() => Chara() == "still_heroine_01.png"));
        chara.LoadImage(member, true);
        Assert.True(RunUntil(() => Chara() == "bustup_1001.png"));

        SkipPlayEffect();
        // After the skip path the effect object is gone and the reward popups open one after
        // another.
        Assert.Null(Find(Effect));
        Assert.True(RunUntil(() => Find(Reward + "CloseButton") != null));
        Assert.Equal("950", Text(Result + "eventBattleOfferResultPointController/totalPointLabel"));
        Assert.Equal("Offer drink x1", Text(Reward + "CaptionLabel"));
        Tap(Reward + "CloseButton");
        Assert.Equal("New member: Sora", Text(Reward + "CaptionLabel"));
        Tap(Reward + "CloseButton");

        Assert.Equal("Nice to meet you!", Text("UIRoot/NewCharaGreeting/commentLabel"));
        Tap("UIRoot/NewCharaGreeting/skipButton");
        Tap("UIRoot/NewCharaGreeting/skipButton");
        ClipEvent("UIRoot/NewCharaGreeting/animationReceiver", "OnFinishDisappearAnimation");
        Assert.Null(Find("UIRoot/NewCharaGreeting"));

        // Skipping the result panel returns home, with the header and footer back in place.
        Tap(Result + "skipPanelButton");
        AtHome();
        Assert.Equal(headerY, Y(Header));
        Assert.Equal(footerY, Y(Footer));
    }

    [Fact]
    public void FailedPlayReturnsToTheReadyScreenAndANewOfferAppearsAfterASuccess()
    {
        Edit("battle_offer_play", r => r["success_flag"] = false);
        OpenOffer();
        Tap(Ready + "BattleStartButton");
        SkipPlayEffect();
        // A failed play loads the ready screen again, which makes a second ready request.
        Assert.Equal(2, Sent("battle_offer_ready"));
        Assert.Equal("Studio photo shoot", Text(Ready + "OfferTitleLabel"));

        Edit("battle_offer_play", r =>
        {
            // The success reply carries a null drop list and a new offer. The appear effect shows
            // the new offer's comment and type sprite, and its end fetches the ready screen a
            // third time.
            r["event_drop_item_list"] = null;
            r["m_event_battle_offer"] = JsonNode.Parse("{\"offer_type\": 2, \"attribute\": 3, \"comment\": \"One more job!\", \"m_card_id\": 1102}");
        });
        Tap(Boost + "BattleBoostButtonList0");
        Tap(Ready + "BattleStartButton");
        SkipPlayEffect();
        const string Appear = Result + "offerEffectPanel/EventOfferAppearEffect";
        Assert.True(RunUntil(() => Find(Appear) != null));
        Assert.Equal("One more job!", Text(Appear + "/CharaComment"));
        Assert.Equal("object_event_offer_appear_effect_text_2", Sprite(Appear + "/OfferTypeText"));
        ClipEvent(Appear, "OnAniamtionEnd");
        Assert.Equal(3, Sent("battle_offer_ready"));
    }

    [Fact]
    public void Job26_PointBonusGetPopupShowsTheRewardAndCloses()
    {
        Edit("mypage", r => r["get_point_bonus_list"] = new JsonArray());
        StartGame();
        bool closed = false;
        // The popup is built directly from a bonus and a close callback, which the close button
        // must run.
        new EventPointBonusGetPopupHelper().Create(new EventPointBonusDto
        {
            clear_point = 500, caption = "Offer drink x3", icon_image_file_name = "item_offer_drink.png", bg_image_file_name = "bg_point_bonus.png"
        }, () => closed = true);
        Settle();
        Assert.Equal("500 pt", Text(Reward + "ClearPointLabel"));
        Assert.Equal("Offer drink x3", Text(Reward + "CaptionLabel"));
        Tap(Reward + "CloseButton");
        Assert.True(closed);
        Assert.Null(Find(Reward + "CloseButton"));
    }
}
