using System.Collections.Generic;
using System.Linq;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

// Issue 8: medal exchange (job 13), choice gacha (14), achievement hurdle popup (15) and the
// story SNS moves (18), each from its public call after the program has started.
public class ShopGachaStoryTests : GameTest
{
    const string Camera = "UIRoot/Camera/";

    static string[] Labels(string path)
    {
        return Find(path).GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
    }

    class RecordingGachaController : Gacha.GachaControllerBase
    {
        public readonly List<string> Calls = new List<string>();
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

        ChoiceGachaBuildHelper.Create(2, 1, true, cards, true);
        Settle();
        var list = Camera + "SemiPopupBase/Background/SemiPopupScrollView";
        Assert.Equal(2, Find(list).transform.Cast<Transform>().Count(t => t.name == "CardBackground"));
        Assert.Contains("Aoi", Labels(list));
        Assert.Contains("120", Labels(list));
        Tap(list + "/CardBackground/ChoiceButton");
        Assert.Equal(1001, SessionManager.Gacha.choice_card_id);

        // Closed from the top screen the pick is dropped; the replay form calls play again.
        Tap(Camera + "SemiPopupBase/Background/CloseButton");
        Assert.Equal(0, SessionManager.Gacha.choice_card_id);
        Assert.Null(Find(Camera + "SemiPopupBase"));
        ChoiceGachaBuildHelper.Create(new GachaList { name = "Winter" }, default(Gacha.GachaCategory), true, cards, false);
        Settle();
        Tap(list + "/CardBackground/ChoiceButton");
        Assert.Equal(new[] { "play 2 1 1001", "again Winter 1001" }, controller.Calls);
    }

    [Fact]
    public void AchievementHurdlePopupShowsHurdlesOpensDetailAndCloses()
    {
        StartGame();
        // The story map bundle, as the downloads leave it.
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(ResourceAssetBundle.StoryMap.Path));
        System.IO.File.WriteAllBytes(ResourceAssetBundle.StoryMap.Path, new byte[1]);
        AchievementHurdlePopupBuildHelper.Create(7);
        Settle();
        Assert.Contains("POST /api/achievement_hurdle_check episode_id=7", Server.Requests);
        var popup = Camera + "SemiPopupBase/Background";
        var labels = Labels(popup);
        Assert.Contains("[b]" + VFStringUtil.ConcatSlash(3, 5), labels);
        Assert.Contains(StringUtil.GetBoldAndFormatNumberMessage(4).Message, labels);

        Tap(popup + "/Button");
        Assert.Contains("POST /api/achievement_info episode_id=7", Server.Requests);
        var detail = Labels(Camera + "PopupBase/Background");
        Assert.Contains("[b]Clear Read every chapter", detail);
        Assert.Contains("Clear within 10 turns", detail);
        Assert.Contains("Rank S (5 missions): Gem x50", detail);
        Tap(Camera + "PopupBase/Background/CloseButton");
        Assert.Null(Find(Camera + "PopupBase"));
        Tap(popup + "/CloseButton");
        Assert.Null(Find(Camera + "SemiPopupBase"));
    }

    class CountedScene : AbstractVFScene
    {
        public int Loads;
        public override IList<IVFPanelBuilder> PanelList { get { return new IVFPanelBuilder[0]; } }
        public override void Init() { Loads++; }
    }

    [Fact]
    public void StorySnsMovesKeepABackHistoryWithScrollOffsets()
    {
        StartGame();
        var sns = SessionManager.StorySns;
        var from = new CountedScene();
        sns.BackScene = from;
        StorySnsScrollBuildHelper.OffsetY = 120;

        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        Settle();
        Assert.Same(Scene.StorySns, VFSceneManager.CurrentScene);
        Assert.Equal(0, StorySnsScrollBuildHelper.OffsetY);
        StorySnsScrollBuildHelper.OffsetY = 40;
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        StorySnsMoveHelper.ToBack();
        Assert.Equal(40, StorySnsScrollBuildHelper.OffsetY);
        StorySnsMoveHelper.ToBack();
        Assert.Equal(120, StorySnsScrollBuildHelper.OffsetY);

        // Home drops the pages above it and starts at the top.
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        StorySnsMoveHelper.ToHome();
        Assert.Equal(0, StorySnsScrollBuildHelper.OffsetY);
        StorySnsMoveHelper.ToBack();
        Assert.Equal(0, sns.CurrentSceneDto.ScrolledOffsetY);

        // Leaving without a scene goes back to where the SNS was opened from, with a fresh history.
        StorySnsScrollBuildHelper.OffsetY = 80;
        StorySnsMoveHelper.ToLink(new StorySnsSceneDto());
        StorySnsMoveHelper.ToOther();
        Settle();
        Assert.Same(from, VFSceneManager.CurrentScene);
        Assert.Equal(1, from.Loads);
        Assert.Equal(0, sns.CurrentSceneDto.ScrolledOffsetY);
    }
}
