/*
 * Drives the event team screens end to end: the team popup with its reset, auto edit and execute
 * buttons; the team edit unit with paging, member change, the skill list and card detail; member
 * choice and routine start; and the routine result with drop popups, greeting, offer effect and
 * retry. Each test rewrites the copied reply files in DataDir before the game fetches them. It
 * then taps through paths under shared prefixes and checks labels, session state and the request
 * lines the server recorded. The start checks run in a set order: card count, then room in the
 * box, then stamina and coins.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using EventRoutineResult;
using LANNEZO.Core;
using NewCharaGreeting;
using UnityEngine;
using Xunit;

// Jobs 5 (event team edit), 6 (routine member choice and start) and 7 (routine result), then the
// rules they rest on.
public class EventTeamEditTests : GameTest
{
    const string Popup = "UIRoot/Camera/SemiPopupBase/Base/";
    const string Unit = "UIRoot/Camera/DeckEditPrefab/";
    const string Change = "UIRoot/Camera/EventMemberChangeUnit/";
    const string Alert = "UIRoot/Camera/PopupControl/Background/";
    const string Play = "POST /api/event/routine_play ";

    static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

    static bool Enabled(string path) { return Find(path).GetComponent<UIButton>().isEnabled; }

    // The n-th active object of that name below path (the team frames repeat their names).
    static void TapNth(string path, string name, int n)
    {
        // n counts from zero, and ElementAt throws when fewer than n+1 objects match, so a wrong
        // index fails the test at this call.
        Tap(Find(path).GetComponentsInChildren<Transform>().Where(t => t.name == name).ElementAt(n).gameObject);
    }

    // The event home with no entry popups; its routine button opens member choice once the teams
    // are fixed, team edit before.
    void StartHome(bool deckFixed = true)
    {
        // The reply is rewritten on disk before StartGame because the home reads it while
        // starting; an edit made after the start would not reach this screen.
        var file = Path.Combine(DataDir, "api/event/mypage.json");
        var reply = JsonNode.Parse(File.ReadAllText(file));
        reply["get_point_bonus_list"] = new JsonArray();
        reply["deck_fix_flag"] = deckFixed;
        File.WriteAllText(file, reply.ToJsonString());
        StartGame();
    }

    // The first team's first slot in the team reply.
    void ReplyFirstSlot(JsonNode card)
    {
        var file = Path.Combine(DataDir, "api/event/deck_edit_top.json");
        var reply = JsonNode.Parse(File.ReadAllText(file));
        // Only the first card of the first team is replaced; passing null leaves that slot empty,
        // which the detail reload check uses.
        reply["deck_list"][0]["card_list"][0] = card;
        File.WriteAllText(file, reply.ToJsonString());
    }

    void Open(bool memberChoice)
    {
        // memberChoice becomes the deck_fix_flag of the home reply: true opens member choice and
        // false opens team edit.
        StartHome(memberChoice);
        Tap("UIRoot/Camera/SceneBase/RoutineButton");
    }

    [Fact]
    public void Job5_TeamPopupResetsAutoEditsAndFixes()
    {
        Open(false);
        // The popup base's children named Frame are read in order, and each carries one team
        // sprite.
        Assert.Equal(new[] { "object_event_deck_base_passion", "object_event_deck_base_cool", "object_event_deck_base_pure" },
            Find(Popup.TrimEnd('/')).transform.Cast<Transform>().Where(t => t.name == "Frame").Select(t => t.GetComponent<UISprite>().spriteName));
        Assert.Equal("9700", Text(Popup + "TotalPowerFrame/TotalPowerLabel"));

        // Reset asks first. Its OK sends the reset for team 11, empties every slot of that team in
        // the session and drops the total to 0, and the second OK closes the notice that follows.
        Tap(Popup + "Frame/ResetButton");
        Tap(Alert + "OKButton");
        Assert.Contains("POST /api/event/deck_reset event_deck_id=11", Server.Requests);
        // Assert.All with Assert.Null checks that every slot of the first team is null.
        Assert.All(SessionManager.EventDeckList.event_deck_list[0].card_list, Assert.Null);
        Assert.Equal("0", Text(Popup + "TotalPowerFrame/TotalPowerLabel"));
        Tap(Alert + "OKButton");

        Tap(Popup + "AutoEditButton");
        Tap(Alert + "OKButton");
        // Auto edit also asks first, then sends its request and redraws the total from the reply.
        Assert.Contains("POST /api/event/auto_deck_edit event_deck_id=0&deck_type=0", Server.Requests);
        Assert.Equal("11000", Text(Popup + "TotalPowerFrame/TotalPowerLabel"));

        Tap(Popup + "ExecuteButton");
        // Execute closes the popup.
        Assert.Null(Find("UIRoot/Camera/SemiPopupBase"));
    }

    [Fact]
    public void Job5_TeamEditUnitPagesChangesAMemberAndShowsSkillsAndDetail()
    {
        Open(false);
        Tap(Popup + "Frame/EditButton");
        // Edit closes the popup and opens the team edit unit on the first team's page.
        Assert.Null(Find("UIRoot/Camera/SemiPopupBase"));
        Assert.Equal("5200", Text(Unit + "totalPowerLabel"));
        // The arrows page through the teams. Right from 5200 shows 2600; two lefts from there pass
        // the first page and show 1900, and the last right returns to the first team, whose slot
        // the change below uses.
        Tap(Unit + "rightArrow");
        Assert.Equal("2600", Text(Unit + "totalPowerLabel"));
        Tap(Unit + "leftArrow");
        Tap(Unit + "leftArrow");
        Assert.Equal("1900", Text(Unit + "totalPowerLabel"));
        Tap(Unit + "rightArrow");

        // Slot tap: the owned cards; OK is enabled by a pick and sends the change, which replaces the team.
        Tap(Unit + "deckGrid/deckPrefab/grid/cardObject/cardTapController");
        // OK stays disabled until a card is picked.
        Assert.False(Enabled(Change + "okButton"));
        Tap(Change + "mainController/grid/505");
        Tap(Change + "okButton");
        // The change request names the team, the card leaving (501), the card coming in (505), the
        // slot offset and the deck type.
        Assert.Contains("POST /api/event/member_change event_deck_id=11&prev_card_collect_id=501&new_card_collect_id=505&edit_offset=1&deck_type=0", Server.Requests);
        // The reply replaces the session's team, so slot 0 now holds 505 and both its passion
        // label and the total are redrawn.
        Assert.Equal(505, SessionManager.EventDeckList.event_deck_list[0].card_list[0].u_card_collect_id);
        Assert.Null(Find(Change.TrimEnd('/')));
        Assert.Equal("600", Text(Unit + "deckGrid/deckPrefab/grid/cardObject/passionLabel"));
        Assert.Equal("4800", Text(Unit + "totalPowerLabel"));

        Tap(Unit + "deckGrid/deckPrefab/skillButton");
        Assert.Equal(new[] { "Passion Up\nPassion +10% for the team.", "Fan Call\nEvent points +5%." },
            Find("UIRoot/Camera/skillPopupPrefab/grid").transform.Cast<Transform>().Select(t => t.GetComponent<UILabel>().text));
        Tap("UIRoot/Camera/skillPopupPrefab/closeButton");

        // A long press opens the card detail and no member change.
        var slot = Find(Unit + "deckGrid/deckPrefab/grid/cardObject/cardTapController");
        // OnPress true starts a long press, and RunUntil waits up to 60 frames for the detail. The
        // release and click that follow check that a click ending a long press opens no member
        // change.
        slot.SendMessage("OnPress", true);
        RunUntil(() => Find(Unit + "CardDetailUnit") != null, 60);
        slot.SendMessage("OnPress", false);
        slot.SendMessage("OnClick");
        Settle();
        Assert.Contains("POST /api/card_detail u_card_collect_id=505", Server.Requests);
        Assert.Equal("Aoi", Text(Unit + "CardDetailUnit/nameLabel"));
        Assert.Null(Find(Change.TrimEnd('/')));

        // Flags changed in the detail reload the slot: emptied, a long press opens nothing; refilled,
        // a tap sends the card it shows now.
        var detail = Find(Unit + "CardDetailUnit").GetComponent<CardDetail.CardDetailUnit>();
        // Rewriting the reply and calling OnChangeFlags makes the unit fetch the team again, so
        // the slot shows what the file holds now.
        ReplyFirstSlot(null);
        detail.OnChangeFlags();
        Settle();
        slot.SendMessage("OnPress", true);
        // A condition that is never true makes RunUntil run all 60 frames, long enough for a long
        // press on the empty slot to act. The next line checks that no exception was logged.
        RunUntil(() => false, 60);
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        // DeepClone is needed because a JsonNode can belong to only one parent, and this card
        // already sits in the card list reply.
        ReplyFirstSlot(JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, "api/event/deck_edit_card_list.json")))["card_list"][1].DeepClone());
        detail.OnChangeFlags();
        Settle();
        Tap(slot);
        Tap(Change + "mainController/grid/505");
        Tap(Change + "okButton");
        // The leaving card is now 506, the card the reloaded slot shows, not the one it showed
        // before the reload.
        Assert.Contains(Server.Requests, r => r.StartsWith("POST /api/event/member_change event_deck_id=11&prev_card_collect_id=506&"));
    }

    // A team reply with no teams, or none listed: one empty page, whose arrows, auto edit and back button work.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Job5_TeamEditUnitWithNoTeams(bool listed)
    {
        var file = Path.Combine(DataDir, "api/event/deck_edit_top.json");
        // Removing the key and, when listed is true, adding an empty array covers both a missing
        // team list and an empty one.
        var reply = JsonNode.Parse(File.ReadAllText(file)).AsObject();
        reply.Remove("deck_list");
        if (listed) reply["deck_list"] = new JsonArray();
        File.WriteAllText(file, reply.ToJsonString());
        Open(false);
        Tap(Popup + "Frame/EditButton");
        Tap(Unit + "leftArrow");
        Tap(Unit + "rightArrow");
        Tap(Unit + "autoButton");
        // This test only checks that no exception was logged while the empty page was paged and
        // auto edited, and that back closes the unit.
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        Tap(Unit + "backButton");
        Assert.Null(Find(Unit.TrimEnd('/')));
    }

    [Fact]
    public void Job6_MemberChoiceStartsARoutine()
    {
        Open(true);
        // One member is still missing, so Execute starts disabled; picking the first thumbnail
        // enables it.
        Assert.Equal("Choose 1 more.", Text(Popup + "DetailLabel"));
        Assert.False(Enabled(Popup + "ExecuteButton"));
        Tap(Popup + "Frame/ThumbnailBase/Thumbnail");
        Assert.True(Enabled(Popup + "ExecuteButton"));

        Tap(Popup + "ExecuteButton");
        // The card ids are sent comma-joined and URL-encoded as %2C, with 501 last here.
        Assert.Contains(Play + "m_event_id=1&m_event_routine_id=3&u_card_collect_ids=502%2C503%2C504%2C501", Server.Requests);
        // The play reply sets the session stamina to 20, stores the play data and reserves a
        // stamina notice under key 10 for 5400 seconds.
        Assert.Equal(20, SessionManager.EventCommon.event_routine_stamina);
        Assert.NotNull(SessionManager.EventRoutinePlay.eventRoutinePlayData);
        Assert.Equal(5400, LocalPushHelper.Reserved[10].seconds);
        Assert.Same(Scene.EventRoutine, VFSceneManager.CurrentScene);
    }

    [Fact]
    public void Job7_RoutineResultCountsUpDropsGreetsAndRetries()
    {
        StartHome();
        // Instantiate appends (Clone) to the object's name, so the prefab is renamed for the path
        // lookups and placed under the main camera. EventRoutinePlayDao then feeds its reply to
        // SetData, as a real play does.
        var result = (GameObject)Object.Instantiate(Resources.Load("EventRoutineResult"));
        result.name = "EventRoutineResult";
        result.transform.SetParent(VFSceneManager.MainCamera.transform, false);
        var controller = result.GetComponent<EventRoutineResultController>();
        new EventRoutinePlayDao(controller.SetData).Execute();

        // One drop popup per reward, in turn; the new card's greeting comes after its popup.
        RunUntil(() => Find("UIRoot/Camera/PopupBase/Background/CaptionLabel") != null);
        const string Points = "UIRoot/Camera/EventRoutineResult/eventRoutineResultPointController/";
        // The points add up: clear 100 plus bonus 20 gives 120, and the home's 16400 plus 120
        // gives the total of 16520.
        Assert.Equal(new[] { "100", "20", "120", "16520" }, new[] { "clearPointLabel", "specialBonusPointLabel", "getPointLabel", "totalPointLabel" }.Select(l => Text(Points + l)));
        Assert.Equal("21/40", Text("UIRoot/Camera/EventRoutineResult/eventRoutineResultMemberController/charaViewList0/levelLabel"));
        Assert.Equal("N Saki joined!", Text("UIRoot/Camera/PopupBase/Background/CaptionLabel"));
        Tap("UIRoot/Camera/PopupBase/Background/CloseButton");

        var greeting = Object.FindObjectOfType<NewCharaGreetingController>();
        Assert.Equal("Nice to meet you!", Text("UIRoot/NewCharaGreeting/commentLabel"));
        Tap("UIRoot/NewCharaGreeting/skipButton");
        // The greeting takes two skip taps before the end of its leaving clip is sent by hand.
        Tap("UIRoot/NewCharaGreeting/skipButton");
        // The end of the leaving clip is an animation event, which the stand-in's clips do not fire.
        greeting.GetComponentInChildren<NewCharaGreetingAnimationEventReceiver>().OnFinishDisappearAnimation();
        Settle();
        Assert.Null(Find("UIRoot/NewCharaGreeting"));
        // The next drop's popup opens only after the greeting is gone.
        Assert.Equal("Stamina Drink x1", Text("UIRoot/Camera/PopupBase/Background/CaptionLabel"));
        Tap("UIRoot/Camera/PopupBase/Background/CloseButton");

        RunUntil(() => Find("UIRoot/Camera/EventRoutineResult/retryButton") != null);
        Assert.NotNull(Find("UIRoot/Camera/EventRoutineResult/topButton"));
        // Clearing the request log means the check below sees only the retry's play.
        Server.Requests.Clear();
        Tap("UIRoot/Camera/EventRoutineResult/retryButton");
        RunUntil(() => VFSceneManager.CurrentScene == Scene.EventRoutine);
        // The retry sends a new play with the same event and routine ids before moving to the
        // routine scene.
        Assert.Contains(Play + "m_event_id=1&m_event_routine_id=3&u_card_collect_ids=501%2C502%2C503%2C504", Server.Requests);
    }

    [Fact]
    public void Job7_AnOfferThatAppearsLeadsToTheOfferScene()
    {
        StartHome();
        // The replaced reply carries an offer and empty card and drop lists, so no drop popup or
        // greeting comes between the points and the offer effect.
        Reply("api/event/routine_play", "{\"m_event_point_list\": {\"get_event_point\": 120}, \"u_card_collect_list\": [], \"event_drop_item_list\": [], " +
            "\"m_event_battle_offer\": {\"offer_type\": 2, \"attribute\": 1, \"comment\": \"Let's go!\", \"m_card_id\": 1003}}");
        var result = (GameObject)Object.Instantiate(Resources.Load("EventRoutineResult"));
        result.name = "EventRoutineResult";
        result.transform.SetParent(VFSceneManager.MainCamera.transform, false);
        new EventRoutinePlayDao(result.GetComponent<EventRoutineResultController>().SetData).Execute();

        RunUntil(() => Object.FindObjectOfType<EventOfferAppearEffectController>() != null);
        var effect = Object.FindObjectOfType<EventOfferAppearEffectController>();
        Assert.True(effect.gameObject.activeInHierarchy);
        // While the offer effect plays, the retry button is absent and the effect sits under
        // offerEffectPanel.
        Assert.Null(Find("UIRoot/Camera/EventRoutineResult/retryButton"));
        Assert.NotNull(Find("UIRoot/Camera/EventRoutineResult/offerEffectPanel"));
        // The effect's end is an animation event, which the stand-in's clips do not fire.
        effect.SendMessage("OnAniamtionEnd");
        RunUntil(() => VFSceneManager.CurrentScene == Scene.EventBattleOffer);
        Assert.Same(Scene.EventBattleOffer, VFSceneManager.CurrentScene);
    }

    [Fact]
    public void StartNeedsFourCardsThenRoomInTheBoxThenStamina()
    {
        Open(true);
        Tap(Popup + "Frame/ThumbnailBase/Thumbnail");
        // Index 5 picks the sixth thumbnail below the popup, which brings the session's selection
        // to four cards.
        TapNth(Popup.TrimEnd('/'), "Thumbnail", 5);
        Assert.Equal(4, SessionManager.EventDeckList.select_card_list.Count);
        // Tapping the first thumbnail again removes it, leaving three cards and disabling Execute;
        // the next tap puts it back.
        TapNth(Popup.TrimEnd('/'), "Thumbnail", 0);
        Assert.False(Enabled(Popup + "ExecuteButton"));
        TapNth(Popup.TrimEnd('/'), "Thumbnail", 0);

        // With 101 cards against a box of 100, the box alert comes first even though stamina is
        // also short.
        SessionManager.CardCommon.own_card_count = 101;
        SessionManager.EventCommon.event_routine_stamina = 5;
        Tap(Popup + "ExecuteButton");
        Assert.Equal("Your card box is full (101/100).\nMake room before starting.", Text(Alert + "Label"));
        Tap(Alert + "OKButton");

        // At exactly 100 the box check passes, so the stamina shortage opens the recovery list and
        // no play is sent.
        SessionManager.CardCommon.own_card_count = 100;
        Tap(Popup + "ExecuteButton");
        Assert.NotNull(Find("UIRoot/Camera/PopupControl/Background/StaminaSmallButton"));
        Assert.DoesNotContain(Server.Requests, r => r.StartsWith(Play));
        Tap("UIRoot/Camera/PopupControl/Background/CloseButton");

        // Coins short of the coin recovery: the alert, whose button opens the coin shop.
        SessionManager.Common.coin_count = 0;
        Tap(Popup + "ExecuteButton");
        // Index 0 picks the first StaminaSmallButton under the camera; with zero coins it leads to
        // the short-coins alert and its shop button.
        TapNth("UIRoot/Camera", "StaminaSmallButton", 0);
        Assert.NotNull(Find("UIRoot/Camera/PopupControl/Background/ExchangeShopButton"));
        Tap("UIRoot/Camera/PopupControl/Background/ExchangeShopButton");
        Assert.Equal("Coins: 0", Text("UIRoot/Camera/PopupBase/Background/CoinLabel"));
    }

    [Fact]
    public void RecoveryConfirmSendsItsRequestThenStartsAgain()
    {
        Open(true);
        Tap(Popup + "Frame/ThumbnailBase/Thumbnail");
        SessionManager.EventCommon.event_routine_stamina = 5;
        Tap(Popup + "ExecuteButton");
        // Index 1 picks the second recovery button, whose confirm sends item id 1 with a count of
        // 30.
        TapNth("UIRoot/Camera", "StaminaSmallButton", 1);
        Tap("UIRoot/Camera/PopupControl/Background/ExecuteButton");
        Assert.Contains("POST /api/event/stamina_recovery m_event_routine_stamina_recover_item_id=1&recover_count=30", Server.Requests);
        Assert.Equal(52, SessionManager.EventCommon.event_routine_stamina);
        // The notice time is the stamina still missing, 60 minus 52 = 8, times 180, which gives
        // 1440 seconds.
        Assert.Equal((60 - 52) * 180, LocalPushHelper.Reserved[10].seconds);

        // Closing the notice resumes the interrupted start, so the play request goes out and the
        // scene changes.
        Tap(Alert + "OKButton");
        Assert.Contains(Server.Requests, r => r.StartsWith(Play));
        Assert.Same(Scene.EventRoutine, VFSceneManager.CurrentScene);
    }
}
