using System;
using System.Collections.Generic;
using System.Linq;
using Battle;
using HuntMapEffect;
using LANNEZO.Core;
using MissionBattleEffect;
using NewCharaGreeting;
using ScriptEngine;
using UnityEngine;
using Xunit;

// Job 20 (asset bundles): atlases and textures come out of the bundles the start has downloaded.
public class AssetBundleTests : GameTest
{
    [Fact]
    public void AtlasesAndTexturesLoadFromDownloadedBundles()
    {
        StartGame();
        var atlas = new VFAtlas("EventRankingAtlas", ResourceAssetBundle.EventRanking);
        var uiAtlas = VFAtlasManager.GetUIAtlas(atlas);

        Assert.NotNull(uiAtlas);
        // The second GetUIAtlas for the same VFAtlas must return the very same object, not a fresh
        // one.
        Assert.Same(uiAtlas, VFAtlasManager.GetUIAtlas(atlas));
        // The loaded texture is named without its extension, so "bg.png" gives "bg".
        Assert.Equal("bg", new VFTexture("bg.png", ResourceAssetBundle.EventRanking).Load().name);
        // A bundle that the start did not download raises VFResourceNotFoundException rather than
        // returning null.
        Assert.Throws<VFResourceNotFoundException>(() => VFAssetBundleManager.GetAssetBundle(new VFAssetBundle("none.unity3d")));
    }
}

// Job 21 (mission battle): the team skill intro, four turns of picks and clashes, the result request
// and the result screen.
public class MissionBattleTests : GameTest
{
    /// <summary>
    /// ClipEvent appends a view name such as "fightView" to this prefix to find the view.
    /// </summary>
    const string Effect = "UIRoot/MissionBattlePlayEffect/";

    [Fact]
    public void BattlePlaysFourTurnsAndShowsTheResult()
    {
        StartGame();
        // Picks 0 to 3 meet enemies 1 to 4 in order. Passions 100 against 90, 50 against 60, 80
        // against 80 and 70 against 100 give win, loss, win (a tie goes to the player) and loss.
        // That matches the expected IsMemberWinList.
        var main = StartBattle(new[] { 100, 50, 80, 70 }, new[] { 90, 60, 80, 100 }, true);
        // With teamSkill true, the intro must be shown before card selection, and it must be gone
        // once CARD_SELECT is reached.
        Assert.True(RunUntil(() => Find("UIRoot/MissionBattleTeamSkillEffect") != null));
        Assert.True(RunUntil(() => main.BattlePhase == BattlePhase.CARD_SELECT));
        Assert.Null(Find("UIRoot/MissionBattleTeamSkillEffect"));

        // Each turn plays fight finish, member result appear and member result disappear. The next
        // turn's pick is only tapped after that chain ends.
        for (int turn = 0; turn < 4; turn++)
        {
            // The last card is picked for the player.
            if (turn < 3) Tap("MissionBattle/mainController/battlePlayerDeckController/cardButtonList" + turn);
            ClipEvent("fightView", "OnCompleteFinishAnimation");
            ClipEvent("memberBattleResultView", "OnCompleteAppearAnimation");
            ClipEvent("memberBattleResultView", "OnCompleteDisappearAnimation");
        }
        // After the four member clashes, the leaders' round runs through its own start, fight and
        // result views.
        ClipEvent("leaderBattleStartView", "OnCompleteAnimation");
        ClipEvent("fightView", "OnCompleteFinishAnimation");
        ClipEvent("leaderBattleResultView", "OnCompleteAppearAnimation");
        ClipEvent("leaderBattleResultView", "OnCompleteDisappearAnimation");

        // Waits until the result sprite has been given a name, then checks that it shows a win.
        var result = Find("MissionBattle/resultSprite").GetComponent<UISprite>();
        Assert.True(RunUntil(() => result.spriteName != null));
        Assert.Equal("object_battle_win", result.spriteName);
        Assert.Null(Find("MissionBattle/mainController"));
        Assert.Equal(new[] { true, false, true, false }, main.IsMemberWinList);
        // Requests are unescaped first, so the expected text matches even when the brackets and
        // commas in the query were percent-encoded.
        Assert.Contains("POST /api/mission_battle/result select_card_list=[1,2,3,4]", Server.Requests.Select(Uri.UnescapeDataString));
        Assert.Null(Find("UIRoot/MissionBattlePlayEffect"));
    }

    // The rule the clashes rest on: the higher total of a card's values with all their boosts wins,
    // a tie goes to the player.
    [Theory]
    [InlineData(100, 0, 0, 90, true)]
    [InlineData(80, 0, 0, 80, true)]
    [InlineData(100, -30, 0, 90, false)]
    [InlineData(70, 0, 25, 90, true)]
    public void ClashWinnerComesFromTheCardsValuesWithTheirBoosts(int own, int enemySkillOnOwn, int attributeBoost, int enemy, bool playerWins)
    {
        StartGame();
        var main = StartBattle(new[] { own, 1, 1, 1 }, new[] { enemy, 1, 1, 1 }, false, m =>
        {
            // change runs after Member has filled every boost table with zeros, so only member "1"
            // gets these values. Card 0 still has the winner_boost of 50 set by Member. Yet the
            // third case expects a loss at 100 - 30 = 70 against 90, so winner_boost does not
            // enter the clash. The fourth case wins at 70 + 25 = 95 against 90.
            m.own_member_data_list["1"].cool_enemy_card_skill_boost_list = Table(enemySkillOnOwn);
            m.own_member_data_list["1"].pure_attribute_boost_list = Table(attributeBoost);
        });
        Assert.True(RunUntil(() => main.BattlePhase == BattlePhase.CARD_SELECT));
        Tap("MissionBattle/mainController/battlePlayerDeckController/cardButtonList0");

        // Only the first clash is checked; the other cards are all 1 against 1.
        Assert.True(RunUntil(() => main.IsMemberWinList.Count == 1));
        Assert.Equal(playerWins, main.IsMemberWinList[0]);
    }

    // The battle screen from its prefab, with its data; its Initialize started as the caller does.
    static BattlePhaseMainController StartBattle(int[] own, int[] enemy, bool teamSkill, Action<MissionBattleMainDto> change = null)
    {
        // Keyed passes 0-based indices but writes keys "1" to "n". For example,
        // enemy_choose_index_list becomes {"1":1, "2":2, "3":3, "4":4}, and the five judges get
        // attributes 1, 2, 3, 1, 2.
        var dto = new MissionBattleMainDto
        {
            enemy_choose_index_list = Keyed(4, i => i + 1),
            battle_info = new MissionBattleInfo { battle_bg_image_file_name = "bg_battle_1.png" },
            deck_info = new MissionBattleDeckInfo { enemy_deck_name = "Rivals", enemy_total_power = 300, own_total_power = 300 },
            own_leader_data = new MissionBattleLeaderData { name = "Own", passion = 1000, icon_image_file_name = "icon_11.png", still_image_file_name = "still_11.png" },
            enemy_leader_data = new MissionBattleLeaderData { name = "Rival", passion = 1250, icon_image_file_name = "icon_21.png", still_image_file_name = "still_21.png" },
            own_member_data_list = Keyed(4, i => Member(1001 + i, own[i], new[] { 50, 0, 30, 0 }[i])),
            enemy_member_data_list = Keyed(4, i => Member(2001 + i, enemy[i], new[] { 0, 40, 0, 0 }[i])),
            judge_data = Keyed(5, i => new MissionBattleEffectJudgeData { attribute = i % 3 + 1, comment = "Judge " + (i + 1) }),
            battle_total_score = 200,
            team_skill_data = teamSkill ? new List<MissionBattleEffectTeamSkillData> { new MissionBattleEffectTeamSkillData { team_skill_name = "Unity", is_own_invoke = true } } : null,
        };
        if (change != null) change(dto);
        // The clone is named with "(Clone)" appended, so it is renamed for the "MissionBattle/..."
        // paths used by Find and Tap to resolve.
        var screen = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MissionBattle"));
        screen.name = "MissionBattle";
        // The results are discarded. On a placeholder object, GetComponent adds the component with
        // its object fields filled, so these calls exist for that effect.
        screen.GetComponent<UIPanel>();
        screen.GetComponent<MissionBattleUnit>();
        var main = Find("MissionBattle/mainController").GetComponent<BattlePhaseMainController>();
        // Initialize is a coroutine, so it has to be started on the controller rather than called.
        main.StartCoroutine(main.Initialize(dto));
        return main;
    }

    /// <summary>
    /// Every public boost-table field gets an all-zero table first, so the battle code never meets
    /// a null table. winner_boost is then set on its own.
    /// </summary>
    static MissionBattleMemberData Member(int cardId, int passion, int winnerBoost)
    {
        var member = new MissionBattleMemberData { card_id = cardId, passion = passion, level = 10 };
        foreach (var field in typeof(MissionBattleMemberData).GetFields().Where(f => f.FieldType == typeof(Dictionary<string, Dictionary<string, int>>)))
        {
            field.SetValue(member, Table(0));
        }
        member.winner_boost = Table(winnerBoost);
        return member;
    }

    /// <summary>
    /// Turns "1" to "4" by opponents "1" to "4", with every cell equal to value. For example,
    /// Table(25) holds 16 cells of 25.
    /// </summary>
    static Dictionary<string, Dictionary<string, int>> Table(int value)
    {
        return Keyed(4, turn => Keyed(4, opponent => value));
    }

    static Dictionary<string, T> Keyed<T>(int count, Func<int, T> make)
    {
        return Enumerable.Range(0, count).ToDictionary(i => (i + 1).ToString(), make);
    }

    // The stand-in's blank clips send no events: this sends a view's clip-end event as its clip
    // would, once the view is showing, then runs the frames it sets off.
    static void ClipEvent(string view, string method)
    {
        // Waits for the view first; without the wait, Find returns null and SendMessage would
        // fail. The fixed five frames then let the effects triggered by the message run.
        Assert.True(RunUntil(() => Find(Effect + view) != null), view + " not shown");
        Find(Effect + view).SendMessage(method);
        for (int i = 0; i < 5; i++) Engine.Frame();
    }
}

// Job 22 (new character greeting): a tap during the appearing ends it, the next starts the leaving,
// on every Show of the same controller.
public class NewCharaGreetingTests : GameTest
{
    [Fact]
    public void EachShowSkipsByTap()
    {
        StartGame();
        var greeting = NewCharaGreetingController.Create();
        int appeared = 0;
        for (int i = 1; i <= 2; i++)
        {
            // The same controller is shown twice, and both times the first tap must end the
            // appearing at once, which bumps appeared to i.
            greeting.Show(2005, false, "Nice to meet you!", () => appeared++, null);
            Settle();
            Tap("UIRoot/NewCharaGreeting/skipButton");
            Assert.Equal(i, appeared);
            Tap("UIRoot/NewCharaGreeting/skipButton");
            // Calls the receiver directly in place of the clip event that blank clips never send,
            // ending the leaving before the next Show.
            greeting.GetComponentInChildren<NewCharaGreetingAnimationEventReceiver>().OnFinishDisappearAnimation();
        }
    }
}

// Job 23 (hunt map): spots laid out, the heroine walks to the reached spot, its present box
// appears, then spots can be tapped and the map scrolled.
public class HuntMapTests : GameTest
{
    [Fact]
    public void HeroineWalksToTheReachedSpotThenSpotsAndScrollOpen()
    {
        StartGame();
        var spots = new List<HuntEventMypageSpotDto>
        {
            new HuntEventMypageSpotDto { position_x = 100, position_y = 1500, clear_flag = true, receive_flag = true },
            new HuntEventMypageSpotDto { position_x = 200, position_y = 1200, clear_flag = true, receive_flag = true },
            new HuntEventMypageSpotDto { position_x = 150, position_y = 900, clear_flag = true, get_notice_flag = true, current_spot_flag = true },
            new HuntEventMypageSpotDto { position_x = 300, position_y = 300 },
        };
        var dto = new HuntEventMypageDto { background_image_file_name = "map_1.png", background_image_height = 1600, heroine_image_file_name = "heroine_1", spot_list = spots };
        var tapped = new List<HuntEventMypageSpotDto>();
        bool done = false;

        var map = HuntMapEffectController.Create();
        map.SetData(dto, tapped.Add);
        var spotObjects = Find("UIRoot/HuntMapEffect/spotRoot").transform.Cast<Transform>().ToList();
        var heroine = Find("UIRoot/HuntMapEffect/heroine").transform;
        var scrollView = Find("UIRoot/HuntMapEffect/scrollView").GetComponent<UIScrollView>();
        // Spot coordinates are placed with y negated, so position_y 1200 gives a local y of -1200.
        // The heroine starts on spot 1, the one before the current spot.
        Assert.Equal(new Vector3(200, -1200, 0), spotObjects[1].localPosition);
        Assert.Equal(spotObjects[1].localPosition, heroine.localPosition);
        // Spot buttons stay hidden and scrolling stays off until the walk animation has finished.
        Assert.All(spotObjects, spot => Assert.False(spot.Find("button").gameObject.activeSelf));
        Assert.False(scrollView.enabled);

        map.PlayAnimation(() => done = true);
        Assert.True(RunUntil(() => done));
        // After the animation the heroine stands on spot 2, the spot flagged current_spot_flag.
        Assert.Equal(spotObjects[2].localPosition, heroine.localPosition);
        Assert.Contains("SE se_hunt_map_02", Engine.Log);
        Assert.All(spotObjects, spot => Assert.True(spot.Find("button").gameObject.activeSelf));
        Assert.True(scrollView.enabled);
        Assert.NotNull(Find("UIRoot/HuntMapEffect/nextBalloon"));
        // Tapping spot 2's button must pass exactly that DTO to the callback given to SetData,
        // once.
        spotObjects[2].Find("button").gameObject.SendMessage("OnClick");
        Assert.Same(spots[2], Assert.Single(tapped));
    }
}

// Job 24 (image effects): each instance switches its camera effect off at start, on and off.
public class ImageEffectTests : GameTest
{
    [Fact]
    public void InstancesSwitchTheirCameraEffects()
    {
        StartGame();
        var camera = new GameObject("StoryCamera", typeof(Camera));
        var gray = camera.AddComponent<GrayscaleEffect>();
        var noise = camera.AddComponent<NoiseEffect>();
        var sepia = camera.AddComponent<SepiaToneEffect>();
        var twirl = camera.AddComponent<TwirlEffect>();
        camera.AddComponent<GrayEffectInstance>().Effect = gray;
        camera.AddComponent<NoiseEffectInstance>().Effect = noise;
        camera.AddComponent<SepiaEffectInstance>().Effect = sepia;
        camera.AddComponent<TwirlEffectInstance>().Effect = twirl;
        var effects = new Behaviour[] { gray, noise, sepia, twirl };
        // One frame lets every effect instance start, and each switches its effect off.
        Engine.Frame();
        Assert.All(effects, e => Assert.False(e.enabled));

        GrayEffectInstance.Singleton().On();
        NoiseEffectInstance.Singleton().On();
        SepiaEffectInstance.Singleton().On();
        TwirlEffectInstance.Singleton().On();
        TwirlEffectInstance.Singleton().Angle = 120f;
        Assert.All(effects, e => Assert.True(e.enabled));
        Assert.Equal(120f, twirl.angle);

        // Switching gray and twirl off must leave noise on, so each instance controls only its own
        // effect.
        GrayEffectInstance.Singleton().Off();
        TwirlEffectInstance.Singleton().Off();
        Assert.False(gray.enabled);
        Assert.False(twirl.enabled);
        Assert.True(noise.enabled);
    }
}

// Job 25 (button behaviour): one tap sound per press, the press scale, and input locked briefly
// after a click.
public class ButtonActionTests : GameTest
{
    [Fact]
    public void PressPlaysOneSoundScalesAndAClickLocksInputBriefly()
    {
        StartGame();
        var camera = UnityEngine.Object.FindObjectOfType<UICamera>();
        var button = Button("Ok");
        // Six frames of holding are expected to shrink the button to 0.9, compared to two decimal
        // places.
        button.SendMessage("OnPress", true);
        Frames(6);
        Assert.Equal(0.9f, button.transform.localScale.x, 2);
        button.SendMessage("OnPress", false);
        button.SendMessage("OnClick");
        // The click locks input at once by clearing the camera's event mask.
        Assert.Equal(0, camera.eventReceiverMask);

        // Still locked 8 frames after the click and released by frame 11, back to the mask -1 it
        // had before. Press and click together log the tap sound only once.
        Frames(8);
        Assert.Equal(0, camera.eventReceiverMask);
        Frames(3);
        Assert.Equal(-1, camera.eventReceiverMask);
        Assert.Equal(1f, button.transform.localScale.x, 2);
        Assert.Single(Engine.Log, l => l == "SE se_01.mp3");
    }

    // The rule: input comes back only when the last lock ends, with the mask it had before. Hiding
    // a button that holds no lock leaves the others' locks alone.
    [Fact]
    public void OverlappingClicksKeepInputLockedUntilTheLastEnds()
    {
        StartGame();
        var camera = UnityEngine.Object.FindObjectOfType<UICamera>();
        var first = Button("First");
        var second = Button("Second");
        var idle = Button("Idle");
        // The first lock would end 11 frames after the first click, which falls inside the 8
        // frames after the second click. The mask stays 0 because the second lock still holds, and
        // only 3 frames later, 11 after the second click, does it return to -1.
        first.SendMessage("OnClick");
        Frames(3);
        second.SendMessage("OnClick");
        // Idle never clicked, so hiding it must not clear the locks held by the other buttons.
        idle.SetActive(false);
        Frames(8);
        Assert.Equal(0, camera.eventReceiverMask);
        Frames(3);
        Assert.Equal(-1, camera.eventReceiverMask);
    }

    /// <summary>
    /// Builds a button under the main camera with a ButtonActionManager and lets one frame pass
    /// before the test sends it events.
    /// </summary>
    static GameObject Button(string name)
    {
        var button = new GameObject(name, typeof(UIButton));
        button.transform.parent = VFSceneManager.MainCamera.transform;
        button.AddComponent<ButtonActionManager>();
        Engine.Frame();
        return button;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }
}
