/*
 * Exercises the event home: its entry popups after StartGame, the bonus list, the ranking, the
 * how-to-play pages, the tutorial and the story select. The shipped home reply makes three
 * point-bonus popups appear, followed by a story release popup. CloseHomeBonuses dismisses all of
 * them so that other tests start from a clear home. HomeReply rewrites fields of the shipped
 * mypage reply before StartGame to choose which entry popup shows, and the tutorial phase through
 * reg_step. Await pumps frames until a path exists, and All counts the active siblings that share
 * a name, which is how rows and masks are counted.
 */
using System.Linq;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

// Jobs 2, 3, 4 and 16: the event home's entry popups, the bonus list, the ranking and the story select.
public class EventHomePopupTests : GameTest
{
    const string Home = "UIRoot/Camera/SceneBase/";
    const string BonusPopup = "UIRoot/Camera/SemiPopupBase/Base/";
    const string StoryRows = "UIRoot/Camera/SemiPopupBase/PopupBase/ScrollArea/SemiPopupScrollView/Button";

    // The active same-named objects at path.
    static GameObject[] All(string path)
    {
        // The path is split at its last slash: the front finds the parent, and the last segment is
        // matched against each direct child's name.
        var cut = path.LastIndexOf('/');
        var parent = Find(path.Substring(0, cut));
        // A missing parent yields an empty array, so callers can assert a count of zero.
        if (parent == null) return new GameObject[0];
        return parent.transform.Cast<Transform>().Select(t => t.gameObject)
            .Where(g => g.activeSelf && g.name == path.Substring(cut + 1)).ToArray();
    }

    static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    // Waits for what a tap has set off, images included, before looking.
    static void Await(string path)
    {
        // The failure message names the path that never appeared.
        Assert.True(RunUntil(() => Find(path) != null), "not shown: " + path);
    }

    // The event home reply with the entry-popup fields replaced.
    void HomeReply(bool howToPlayNoticed, string bonuses, bool rankingNoticed, int regStep)
    {
        // The shipped reply is loaded and edited rather than rewritten, so all other fields keep
        // their shipped values. reg_step sits inside event_common.
        var json = System.IO.File.ReadAllText(System.IO.Path.Combine(DataDir, "api/event/mypage.json"));
        var reply = LitJson.JsonMapper.ToObject(json);
        reply["how_to_play_noticed_flag"] = howToPlayNoticed;
        reply["get_point_bonus_list"] = LitJson.JsonMapper.ToObject(bonuses);
        reply["event_ranking_noticed_flag"] = rankingNoticed;
        // reg_step 100 is used below wherever no tutorial should follow, and 0 and 30 select its
        // two phases.
        reply["event_common"]["reg_step"] = regStep;
        Reply("api/event/mypage", reply.ToJson());
    }

    /// <summary>
    /// Holds a single item bonus, enough to make one bonus popup show.
    /// </summary>
    const string ItemBonus = "[{\"bonus_type\": 2, \"hurdle_point\": 1000, \"item_name\": \"Drink\", \"item_thumb_file_name\": \"item_coin.png\"}]";

    void CloseHomeBonuses()
    {
        // Three bonus popups close in turn, then the story release popup on PopupBase. Each one
        // waits, since the next only appears after its images load.
        for (int i = 0; i < 3; i++) { Await(BonusPopup + "CloseButton"); Tap(BonusPopup + "CloseButton"); }
        Await("UIRoot/Camera/PopupBase/Background/CloseButton");
        Tap("UIRoot/Camera/PopupBase/Background/CloseButton");
    }

    [Fact]
    public void EntryBonusesShowInTurnThenTheStoryRelease()
    {
        StartGame();
        var shown = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 3; i++)
        {
            Await(BonusPopup + "CloseButton");
            shown.Add(Text(BonusPopup + "ItemLabel") + " / " + Text(BonusPopup + "ClearPointLabel"));
            Tap(BonusPopup + "CloseButton");
        }
        // The popups come in ascending threshold order, 1000 then 5000 then 10000 points.
        Assert.Equal(new[] { "Stamina drink x3 / 1000 pt", "R Mio (card) / 5000 pt", "Event story: Chapter 2 / 10000 pt" }, shown);

        // The story release's CheckButton replaces the popup with the story select, which has
        // three rows.
        Await("UIRoot/Camera/PopupBase/Background/CheckButton");
        Tap("UIRoot/Camera/PopupBase/Background/CheckButton");
        Await(StoryRows);
        Assert.Null(Find("UIRoot/Camera/PopupBase"));
        Assert.Equal(3, All(StoryRows).Length);
    }

    [Fact]
    public void BonusListTabsEachShowTheirOwnList()
    {
        StartGame();
        CloseHomeBonuses();
        Tap(Home + "BonusButton");
        Await("UIRoot/Camera/BonusPopupBase/BonusListView/Contents");
        var rows = All("UIRoot/Camera/BonusPopupBase/BonusListView/Contents");
        Assert.Equal(5, rows.Length);
        // 16400 points reach the first three thresholds.
        Assert.Equal(new[] { true, true, true, false, false }, rows.Select(r => r.transform.Find("GetIcon") != null).ToArray());

        Tap("UIRoot/Camera/BonusPopupBase/Tab/RankingTab");
        // The ranking tab loads its own list, so the test waits until the row count changes from
        // five to three.
        Assert.True(RunUntil(() => All("UIRoot/Camera/BonusPopupBase/BonusListView/Contents").Length == 3));
        Assert.Equal("[b]1st", Text("UIRoot/Camera/BonusPopupBase/BonusListView/Contents/RewardItemName"));
        // Both list requests have an empty body, which is why each request line ends in a space.
        Assert.Contains("POST /api/event/point_bonus_list ", Server.Requests);
        Assert.Contains("POST /api/event/ranking_bonus_list ", Server.Requests);
    }

    [Fact]
    public void RankingShowsStandingRowsAndBordersThenGoesHome()
    {
        StartGame();
        CloseHomeBonuses();
        Tap(Home + "RankingButton");
        Await("UIRoot/Camera/Control/ScrollView/UserFrame");
        Assert.Equal("1520", Text(Home + "MyRankingLabel"));
        Assert.Equal("16400", Text(Home + "MyEventPointLabel"));
        Assert.Equal("thumb_square_1001.png", Find(Home + "RewardItemIcon").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal(5, All("UIRoot/Camera/Control/ScrollView/UserFrame").Length);
        // Of the rows under the ranking scroll view, five are users and one is a border marker.
        Assert.Single(All("UIRoot/Camera/Control/ScrollView/Border"));

        Tap(Home + "BorderCheckButton");
        Await("UIRoot/Camera/PopupBase/Background/BonusListView/EventPointFrame");
        Assert.Equal(2, All("UIRoot/Camera/PopupBase/Background/BonusListView/EventPointFrame").Length);
        Tap("UIRoot/Camera/PopupBase/Background/CloseButton");

        // The ranking's bonus button opens the list on its ranking tab.
        Tap(Home + "BonusButton");
        Await("UIRoot/Camera/BonusPopupBase/BonusListView/Contents");
        Assert.Equal("[b]1st", Text("UIRoot/Camera/BonusPopupBase/BonusListView/Contents/RewardItemName"));
        Tap("UIRoot/Camera/BonusPopupBase/CloseButton");

        // This tap leads back to the event home scene, confirmed by its StoryButton and the
        // current scene.
        Tap(Home + "BonusButton#2");
        Await(Home + "StoryButton");
        Assert.Same(Scene.EventMypage, VFSceneManager.CurrentScene);
    }

    [Fact]
    public void StorySelectOpensTheChosenChapter()
    {
        StartGame();
        CloseHomeBonuses();
        Tap(Home + "StoryButton");
        Await(StoryRows);
        var rows = All(StoryRows);
        // The third chapter is disabled, and the second is marked new.
        Assert.Equal(new[] { true, true, false }, rows.Select(r => r.GetComponent<UIButton>().isEnabled).ToArray());
        Assert.NotNull(rows[1].transform.Find("NewIcon"));

        Tap(rows[1]);
        // Tapping the second row reports story 502 as read, moves to the Story scene and removes
        // the select popup.
        Assert.Contains("POST /api/event/story_read_notification story_id=502", Server.Requests);
        Assert.Same(Scene.Story, VFSceneManager.CurrentScene);
        Assert.Null(Find("UIRoot/Camera/SemiPopupBase"));
    }

    [Fact]
    public void StorySelectTellsItsCallerWhenClosed()
    {
        StartGame();
        CloseHomeBonuses();
        int closed = 0;
        // The callback passed to Create must run exactly once when the popup is closed.
        SelectEventStoryPopupBuildHelper.Create(() => closed++);
        Await(StoryRows);
        Tap("UIRoot/Camera/SemiPopupBase/PopupBase/CloseButton");
        Assert.Null(Find("UIRoot/Camera/SemiPopupBase"));
        Assert.Equal(1, closed);
    }

    // Rules first, then point bonuses, then the ranking notice, then the tutorial.
    [Theory]
    [InlineData(false, ItemBonus, false, 0, "UIRoot/Camera/SemiPopupBase/Background/SemiPopupScrollView/PopupImage0")]
    [InlineData(true, ItemBonus, false, 0, BonusPopup + "ItemLabel")]
    [InlineData(true, "[]", false, 0, "UIRoot/Camera/SemiPopupBase/Base/ClearPointLabel")]
    [InlineData(true, "[]", true, 0, "UIRoot/Camera/TutorialPopup/Background/OKButton")]
    public void EntryPopupsFollowTheirPriority(bool howToPlayNoticed, string bonuses, bool rankingNoticed, int regStep, string shown)
    {
        // The reply must be replaced before StartGame, because the home request is sent during
        // start.
        HomeReply(howToPlayNoticed, bonuses, rankingNoticed, regStep);
        StartGame();
        Await(shown);
        // Exactly one of SemiPopupBase and TutorialPopup exists, so only one entry popup shows at
        // a time.
        Assert.Single(All("UIRoot/Camera/SemiPopupBase").Concat(All("UIRoot/Camera/TutorialPopup")));
    }

    [Fact]
    public void NoStoryReleaseAfterBonusesWithoutAStory()
    {
        // With reg_step 100 and both notices already seen, closing the single bonus popup should
        // leave no popup on screen.
        HomeReply(true, ItemBonus, true, 100);
        StartGame();
        Await(BonusPopup + "CloseButton");
        Tap(BonusPopup + "CloseButton");
        Assert.Null(Find("UIRoot/Camera/PopupBase"));
        Assert.Null(Find("UIRoot/Camera/SemiPopupBase"));
    }

    [Fact]
    public void HowToPlayPagesTurnByFlickAndArrowsAndShowTheDetailPage()
    {
        HomeReply(false, "[]", true, 100);
        StartGame();
        const string popup = "UIRoot/Camera/SemiPopupBase/Background/";
        // Waiting for the second page ensures both pages are built before the buttons are read.
        Await(popup + "SemiPopupScrollView/PopupImage1");
        var next = Find(popup + "SemiPopupForeground/NextButton/NextButton").GetComponent<UIButton>();
        var back = Find(popup + "SemiPopupForeground/BackButton/BackButton").GetComponent<UIButton>();
        Assert.True(next.isEnabled && !back.isEnabled);

        var page = Find(popup + "SemiPopupScrollView/PopupImage0");
        // A press, a drag of -80 on x and a release act as a leftward flick, moving to the last
        // page, where Next disables and Back enables.
        page.SendMessage("OnPress", true);
        page.SendMessage("OnDrag", new Vector2(-80f, 0f));
        page.SendMessage("OnPress", false);
        Settle();
        Assert.True(!next.isEnabled && back.isEnabled);
        Tap(popup + "SemiPopupForeground/BackButton/BackButton");
        Assert.True(next.isEnabled && !back.isEnabled);

        // The detail button requests the how-to-play web page and shows it in the web view popup.
        Tap(popup + "SemiPopupForeground/DetailButton");
        Assert.Contains("GET /web/event_how_to_play ", Server.Requests);
        Assert.EndsWith("web/event_how_to_play", Text("UIRoot/Camera/WebViewPopup/Background/WebView"));
    }

    // reg_step picks the phase: 0 the entry steps (a popup, then two masks), 30 the offer steps
    // (a popup, then a finger and three masks).
    [Theory]
    [InlineData(0, 2, false)]
    [InlineData(30, 3, true)]
    public void TutorialStepsFollowRegStep(int regStep, int masks, bool finger)
    {
        HomeReply(true, "[]", true, regStep);
        StartGame();
        Await("UIRoot/Camera/TutorialPopup/Background/OKButton");
        Tap("UIRoot/Camera/TutorialPopup/Background/OKButton");
        Assert.Null(Find("UIRoot/Camera/TutorialPopup"));
        // The mask count and the finger's presence tell the two phases apart after the first
        // popup's OK.
        Assert.Equal(masks, All("UIRoot/Camera/TutorialMask/Mask").Length);
        Assert.Equal(finger, Find("UIRoot/Camera/TutorialArrow/Finger") != null);
    }

    [Fact]
    public void RankingPullDownReloadsTheChosenBracket()
    {
        StartGame();
        CloseHomeBonuses();
        Tap(Home + "RankingButton");
        Await("UIRoot/Camera/Control/ScrollView/UserFrame");
        // The new ranking reply is set only after the first ranking has loaded, so it applies only
        // to the reload the pull-down triggers.
        Reply("api/event/ranking", "{\"rank\": 1520, \"display_target_range_type\": 1, \"user_rank_list\": [{\"rank\": 1, \"name\": \"Top\", \"prev_border_flag\": false}], " +
            "\"border_list\": [{\"target_range_type\": 0, \"display_text\": \"Around you\", \"selectable_flag\": true}, {\"target_range_type\": 1, \"display_text\": \"Top 100\", \"scroll_view_position_type\": 2, \"selectable_flag\": true}]}");

        Tap("UIRoot/Camera/Control/Foreground/PullDown");
        var items = All("UIRoot/Camera/Control/Foreground/PullDown/PullDownList/SemiPopupScrollView/PullDownHighLight");
        // The pull-down lists four brackets, from the ranking reply already loaded.
        Assert.Equal(4, items.Length);
        Tap(items[1]);

        // Choosing the second item requests that bracket by border_id.
        Assert.Contains("POST /api/event/ranking border_id=1", Server.Requests);
        // A single scroll view means the reload replaced the old rows instead of stacking new
        // ones.
        Assert.Single(All("UIRoot/Camera/Control/ScrollView"));
        Assert.Equal("Top", Text("UIRoot/Camera/Control/ScrollView/UserFrame/UserNameLabel"));
        Assert.Equal("Top 100", Text("UIRoot/Camera/Control/Foreground/PullDown/PullDownLabel"));
        Assert.Null(Find("UIRoot/Camera/Control/Foreground/PullDown/PullDownList"));
        // The chosen bracket is kept in SessionManager.EventRanking.
        Assert.Equal(1, SessionManager.EventRanking.BorderId);
    }
}
