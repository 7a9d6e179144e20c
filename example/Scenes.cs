/*
 * Registers two scene builders with Engine and builds each scene's objects in code: Make creates a
 * named GameObject with its components under an optional parent, and the builders then fill the
 * components' fields directly. Ability classes are looked up by name through reflection, so the
 * name lists below must match class names exactly, and TestAds's private fields are set the same
 * way. Game builds the player first because the canvas and the shops look up abilities on it; the
 * shops and the channel screen start inactive and are reached by searches that include inactive
 * children.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, wired as the inspector would. Art is a named placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Written into the private bookId field of TestAds when scene 1 is built.
    /// </summary>
    public const string TestBookId = "CHARACTERS_TEST_BOOK";

    /// <summary>
    /// Each name plus Ability must be the exact name of a StatAbility class, spelling included; the
    /// same name also names its bar and its shop entry.
    /// </summary>
    static readonly string[] StatNames = { "Editing", "Charisma", "Advertisment", "Theme", "Shock" };
    static readonly string[] ItemNames = { "Computer", "Table", "Wall", "Floor", "Window", "Carpet", "Shelf", "Picture", "Pet" };
    /// <summary>
    /// Item objects per ItemAbility, for levels 0 to 4; only level 0 starts active.
    /// </summary>
    const int ItemLevels = 5;

    public static void Register()
    {
        // Maps scene index to builder; Program loads index 0 at start.
        Engine.RegisterScene(0, Game);
        Engine.RegisterScene(1, CloudTest);
    }

    /// <summary>
    /// Scene 0: the managers, the player with every ability, the main canvas and the ability shops.
    /// </summary>
    public static void Game()
    {
        Make("GameManager", null, typeof(LANRIDOR.GameManager));
        Make("GBNHZinit", null, typeof(GBNHZinit));
        Make("LANRIDORFlurry", null, typeof(LANRIDORFlurry));
        Make("BalanceLoader", null, typeof(BalanceLoader));
        Make("PerfomanceChecker", null, typeof(PerfomanceChecker));

        SettingsManager settings = Make("Settings", null, typeof(SettingsManager)).GetComponent<SettingsManager>();
        settings.soundSlider = Make("SoundSlider", settings.transform, typeof(Slider)).GetComponent<Slider>();
        settings.musicSlider = Make("MusicSlider", settings.transform, typeof(Slider)).GetComponent<Slider>();
        // An empty array rather than null.
        settings.soundEffects = new AudioSource[0];

        Make("DebugPanel", null, typeof(NotFinalVersionAddMoney));
        AmazonKostyl amazon = Make("Amazon", null, typeof(AmazonKostyl)).GetComponent<AmazonKostyl>();
        amazon.reward = Make("RewardPanel", amazon.transform);

        // UIController's Awake initializes every GameScreen under this object, inactive ones
        // included, so the screens built in BuildCanvas go beneath it.
        GameObject canvas = Make("UI", null, typeof(Canvas), typeof(UIController));
        VideoController videos = Make("VideoController", null, typeof(VideoController)).GetComponent<VideoController>();
        // Two starting videos, so the canvas shows 165 subscribers (120 + 45), unless
        // VideoController's Awake finds a saved list under Videos in PlayerPrefs and replaces
        // them.
        videos.videos = new List<Video> { new Video { subscribers = 120 }, new Video { subscribers = 45 } };
        videos.themes = new List<VideoController.ThemeSprite>();
        // One ThemeSprite per VideoTheme value, named after it, as in Theme Animals.
        foreach (VideoTheme theme in Enum.GetValues(typeof(VideoTheme)))
        {
            videos.themes.Add(new VideoController.ThemeSprite { theme = theme, sprite = Art<Sprite>("Theme " + theme) });
        }
        videos.unknownThemeSprite = Art<Sprite>("Unknown theme");
        videos.emptyThemeSprite = Art<Sprite>("Empty theme");
        // A root object with a Label child, handed to Engine.MakePrefab as a template rather than
        // placed under the canvas.
        videos.themeLabel = Make("ThemeLabel", null);
        Make("Label", videos.themeLabel.transform, typeof(Text));
        Engine.MakePrefab(videos.themeLabel);
        videos.themeLabelContainer = Make("ThemeLabels", canvas.transform).transform;
        // PushVideoPanel instantiates copies of this panel, each showing one video's subscribers.
        videos.videoPanel = Make("VideoPanel", null, typeof(VideoPanel)).GetComponent<VideoPanel>();
        videos.videoPanel.subscribersText = Make("Subscribers", videos.videoPanel.transform, typeof(Text)).GetComponent<Text>();
        Engine.MakePrefab(videos.videoPanel.gameObject);

        // Order matters: BuildCanvas reads the player's CustomizeAbillity and BuildShops looks up
        // abilities on the player.
        Player player = BuildPlayer(canvas.transform);
        BuildCanvas(canvas, player);
        BuildShops(player);
    }

    static Player BuildPlayer(Transform canvas)
    {
        Player player = Make("Player", null, typeof(Player)).GetComponent<Player>();
        for (int i = 0; i < StatNames.Length; i++)
        {
            // The cast needs the looked-up class to derive from StatAbility; GetComponent<Ability>
            // finds it under its base type.
            StatAbility stat = (StatAbility)Make(StatNames[i] + "Ability", player.transform, GameType(StatNames[i] + "Ability")).GetComponent<Ability>();
            stat.lowValue = 25;
            stat.perLevelStats = new int[11];
            for (int level = 0; level < stat.perLevelStats.Length; level++)
            {
                // Eleven levels, 0 to 10: level 0 gives 100, level 5 gives 200 and level 10 gives
                // 300.
                stat.perLevelStats[level] = 100 + 20 * level;
            }
            // Bars go on the canvas, not under the player.
            stat.statBar = Make(StatNames[i] + "Bar", canvas, typeof(StatBar)).GetComponent<StatBar>();
            stat.statBar.bar = Make("Fill", stat.statBar.transform, typeof(Image)).GetComponent<Image>();
            // Filled, so the image's fillAmount, which show prints, sets how much of it is drawn.
            stat.statBar.bar.type = Image.Type.Filled;
            stat.statBar.fader = Make("Fader", stat.statBar.transform, typeof(Image)).GetComponent<Image>();
        }
        foreach (string item in ItemNames)
        {
            ItemAbility ability = (ItemAbility)Make(item + "Ability", player.transform, GameType(item + "Ability")).GetComponent<Ability>();
            ability.itemsParent = ability.transform;
            ability.items = new GameObject[ItemLevels];
            for (int level = 0; level < ItemLevels; level++)
            {
                // For Computer this makes Computer0 to Computer4 with sprites named Computer 0 to
                // Computer 4; show marks all but the first as inactive.
                ability.items[level] = Make(item + level, ability.transform, typeof(Image));
                ability.items[level].GetComponent<Image>().sprite = Art<Sprite>(item + " " + level);
                ability.items[level].SetActive(level == 0);
            }
        }
        foreach (VideoTheme theme in Enum.GetValues(typeof(VideoTheme)))
        {
            // One object per theme, named after it, whose class is looked up by the theme's name
            // and must derive from ThemeKnowledgeAbility; its theme field is then set to match.
            Make(theme.ToString(), player.transform, GameType(theme.ToString())).GetComponent<ThemeKnowledgeAbility>().theme = theme;
        }
        Make("MakeVideoAbility", player.transform, typeof(MakeVideoAbility));
        ViewsAbility views = Make("ViewsAbility", player.transform, typeof(ViewsAbility)).GetComponent<ViewsAbility>();
        views.type = PassiveAbility.RefreshType.TimedDelay;
        views.refreshTime = 1;
        Make("SubscribersAbility", player.transform, typeof(SubscribersAbility));
        CustomizeAbillity skin = Make("SkinAbility", player.transform, typeof(CustomizeAbillity)).GetComponent<CustomizeAbillity>();
        // Three skin objects, Skin0 to Skin2, one for each SkinsShop.Skin entry below; SetCustom
        // keeps only the selected one active.
        skin.skins = new GameObject[3];
        for (int i = 0; i < skin.skins.Length; i++)
        {
            skin.skins[i] = Make("Skin" + i, skin.transform);
        }
        return player;
    }

    static void BuildCanvas(GameObject canvas, Player player)
    {
        UIController ui = canvas.GetComponent<UIController>();
        ui.moneyText = Make("Money", canvas.transform, typeof(Text)).GetComponent<Text>();
        ui.subscribersText = Make("Subscribers", canvas.transform, typeof(Text)).GetComponent<Text>();
        ui.prestigeText = Make("Prestige", canvas.transform, typeof(Text)).GetComponent<Text>();

        PrestigeBar prestige = Make("PrestigeBar", canvas.transform, typeof(PrestigeBar)).GetComponent<PrestigeBar>();
        prestige.plusText = Make("PrestigePlus", prestige.transform, typeof(Text)).GetComponent<Text>();
        // Alpha zero, so the text starts invisible.
        prestige.plusText.color = new Color(1, 1, 1, 0);

        ChannelVideosScreen channel = Make("ChannelVideos", canvas.transform, typeof(ChannelVideosScreen)).GetComponent<ChannelVideosScreen>();
        channel.videoPanelsTarget = Make("VideoList", channel.transform).transform;
        channel.gameObject.SetActive(false);

        CaptureVideoScreen capture = Make("CaptureVideo", canvas.transform, typeof(CaptureVideoScreen)).GetComponent<CaptureVideoScreen>();
        // One tile under a Themes parent; CaptureVideoScreen.Initialize uses it for the first
        // theme and copies it under the same parent for each other theme, eleven copies for twelve
        // themes.
        capture.firstSelecter = Make("ThemeTile", Make("Themes", capture.transform).transform, typeof(Image), typeof(Outline), typeof(VideoThemeSelecter)).GetComponent<VideoThemeSelecter>();
        capture.firstSelecter.image = capture.firstSelecter.GetComponent<Image>();
        capture.firstSelecter.outline = capture.firstSelecter.GetComponent<Outline>();

        SkinsShop skins = Make("Skins", canvas.transform, typeof(SkinsShop)).GetComponent<SkinsShop>();
        skins.mainShop = true;
        skins.customize = player.GetComponentInChildren<CustomizeAbillity>();
        // FullName, which is just CustomizeAbillity since the class has no namespace.
        skins.customizeName = typeof(CustomizeAbillity).FullName;
        // Prices 0, 300 and 900, in the same order as the three skin objects of SkinAbility.
        skins.skins = new SkinsShop.Skin[]
        {
            new SkinsShop.Skin { name = "Classic", price = 0, sprite = Art<Sprite>("Skin Classic"), description = "Where it all began" },
            new SkinsShop.Skin { name = "Hoodie", price = 300, sprite = Art<Sprite>("Skin Hoodie"), description = "Streamer comfort" },
            new SkinsShop.Skin { name = "Suit", price = 900, sprite = Art<Sprite>("Skin Suit"), description = "For the big deals" }
        };
        skins.pushSelectedSkinImages = new Image[] { Make("SelectedSkin", canvas.transform, typeof(Image)).GetComponent<Image>() };
        // The SkinItem template sits under a SkinList parent inside the shop.
        SkinShopItem template = Make("SkinItem", Make("SkinList", skins.transform).transform, typeof(SkinShopItem), typeof(Outline)).GetComponent<SkinShopItem>();
        template.shop = skins;
        template.selectedOutline = template.GetComponent<Outline>();
        template.priceText = Make("Price", template.transform, typeof(Text)).GetComponent<Text>();
        template.stateText = Make("State", template.transform, typeof(Text)).GetComponent<Text>();
        template.skinName = Make("Name", template.transform, typeof(Text)).GetComponent<Text>();
        template.descriptionText = Make("Description", template.transform, typeof(Text)).GetComponent<Text>();
        template.skinImage = Make("Preview", template.transform, typeof(Image)).GetComponent<Image>();
        skins.templateSkin = template;
    }

    /// <summary>
    /// Two closed shops: stat abilities with plain bars (and the Views ability to buy), room items
    /// with item bars. Names and prices come from the balance book.
    /// </summary>
    static void BuildShops(Player player)
    {
        // ShopController.LoadShops initializes every AbilitiesShop under this object, inactive
        // ones included, so both shops go beneath it.
        GameObject shops = Make("Shops", null, typeof(ShopController));
        AbilitiesShop stats = Make("StatsShop", shops.transform, typeof(AbilitiesShop)).GetComponent<AbilitiesShop>();
        stats.sheetName = "stats";
        foreach (string stat in StatNames)
        {
            UpgradableAbility entry = Entry(stat, stats.transform, typeof(Bar), player);
            entry.bar.type = Bar.Type.Fill;
            entry.bar.onTiles = Make("Fill", entry.bar.transform, typeof(Image)).GetComponent<Image>();
        }
        // The Views ability is bought rather than upgraded: a fixed price of 500, with its text
        // set to match.
        BuyableAbility views = Make("ViewsBuy", stats.transform, typeof(BuyableAbility)).GetComponent<BuyableAbility>();
        views.ability = player.GetComponentInChildren<ViewsAbility>();
        views.abilityTypeName = typeof(ViewsAbility).FullName;
        views.buyButton = Make("Buy", views.transform, typeof(Button));
        views.priceText = Make("Price", views.transform, typeof(Text)).GetComponent<Text>();
        views.price = 500;
        views.priceText.text = "500";
        stats.gameObject.SetActive(false);

        AbilitiesShop items = Make("ItemsShop", shops.transform, typeof(AbilitiesShop)).GetComponent<AbilitiesShop>();
        items.sheetName = "items";
        foreach (string item in ItemNames)
        {
            // Entry made the bar as an ItemBar, so the cast holds; each bar is then linked to its
            // item's ability.
            ItemBar bar = (ItemBar)Entry(item, items.transform, typeof(ItemBar), player).bar;
            bar.itemAbility = (ItemAbility)AbilityOf(player, item + "Ability");
            bar.image = Make("Icon", bar.transform, typeof(Image)).GetComponent<Image>();
            bar.bonusText = Make("Bonus", bar.transform, typeof(Text)).GetComponent<Text>();
        }
        items.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds one shop row named after the ability plus Upgrade, with name and price texts, a buy
    /// button and a bar of barType, which GetComponent&lt;Bar&gt; finds only if barType derives
    /// from Bar. The ability is found on the player by the same type name the row stores.
    /// </summary>
    static UpgradableAbility Entry(string name, Transform shop, Type barType, Player player)
    {
        UpgradableAbility entry = Make(name + "Upgrade", shop, typeof(UpgradableAbility)).GetComponent<UpgradableAbility>();
        entry.abilityTypeName = name + "Ability";
        // Null if no child ability has that class name.
        entry.ability = AbilityOf(player, entry.abilityTypeName);
        entry.levelsPrices = new int[0];
        entry.nameText = Make("Name", entry.transform, typeof(Text)).GetComponent<Text>();
        entry.priceText = Make("Price", entry.transform, typeof(Text)).GetComponent<Text>();
        entry.buyButton = Make("Buy", entry.transform, typeof(Button));
        entry.bar = (Bar)Make("Bar", entry.transform, barType).GetComponent<Bar>();
        entry.bar.childsBgs = new GameObject[0];
        return entry;
    }

    /// <summary>
    /// Scene 1: the cloud test with its loading panel, texts and book id, and the ads SDK start.
    /// </summary>
    public static void CloudTest()
    {
        // SetPrivate looks each field up by name on TestAds, so the strings must match its private
        // field names exactly or GetField returns null.
        TestAds test = Make("TestAds", null, typeof(TestAds)).GetComponent<TestAds>();
        SetPrivate(test, "loadingPanel", Make("Loading", test.transform));
        SetPrivate(test, "statusText", Make("Status", test.transform, typeof(Text)).GetComponent<Text>());
        SetPrivate(test, "charText", Make("Characters", test.transform, typeof(Text)).GetComponent<Text>());
        SetPrivate(test, "bookId", TestBookId);
        Make("GBNHZinit", null, typeof(GBNHZinit));
    }

    /// <summary>
    /// The GameObject constructor adds each listed component type; a null parent leaves the object
    /// at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// An object that carries only a name, which show prints for an image's sprite.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Searches the player's children, inactive ones too, and returns the first ability whose class
    /// name, without namespace, matches exactly; null when none does.
    /// </summary>
    static Ability AbilityOf(Player player, string typeName)
    {
        return Array.Find(player.GetComponentsInChildren<Ability>(true), a => a.GetType().Name == typeName);
    }

    /// <summary>
    /// Looks the name up in the assembly that defines Player; null when no type there has that full
    /// name.
    /// </summary>
    static Type GameType(string name)
    {
        return typeof(Player).Assembly.GetType(name);
    }

    /// <summary>
    /// Fills a [SerializeField] private field, as the inspector does.
    /// </summary>
    static void SetPrivate(object target, string field, object value)
    {
        // Finds only non-public instance fields declared on the target's own class, not private
        // fields of its base classes.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
