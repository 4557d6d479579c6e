/*
 * Starts the game against the test server's shipped replies and checks that the event home and the
 * event header show values taken from those replies and from the session, and that the ranking
 * button changes scene and sends its request. The first two tests rely on StartGame and the path
 * helpers in GameTest. The builder test skips the game: it builds a panel directly and drives it
 * frame by frame through Engine.
 */
using System.Linq;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

// Issue 3: the event home (job 1), the event header (job 11) and the builder rules they rest on.
public class EventHomeTests : GameTest
{
    const string Home = "UIRoot/Camera/SceneBase/";
    const string Header = "UIRoot/Camera/Header/Background/UpdateParts/";

    /// <summary>
    /// Collects the text of every UILabel at or below the object at path, so a test can assert that
    /// a value appears somewhere in a frame without naming the exact label.
    /// </summary>
    static string[] Texts(string path)
    {
        return Find(path).GetComponentsInChildren<UILabel>().Select(label => label.text).ToArray();
    }

    [Fact]
    public void Job1_EventHomeIsBuiltFromTheReplyAndTheRankingButtonMovesOn()
    {
        StartGame();

        Assert.NotNull(Find("UIRoot/Camera/Header"));
        Assert.NotNull(Find("UIRoot/Camera/Footer"));
        Assert.Contains("16400", Texts(Home + "PointFrame"));
        Assert.Contains("20000", Texts(Home + "PointFrame"));
        Assert.Contains("1520", Texts(Home + "RankingFrame"));
        foreach (var button in new[] { "HowToPlay", "OfferButton", "RankingButton", "BonusButton", "StoryButton", "RoutineButton" })
        {
            // The button name is the assertion message, so a failure names the disabled button.
            Assert.True(Find(Home + button).GetComponent<UIButton>().isEnabled, button);
        }
        // A stamina of 30 out of 60 gives a fill of 0.5, the same value the 30/60 label shows.
        Assert.Equal(0.5f, Find(Home + "StaminaIcon/StaminaGauge/StaminaBar").GetComponent<UISprite>().fillAmount);
        Assert.Contains("30/60", Texts(Home + "StaminaIcon/StaminaGauge"));
        Assert.Equal(2, Find(Home + "FlickBanner").transform.childCount);

        Tap(Home + "RankingButton");
        Assert.Same(Scene.EventRanking, VFSceneManager.CurrentScene);
        Assert.Contains(Server.Requests, request => request.StartsWith("POST /api/event/ranking"));
    }

    [Fact]
    public void Job11_HeaderShowsCoinsAndStaminaFromTheSession()
    {
        StartGame();

        Assert.Equal("[b]1,200[/b]", Find(Header + "CoinNumLabel").GetComponent<UILabel>().text);
        Assert.Contains("30/60", Texts(Header + "StaminaButton"));
        Assert.Contains("3/5", Texts(Header + "OfferStaminaButton"));
        var pips = Find(Header + "OfferStaminaButton").GetComponentsInChildren<UISprite>().Where(s => s.name == "OfferStaminaObject").ToList();
        Assert.Equal(5, pips.Count);
        Assert.Equal(3, pips.Count(pip => pip.alpha == 1f));

        // Stamina recovers as the reply's recovery times say, and the gauge follows.
        Time.timeScale = 30f;
        // Raising the time scale lets the first recovery step land within RunUntil's frame limit,
        // and asserting RunUntil's result makes a timeout fail here rather than at the gauge
        // check.
        Assert.True(RunUntil(() => SessionManager.EventCommon.event_routine_stamina == 31));
        // One more frame lets the header redraw from the new session value, so the bar reads
        // 31/60.
        Engine.Frame();
        Assert.Equal(31 / 60f, Find(Header + "StaminaButton/StaminaBar").GetComponent<UISprite>().fillAmount);

        // After a change, Update() shows the session's values.
        SessionManager.Common.coin_count = 900;
        EventHeaderBuildHelper.Update();
        Engine.Frames(2);
        // The coin label uses bold tags and a thousands separator, so 900 shows as [b]900[/b]
        // where 1200 showed as [b]1,200[/b].
        Assert.Equal("[b]900[/b]", Find(Header + "CoinNumLabel").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// These enum values are passed as NameAndDepth: the member name becomes the object's name and
    /// its number becomes the depth, as the checks on Item and 7 show.
    /// </summary>
    enum TestDepth { Root = 0, Item = 7 }

    [Fact]
    public void BuilderRules()
    {
        var destroy = false;
        var afterDestroy = 0;
        var frame = 0;
        var clicks = 0;
        // IsEnabled always returns false, so the OnClick counter must stay at zero.
        var button = new VFButtonBuilder { NameAndDepth = TestDepth.Item, Sprite = CommonAtlas.RectSmallRed, IsEnabled = () => false, OnClick = () => clicks++ };
        // IsDestroy reads the local flag, which lets the test start the removal later by setting
        // it.
        var panel = new VFPanelBuilder { NameAndDepth = TestDepth.Root, IsDestroy = () => destroy, AfterDestroy = () => afterDestroy++ };
        panel.Children.Add(button);
        // The pre-increment returns a new text on each call, so a change between frames shows that
        // UpdateText runs every frame.
        panel.Children.Add(new VFLabelBuilder { Name = "Label", UpdateText = () => new VFMessage("frame " + ++frame) });
        var root = panel.Create();
        Engine.Frame();

        // NameAndDepth gives name and depth.
        var item = root.transform.Find("Item").gameObject;
        Assert.Equal(7, item.GetComponent<UISprite>().depth);

        // UpdateText changes a label each frame.
        var label = root.transform.Find("Label").GetComponent<UILabel>();
        var before = label.text;
        Engine.Frame();
        Assert.NotEqual(before, label.text);
        Assert.Equal("frame " + frame, label.text);

        // A disabled button ignores a tap.
        item.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(0, clicks);

        // IsDestroy removes the object and runs AfterDestroy once.
        destroy = true;
        // Several frames run after the flag is set, yet AfterDestroy must be counted once, not
        // once per frame.
        Engine.Frames(3);
        // Unity's overloaded equality makes a destroyed object compare equal to null, which is
        // what this checks.
        Assert.True(root == null);
        Assert.Equal(1, afterDestroy);
    }
}
