/*
 * Drives the game's scene 0 through TestHost. Each test starts the game, sends named objects the
 * messages a tap would send, advances frames, and then checks money, ability levels, saves and
 * on-screen texts. Call, Shown, Active, Money and Ability are shorthand for these lookups.
 * CountingStat and CountingPassive subclass the game's ability bases only to count the hooks those
 * bases fire. Passing keepSaves: true starts again with the previous run's saves. Static state
 * such as Time.fixedDeltaTime must be put back by any test that changes it.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of scene 0, run as a player taps them: through the scene the example builds.
/// </summary>
public class GameJobsTests
{
    /// <summary>
    /// This goes through the stub's SendMessage, so every component on the named object that has
    /// the method receives it, and a null argument calls the method with none.
    /// </summary>
    static void Call(string name, string method, object argument = null) { Engine.Find(name).SendMessage(method, argument); }
    static string Shown(string name, int index = 0) { return TestHost.Find<Text>(name, index).text; }
    static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }
    static int Money { get { return LANRIDOR.GameManager.Instance.Money; } }
    static T Ability<T>() where T : Ability { return Player.Instance.GetAbility<T>(); }

    /// <summary>
    /// Counts each call of the two hooks, so a test can see that crossing the low mark fires once
    /// per crossing rather than on every set.
    /// </summary>
    public class CountingStat : StatAbility
    {
        public int low, normal;
        protected override void OnLowValue() { low++; }
        protected override void OnNormalValue() { normal++; }
    }

    /// <summary>
    /// Counts each Act, so the schedule of every refresh type can be checked by number.
    /// </summary>
    public class CountingPassive : PassiveAbility
    {
        public int acts;
        protected override void Act() { acts++; }
    }

    [Fact]
    public void StartLoadsShopsFromTheBalanceBook()
    {
        string log = TestHost.Log(() => TestHost.StartGame());

        Assert.Contains("OnLoadEnded", log);
        Assert.True(BalanceLoader.shopLoad);
        // The Editing name and its five prices come from the shipped balance book that Start
        // loads, as does Computer's first price of 200.
        Assert.Equal("Editing", TestHost.Find<UpgradableAbility>("EditingUpgrade").nameText.text);
        Assert.Equal(new[] { 100, 250, 500, 1000, 2000 }, TestHost.Find<UpgradableAbility>("EditingUpgrade").levelsPrices);
        Assert.Equal("200", TestHost.Find<UpgradableAbility>("ComputerUpgrade").priceText.text);
    }

    [Fact]
    public void UpgradePaysRaisesLevelAndRedraws()
    {
        TestHost.StartGame();
        // With 5000 in hand, the first Editing level costs 100 and leaves 4900. Level 1 of five
        // prices fills the bar to 1/5 = 0.2, and the next price shown is 250.
        Call("DebugPanel", "AddMoney", 5000);
        Call("StatsShop", "Initialize");
        string log = TestHost.Log(() => Call("EditingUpgrade", "Upgrade"));

        Assert.Contains("Flurry event: Upgrade : EditingAbility", log);
        Assert.Equal(4900, Money);
        Assert.Equal(1, Ability<EditingAbility>().level);
        Assert.Equal(120, Ability<EditingAbility>().Value);
        Assert.Equal("250", TestHost.Find<UpgradableAbility>("EditingUpgrade").priceText.text);
        Assert.Equal(0.2f, TestHost.Find<UpgradableAbility>("EditingUpgrade").bar.onTiles.fillAmount, 3);

        // The first Computer level swaps the shown model from Computer0 to Computer1.
        Call("ComputerUpgrade", "Upgrade");
        Assert.True(Engine.Find("Computer1").activeSelf);
        Assert.False(Engine.Find("Computer0").activeSelf);
        Assert.Equal("+2", ((ItemBar)TestHost.Find<UpgradableAbility>("ComputerUpgrade").bar).bonusText.text);
        // Computer has four prices, so after the first upgrade only three of these four succeed.
        // The level stops at 4 after spending 200 + 500 + 1000 + 2000, and the buy button and
        // price text are hidden.
        for (int i = 0; i < 4; i++)
        {
            Call("ComputerUpgrade", "Upgrade");
        }
        Assert.Equal(4, Ability<ComputerAbility>().level);
        Assert.False(TestHost.Find<UpgradableAbility>("ComputerUpgrade").buyButton.activeSelf);
        Assert.False(TestHost.Find<UpgradableAbility>("ComputerUpgrade").priceText.gameObject.activeSelf);

        // Spending everything leaves 0, so the next Upgrade is refused and neither money nor level
        // changes.
        LANRIDOR.GameManager.Instance.Buy(Money);
        Call("EditingUpgrade", "Upgrade");
        Assert.Equal(1, Ability<EditingAbility>().level);
        Assert.Equal(0, Money);
    }

    [Fact]
    public void SavesComeBackOnANewRunAndAfterReload()
    {
        TestHost.StartGame();
        // 1000, less 100 for Editing and 300 for skin 1, leaves the 600 checked after the restart.
        // AddSubs raises video 1 from 45 to 145.
        Call("DebugPanel", "AddMoney", 1000);
        Call("EditingUpgrade", "Upgrade");
        Call("Skins", "SelectSkin", 1);
        Call("DebugPanel", "AddSubs");
        PlayerPrefs.SetInt("Ability_ViewsAbility_bought", 1);

        // A new run reads the saves from their file.
        typeof(PlayerPrefs).GetField("store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The second pass restarts with the store already read back, so the saves must also
        // survive a restart within the same process.
        for (int run = 0; run < 2; run++)
        {
            TestHost.StartGame(keepSaves: true);
            Assert.Equal(1, Ability<EditingAbility>().level);
            Assert.Equal(600, Money);
            Assert.True(TestHost.Find<BuyableAbility>("ViewsBuy").bought);
            Assert.Equal(1, Ability<CustomizeAbillity>().selected);
            Assert.True(Engine.Find("Skin1").activeSelf);
            Assert.Equal(145, VideoController.Instance.videos[1].subscribers);
        }
    }

    [Fact]
    public void SkinsShopSelectsBuysAndRefusesWhenPoor()
    {
        TestHost.StartGame();
        // 300 is exactly skin 1's price, so skin 1 is bought and money drops to 0. Skin 2 then
        // can't be paid for, and the selection stays on 1.
        Call("DebugPanel", "AddMoney", 300);
        Call("Skins", "SelectSkin", 1);
        SkinsShop shop = SkinsShop.Instance;
        Assert.True(shop.skins[1].bought);
        Assert.Equal(0, Money);
        Assert.Equal(1, shop.selectedSkin);
        Assert.Equal("Selected", Shown("State", 1));
        Assert.Equal("Skin Hoodie", TestHost.Find<Image>("SelectedSkin").sprite.name);

        Call("Skins", "SelectSkin", 2);
        Assert.False(shop.skins[2].bought);
        Assert.Equal(1, shop.selectedSkin);
        Assert.True(Engine.Find("Skin1").activeSelf);
        Assert.False(Engine.Find("Skin2").activeSelf);

        // Skin 0 can be selected with no money left. The selection and skin 1's purchase are saved
        // under their own PlayerPrefs keys.
        Call("Skins", "SelectSkin", 0);
        Assert.True(Engine.Find("Skin0").activeSelf);
        Assert.False(Engine.Find("Skin1").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Customizable_CustomizeAbillity_selected"));
        Assert.Equal(1, PlayerPrefs.GetInt("Customizable_CustomizeAbillity_1_bought"));
    }

    [Fact]
    public void DebugPanelAddsMoneyAndSubscribersAndClearsSaves()
    {
        TestHost.StartGame();
        Call("DebugPanel", "AddMoney", 1000);
        Call("DebugPanel", "AddSubs");
        // A frame passes before reading so the texts get their update: 1000 money and 120 + 145 =
        // 265 subscribers.
        TestHost.Frames(1);
        Assert.Equal("1000", Shown("Money"));
        Assert.Equal("265", Shown("Subscribers"));
        Call("EditingUpgrade", "Upgrade");
        Player before = Player.Instance;

        // After a frame, clearing the saves gives a fresh scene: a new Player, level 0, no money,
        // and video 1 back at 45.
        Call("DebugPanel", "ClearPlayerPrefs");
        TestHost.Frames(1);
        Assert.NotSame(before, Player.Instance);
        Assert.Equal(0, Ability<EditingAbility>().level);
        Assert.Equal(0, Money);
        Assert.Equal(45, VideoController.Instance.videos[1].subscribers);
        Assert.Equal("0", Shown("Money"));
    }

    [Fact]
    public void ChannelVideosShowsAPanelPerVideoNewestFirst()
    {
        TestHost.StartGame();
        // The list gets one panel per video when ChannelVideos is shown and loses them all when it
        // is hidden. The two rounds show that reopening builds no duplicates, and the order is
        // newest first: video 1's 45 before video 0's 120.
        Transform list = Engine.Find("VideoList").transform;
        for (int open = 0; open < 2; open++)
        {
            Engine.Find("ChannelVideos").SetActive(true);
            Assert.Equal(2, list.childCount);
            Assert.Equal("45", list.GetChild(0).GetComponent<VideoPanel>().subscribersText.text);
            Assert.Equal("120", list.GetChild(1).GetComponent<VideoPanel>().subscribersText.text);
            Engine.Find("ChannelVideos").SetActive(false);
            Assert.Equal(0, list.childCount);
        }
    }

    [Fact]
    public void ThemeTilesFillAndFreeSlotsOfTheVideoInProgress()
    {
        TestHost.StartGame();
        Video video = VideoController.Instance.videoInProgress;
        // There are twelve theme tiles. The first Tap puts Autos into slot 0 and hides the tile,
        // and the second Tap takes it back out.
        Assert.Equal(12, Engine.Find("Themes").transform.childCount);

        Call("ThemeTile(Clone)", "Tap");
        Assert.Equal(VideoTheme.Autos, video.themes[0]);
        Assert.False(Active("ThemeTile(Clone)"));
        Call("ThemeTile(Clone)", "Tap");
        Assert.Null(video.themes[0]);
        Assert.True(Active("ThemeTile(Clone)"));

        // The first three tiles' themes fill the three slots. The fourth tile finds no free slot
        // and stays shown.
        for (int i = 0; i < 4; i++)
        {
            Engine.Find("ThemeTile(Clone)", i).SendMessage("Tap");
        }
        Assert.Equal(new VideoTheme?[] { VideoTheme.Autos, VideoTheme.Beauty, VideoTheme.Business }, video.themes);
        Assert.True(Engine.Find("ThemeTile(Clone)", 3).activeSelf);

        // Showing labels builds one per theme, Animals first, and hiding them removes every label.
        Call("ThemeTile", "ShowLabel", true);
        Transform labels = Engine.Find("ThemeLabels").transform;
        Assert.Equal("Animals", labels.GetChild(0).GetComponentInChildren<Text>().text);
        Call("ThemeTile", "ShowLabel", false);
        Assert.Equal(0, labels.childCount);
    }

    [Fact]
    public void PrestigeBarShowsTheGainOnReopeningAndFades()
    {
        TestHost.StartGame();
        Call("DebugPanel", "AddMoney", 1000);
        TestHost.Frames(1);
        // The bar is hidden while two items are upgraded, so reopening it must show their combined
        // gain of +2. The label is about half faded after 150 frames and fully faded 160 frames
        // later.
        Engine.Find("PrestigeBar").SetActive(false);
        Call("ComputerUpgrade", "Upgrade");
        Call("TableUpgrade", "Upgrade");
        Engine.Find("PrestigeBar").SetActive(true);

        Assert.Equal("+2", Shown("PrestigePlus"));
        TestHost.Frames(150);
        Assert.InRange(TestHost.Find<Text>("PrestigePlus").color.a, 0.45f, 0.55f);
        TestHost.Frames(160);
        Assert.True(TestHost.Find<Text>("PrestigePlus").color.a <= 0);
    }

    [Fact]
    public void MoneyAndSubscribersTextsFollowChanges()
    {
        TestHost.StartGame();
        Assert.Equal("165", Shown("Subscribers"));
        Call("DebugPanel", "AddMoney", 250);
        TestHost.Frames(1);
        Assert.Equal("250", Shown("Money"));
        Call("EditingUpgrade", "Upgrade");
        VideoController.Instance.videos[0].subscribers = 20;
        TestHost.Frames(1);
        Assert.Equal("150", Shown("Money"));
        Assert.Equal("65", Shown("Subscribers"));
    }

    [Fact]
    public void StatValueClampsCrossesLowValueAndBlinksItsBar()
    {
        CountingStat stat = null;
        TestHost.Load(() =>
        {
            Player player = new GameObject("Player", typeof(Player)).GetComponent<Player>();
            stat = (CountingStat)new GameObject("Stat", typeof(CountingStat)).GetComponent<Ability>();
            stat.transform.parent = player.transform;
            stat.lowValue = 25;
            stat.statBar = new GameObject("Bar", typeof(StatBar)).GetComponent<StatBar>();
            stat.statBar.bar = new GameObject("Fill", typeof(Image)).GetComponent<Image>();
            stat.statBar.bar.type = Image.Type.Filled;
            stat.statBar.fader = new GameObject("Fader", typeof(Image)).GetComponent<Image>();
        });
        // Values are clamped to 0..100, so 500 gives 100. Going to 10 drops below lowValue 25 and
        // fires OnLowValue once, and -5 clamps to 0 without a second call. 50 crosses back for one
        // OnNormalValue, and 60 adds none.
        stat.Value = 500;
        Assert.Equal(100, stat.Value);
        stat.Value = 10;
        stat.Value = -5;
        Assert.Equal(0, stat.Value);
        Assert.Equal(1, stat.low);
        stat.Value = 50;
        stat.Value = 60;
        Assert.Equal(1, stat.normal);
        // While inMenu is set, the set to 0 is ignored, so the value stays 60 and no low hook
        // fires.
        stat.inMenu = true;
        stat.Value = 0;
        Assert.Equal(60, stat.Value);
        Assert.Equal(1, stat.low);
        stat.inMenu = false;

        // The target fill of 0.6 is set at once, while the drawn fill reaches it only as frames
        // pass. Dropping under the low mark makes the fader blink, and a normal value brings its
        // alpha back to 1.
        Assert.Equal(0.6f, stat.statBar.FillAmount, 3);
        TestHost.Frames(120);
        Assert.Equal(0.6f, stat.statBar.bar.fillAmount, 1);
        stat.Value = 10;
        TestHost.Frames(3);
        Assert.True(stat.statBar.fader.color.a < 1);
        stat.Value = 100;
        TestHost.Frames(20);
        Assert.Equal(1, stat.statBar.fader.color.a);
    }

    [Fact]
    public void PassiveAbilitiesActOnTheirScheduleUntilDeactivated()
    {
        CountingPassive[] passives = new CountingPassive[4];
        TestHost.Load(() =>
        {
            Player player = new GameObject("Player", typeof(Player)).GetComponent<Player>();
            for (int i = 0; i < passives.Length; i++)
            {
                passives[i] = (CountingPassive)new GameObject("Passive" + i, typeof(CountingPassive)).GetComponent<Ability>();
                passives[i].transform.parent = player.transform;
                // Passives 0, 1 and 2 get refresh types 0, 1 and 2. Passive 3 also gets type 2,
                // but with a 2-second delay.
                passives[i].type = (PassiveAbility.RefreshType)(i < 3 ? i : 2);
                passives[i].refreshTime = 1;
            }
            passives[3].delay = 2;
        });
        // In 59 frames, types 0 and 1 act 60 times, the interval type acts once, and the delayed
        // one not yet. Types 0 and 1 overwrite refreshTime with the frame time and with
        // fixedDeltaTime.
        TestHost.Frames(59);
        Assert.Equal(new[] { 60, 60, 1, 0 }, System.Array.ConvertAll(passives, p => p.acts));
        Assert.Equal(TestHost.Frame, passives[0].refreshTime, 4);
        Assert.Equal(Time.fixedDeltaTime, passives[1].refreshTime, 4);
        // After 239 frames, the interval passive has acted 4 times and the delayed one twice.
        TestHost.Frames(180);
        Assert.Equal(4, passives[2].acts);
        Assert.Equal(2, passives[3].acts);

        // 60 + 180 = 240 acts so far. Once the deactivator is added, the count stays at 240 over
        // the next 10 frames.
        passives[0].AddDeactivator(this);
        TestHost.Frames(10);
        Assert.False(passives[0].active);
        Assert.Equal(240, passives[0].acts);

        // In the full game, opening the stats shop deactivates ViewsAbility but leaves
        // MakeVideoAbility running.
        TestHost.StartGame();
        Engine.Find("StatsShop").SetActive(true);
        Assert.False(Ability<ViewsAbility>().active);
        Assert.True(Ability<MakeVideoAbility>().active);
    }

    [Fact]
    public void SettingsRestoreSavedVolumes()
    {
        TestHost.StartGame();
        // Music starts at 1. A saved sound volume of 0.3 comes back on the next start, while the
        // music slider keeps 1.
        Assert.Equal(1, TestHost.Find<Slider>("MusicSlider").value);
        PlayerPrefs.SetFloat("soundVolume", 0.3f);
        TestHost.StartGame(keepSaves: true);
        Assert.Equal(0.3f, TestHost.Find<Slider>("SoundSlider").value);
        Assert.Equal(1, TestHost.Find<Slider>("MusicSlider").value);
    }

    [Fact]
    public void PerfomanceCheckerRaisesTheGradeOnSlowFrames()
    {
        TestHost.StartGame();
        // 900 frames at the normal step leave the grade at 0. 110 frames of 0.1 seconds raise it
        // to 1 and raise fixedDeltaTime from 0.02 to 0.03.
        TestHost.Frames(900);
        Assert.Equal(0, PlayerPrefs.GetInt("PerfomanceGrade"));
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        TestHost.Frames(110, 0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("PerfomanceGrade"));
        Assert.Equal(0.03f, Time.fixedDeltaTime);
        // Time.fixedDeltaTime is static, so it is put back for the tests that follow.
        Time.fixedDeltaTime = 0.02f;
    }

    [Fact]
    public void AmazonKostylReportsTheShopOnceAndTogglesTheReward()
    {
        TestHost.StartGame();
        Assert.False(Engine.Find("RewardPanel").activeSelf);
        // Of the four calls, only two log events: Shop for FlurryShop and a single Close Shop.
        // Closing before the shop is reported, or closing a second time, logs nothing.
        string log = TestHost.Log(() =>
        {
            Call("Amazon", "CloseShop");
            Call("Amazon", "FlurryShop");
            Call("Amazon", "CloseShop");
            Call("Amazon", "CloseShop");
        });
        Assert.Equal(new[] { "Flurry event: Shop", "Flurry event: Close Shop" }, System.Array.FindAll(log.Split('\n'), l => l.StartsWith("Flurry")));
        Call("Amazon", "RewardOn");
        Assert.True(Engine.Find("RewardPanel").activeSelf);
        Call("Amazon", "RewardOff");
        Assert.False(Engine.Find("RewardPanel").activeSelf);
    }
}
