/*
 * Drives four UI flows through the screens they build under UIRoot/Camera: the medal exchange
 * shop, the choice gacha list, the achievement hurdle popup and the story SNS moves. Each test
 * first calls the local StartGame, which edits the staged event home reply, and then calls a build
 * or move helper and lets Settle finish the frames. Objects are found by path with Find, Children
 * and Labels, and taps go through Tap. Results are read from the server request log, the session
 * objects and the current scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

// Issue 8: medal exchange (job 13), choice gacha (14), achievement hurdle popup (15) and the
// story SNS moves (18), each from its public call after the program has started.
public class ShopGachaStoryTests : GameTest
{
    /// <summary>
    /// Root of every screen path below. Popups and semi popups are looked up under it.
    /// </summary>
    const string Camera = "UIRoot/Camera/";

    // The program's start with an event home that opens no entry popups: their panels would stand
    // over these screens under the same names.
    new void StartGame()
    {
        // Empties get_point_bonus_list in the staged reply file before the base start reads it.
        // The rest of the reply is written back unchanged.
        var file = Path.Combine(DataDir, "api/event/mypage.json");
        var reply = JsonNode.Parse(File.ReadAllText(file));
        reply["get_point_bonus_list"] = new JsonArray();
        File.WriteAllText(file, reply.ToJsonString());
        // Calls the base method by name because this one hides it with new rather than overriding
        // it.
        GameTest.StartGame();
    }

    static string[] Labels(string path)
    {
        // GetComponentsInChildren reaches nested labels as well. An assert can therefore find a
        // value anywhere on the screen.
        return Find(path).GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
    }

    static GameObject[] Children(string path, string name)
    {
        // Enumerating a Transform yields only its direct children. The result keeps those with the
        // exact name, in sibling order.
        return Find(path).transform.Cast<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();
    }

    const string Shop = Camera + "SemiPopupBase/SemiPopupControl/ShopBackGround";
    const string ShopList = Shop + "/SemiPopupScrollView";

    [Fact]
    public void MedalShopShowsTabsAndItemsAndExchangesAnItem()
    {
        StartGame();
        new MedalBuildHelper().CreateExchangeMedalShop();
        Settle();
        // The shop opens on tab 0, and the served reply has two frames and a medal count of 70.
        Assert.Contains("POST /api/exchange_medal_shop tab_number=0", Server.Requests);
        Assert.Equal(new[] { "Pick Up", "Limited", "Items", "Other" }, Children(Shop, "TabMedal").Select(t => t.GetComponentInChildren<UILabel>().text));
        Assert.Equal(2, Children(ShopList, "Frame").Length);
        Assert.Contains("70", Labels(Shop));

        // Index 2 is the third TabMedal in sibling order, the Items tab.
        Tap(Children(Shop, "TabMedal")[2]);
        Assert.Contains("POST /api/exchange_medal_shop tab_number=2", Server.Requests);
        Tap(ShopList + "/Frame/Buy");
        // The confirm text shows the cost and the balance before and after: 70 - 30 = 40.
        Assert.Contains("Exchange 30 medals for\nStamina drink x3?\nMedals: 70 -> 40", Labels(Camera + "PopupBase"));
        var shopReply = System.IO.Path.Combine(DataDir, "api/exchange_medal_shop.json");
        // The staged reply is rewritten to 40 medals before OK is tapped, so the shop reload after
        // the exchange shows the new balance.
        System.IO.File.WriteAllText(shopReply, System.IO.File.ReadAllText(shopReply).Replace("\"medal_count\": 70", "\"medal_count\": 40"));
        Tap(Camera + "PopupBase/Background/OKButton");
        Assert.Contains("POST /api/medal_exchange m_medal_exchange_id=11", Server.Requests);
        Assert.Contains("Exchange complete.", Labels(Camera + "PopupControl"));
        // Two requests for tab 2 are expected: one from the tab tap and one reload after the
        // exchange.
        Assert.Equal(2, Server.Requests.Count(r => r == "POST /api/exchange_medal_shop tab_number=2"));
        Assert.Contains("40", Labels(Shop));
    }

    [Fact]
    public void MedalItemWithoutEnoughMedalsAlertsInsteadOfConfirming()
    {
        StartGame();
        new MedalBuildHelper().CreateExchangeMedalShop();
        Settle();
        var frames = Children(ShopList, "Frame");
        // Only the second item carries a MedalMask, and buying it alerts instead of confirming.
        Assert.Null(frames[0].transform.Find("MedalMask"));
        Assert.NotNull(frames[1].transform.Find("MedalMask"));

        Tap(frames[1].transform.Find("Buy").gameObject);
        // No confirm popup opens; the alert appears in PopupControl instead.
        Assert.Null(Find(Camera + "PopupBase"));
        Assert.Contains("Not enough medals.\nYou have 70.", Labels(Camera + "PopupControl"));
        Tap(Camera + "PopupControl/Background/OKButton");
        Tap(frames[0].transform.Find("Buy").gameObject);
        // NG closes the confirm, and the test expects no exchange request to be sent.
        Tap(Camera + "PopupBase/Background/NGButton");
        Assert.Null(Find(Camera + "PopupBase"));
        Assert.DoesNotContain(Server.Requests, r => r.Contains("/api/medal_exchange "));
    }

    class RecordingGachaController : Gacha.GachaControllerBase
    {
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Each call is recorded as one line, so the test can compare both the order and the
        /// arguments.
        /// </summary>
        public override void OnGachaPlay(int index, int playPattern, ChoiceCardList choiceCard = null) { Calls.Add("play " + index + " " + playPattern + " " + choiceCard.m_card_id); }
        public override void OnGachaPlayAgain(GachaList playPatternData, Gacha.GachaCategory gachaType, ChoiceCardList choiceCard = null) { Calls.Add("again " + playPatternData.name + " " + choiceCard.m_card_id); }
    }

    [Fact]
    public void ChoiceGachaListsCandidatesAndAPickPlaysOrPlaysAgain()
    {
        StartGame();
        var unit = new GameObject("GachaUnit").AddComponent<Gacha.GachaUnit>();
        var controller = unit.gameObject.AddComponent<RecordingGachaController>();
        unit.gachaListController = controller;
        var cards = new List<ChoiceCardList>
        {
            new ChoiceCardList { m_card_id = 1001, card_name_head = "[Snow]", card_name_chara = "Aoi", rarity = 3, passion = 120 },
            new ChoiceCardList { m_card_id = 1002, card_name_head = "[Rain]", card_name_chara = "Mio", rarity = 2 },
        };

        // The int form passes index 2 and play pattern 1, which OnGachaPlay later records as "play
        // 2 1".
        ChoiceGachaBuildHelper.Create(2, 1, true, cards, true);
        Settle();
        var list = Camera + "SemiPopupBase/Background/SemiPopupScrollView";
        // Expects one CardBackground row per candidate.
        Assert.Equal(2, Find(list).transform.Cast<Transform>().Count(t => t.name == "CardBackground"));
        Assert.Contains("Aoi", Labels(list));
        // The first card's passion of 120 is shown; the second card sets none.
        Assert.Contains("120", Labels(list));
        Tap(list + "/CardBackground/ChoiceButton");
        // Tapping the first row stores its card id in the session.
        Assert.Equal(1001, SessionManager.Gacha.choice_card_id);

        // Closed from the top screen the pick is dropped; the replay form calls play again.
        Tap(Camera + "SemiPopupBase/Background/CloseButton");
        // Closing resets choice_card_id to 0 and removes the semi popup.
        Assert.Equal(0, SessionManager.Gacha.choice_card_id);
        Assert.Null(Find(Camera + "SemiPopupBase"));
        // The GachaList form, with the last flag false, sends the pick to OnGachaPlayAgain along
        // with the list's name.
        ChoiceGachaBuildHelper.Create(new GachaList { name = "Winter" }, default(Gacha.GachaCategory), true, cards, false);
        Settle();
        Tap(list + "/CardBackground/ChoiceButton");
        // The first pick was recorded as well, so the list holds both calls in order.
        Assert.Equal(new[] { "play 2 1 1001", "again Winter 1001" }, controller.Calls);
    }

    [Fact]
    public void AchievementHurdlePopupShowsHurdlesOpensDetailAndCloses()
    {
        StartGame();
        AchievementHurdlePopupBuildHelper.Create(7);
        Settle();
        // Building the popup requests the hurdle check for episode 7.
        Assert.Contains("POST /api/achievement_hurdle_check episode_id=7", Server.Requests);
        var popup = Camera + "SemiPopupBase/Background";
        var labels = Labels(popup);
        // The expected texts are built with the same string helpers, so a change to those helpers'
        // format is followed here.
        Assert.Contains("[b]" + VFStringUtil.ConcatSlash(3, 5), labels);
        Assert.Contains(StringUtil.GetBoldAndFormatNumberMessage(4).Message, labels);

        // The button requests achievement_info and opens a detail popup above the semi popup.
        Tap(popup + "/Button");
        Assert.Contains("POST /api/achievement_info episode_id=7", Server.Requests);
        var detail = Labels(Camera + "PopupBase/Background");
        Assert.Contains("[b]Clear Read every chapter", detail);
        Assert.Contains("Clear within 10 turns", detail);
        Assert.Contains("Rank S (5 missions): Gem x50", detail);
        // Closing the detail leaves the hurdle popup open; its own close button removes it next.
        Tap(Camera + "PopupBase/Background/CloseButton");
        Assert.Null(Find(Camera + "PopupBase"));
        Tap(popup + "/CloseButton");
        Assert.Null(Find(Camera + "SemiPopupBase"));
    }

    class CountedScene : AbstractVFScene
    {
        /// <summary>
        /// Counts Init calls, so the test can see the scene was loaded exactly once on leaving.
        /// </summary>
        public int Loads;
        /// <summary>
        /// The scene has no panels, so loading it builds nothing.
        /// </summary>
        public override IList<IVFPanelBuilder> PanelList { get { return new IVFPanelBuilder[0]; } }
        public override void Init() { Loads++; }
    }

    [Fact]
    public void StorySnsLinkAndBackMoveToTheSnsSceneAndRestoreTheOffset()
    {
        StartGame();
        // OffsetY holds the scroll position. ToLink saves it, and the new page starts at 0.
        StorySnsScrollBuildHelper.OffsetY = 120;
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        Settle();
        Assert.Same(Scene.StorySns, VFSceneManager.CurrentScene);
        Assert.Equal(0, StorySnsScrollBuildHelper.OffsetY);

        // A second link saves 40 on top of the 120 saved by the first.
        StorySnsScrollBuildHelper.OffsetY = 40;
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        // Each ToBack restores one saved offset: 40 from the last link, then 120 from the first.
        StorySnsMoveHelper.ToBack();
        Assert.Equal(40, StorySnsScrollBuildHelper.OffsetY);
        StorySnsMoveHelper.ToBack();
        Settle();
        Assert.Equal(120, StorySnsScrollBuildHelper.OffsetY);
        // Going back keeps the SNS scene current.
        Assert.Same(Scene.StorySns, VFSceneManager.CurrentScene);
    }

    [Fact]
    public void StorySnsHomeAndLeavingResetTheBackHistory()
    {
        StartGame();
        var from = new CountedScene();
        // BackScene is where leaving returns to. home is the page current when the SNS history
        // starts.
        SessionManager.StorySns.BackScene = from;
        var home = SessionManager.StorySns.CurrentSceneDto;
        StorySnsScrollBuildHelper.OffsetY = 120;
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        StorySnsScrollBuildHelper.OffsetY = 40;
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());

        // Home drops the pages above it and starts at the top.
        StorySnsMoveHelper.ToHome();
        // The same object comes back, not a copy, so the pages pushed by both links were dropped.
        Assert.Same(home, SessionManager.StorySns.CurrentSceneDto);
        Assert.Equal(0, StorySnsScrollBuildHelper.OffsetY);

        // Leaving without a scene goes back to where the SNS was opened from, with a fresh history.
        StorySnsScrollBuildHelper.OffsetY = 80;
        // ToOther with no target loads BackScene, and Loads counts that scene's Init.
        StorySnsMoveHelper.ToOther();
        Settle();
        Assert.Same(from, VFSceneManager.CurrentScene);
        Assert.Equal(1, from.Loads);
        // The 80 set before leaving is not kept by the current page of the fresh history.
        Assert.Equal(0, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
    }
}
