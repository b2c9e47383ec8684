/*
 * Constructs the whole game object tree in code and wires every component reference while the root
 * is inactive, then Load activates it in one step. Build lays out the menu with its bottom and
 * reward panels, the prize wheel, the coin panel, the hidden windows, and finally the path, the
 * player and the full-screen tap button. Every button goes through Btn into the name lookup that
 * Click uses, and every text goes through Label into the list that Screen reads. Nothing is active
 * during Build, so no component's Awake or OnEnable runs until all its fields are set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as a scene file would hold it: the objects, their components,
/// inspector values and references, wired while inactive and then activated.
/// </summary>
public class Scene
{
    /// <summary>
    /// Parent of everything built here; it stays inactive until Load switches it on.
    /// </summary>
    public GameObject root;
    public GameController gameController;
    public AdsController adsController;
    public MenuController menuController;
    public SoundController soundController;
    public PathGanarator path;
    public PlayerMove player;
    public Ads ads;
    public Gift gift;
    public Share share;
    public Ruletka ruletka;
    public RuletkaArrow ruletkaArrow;
    public CoinPanel coinPanel;
    public Text title;
    public SpriteRenderer logo;
    /// <summary>
    /// Buttons by object name. Btn overwrites an earlier entry with the same name, so only the last
    /// button of a name can be reached through Click.
    /// </summary>
    public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Every Text made by Label, in creation order, which is the order Screen lists them in.
    /// </summary>
    private readonly List<Text> texts = new List<Text>();

    public static Scene Load()
    {
        Scene s = new Scene();
        s.Build();
        // Activating the root wakes every component at once, after Build has set all references;
        // GameController.Awake, for one, reads the playerSkins list assigned in Build.
        s.root.SetActive(true);
        return s;
    }

    /// <summary>
    /// Clicks the active, interactable button of that name whose image takes clicks.
    /// </summary>
    public bool Click(string name)
    {
        Button b;
        // Btn gives every registered button an Image, so GetComponent finds one here. A button
        // under a closed window, or one whose Image ignores raycasts, reports false instead of
        // firing.
        if (!buttons.TryGetValue(name, out b) || !b.gameObject.activeInHierarchy || !b.interactable || !b.GetComponent<Image>().raycastTarget)
        {
            return false;
        }
        b.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// What a player would see: each shown text with its object's name, and the player.
    /// </summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Text t in texts)
        {
            // Prize texts start at scale zero, so the x-scale test hides them until they are
            // grown; texts under a closed window fail activeInHierarchy.
            if (t.gameObject.activeInHierarchy && t.transform.localScale.x != 0)
            {
                sb.AppendLine(t.name + ": " + t.text);
            }
        }
        // The cast to Vector2 drops z from the printed position.
        sb.AppendLine("Player: " + (Vector2)player.transform.position + " " + player.moveDirection + (player.isMove ? " moving" : " stopped"));
        return sb.ToString();
    }

    private void Build()
    {
        root = new GameObject("Scene");
        // Switched off before any child exists, so the components added below stay dormant until
        // Load.
        root.SetActive(false);
        GameObject main = New("GameController", root);
        main.AddComponent<C_LanguageController>();
        gameController = main.AddComponent<GameController>();
        soundController = main.AddComponent<SoundController>();
        menuController = main.AddComponent<MenuController>();
        adsController = main.AddComponent<AdsController>();
        ButtonController bc = main.AddComponent<ButtonController>();
        main.AddComponent<AppodealManager>();
        main.AddComponent<UnityServises.Purchaser>();
        GeneralSharing sharing = main.AddComponent<GeneralSharing>();
        sharing.shareText = "Turn in time and collect the coins!";

        soundController.audioSource = main.AddComponent<AudioSource>();
        // One clip per MainClipType name. Enum.GetNames lists names in order of their values, so
        // clips[(int)type] in PlaySound lines up when the values run 0, 1, 2 and so on.
        soundController.clips = Array.ConvertAll(Enum.GetNames(typeof(MainClipType)), n => new AudioClip(n));
        gameController.soundController = soundController;
        gameController.menuController = menuController;
        // The third skin is blocked and curentActiveid 2 selects it, so GameController.Start sets
        // CantPlay to true, unless a saved skin2 entry of 0 unblocks it in Awake.
        gameController.playerSkins = new List<SkinItem> { new SkinItem(), new SkinItem(), new SkinItem { IsBlock = true } };
        gameController.curentActiveid = 2;
        adsController.gameController = gameController;
        menuController.gameController = gameController;
        bc.menuController = menuController;
        bc.adsController = adsController;
        bc.soundController = soundController;
        bc.gsharing = sharing;

        GameObject menu = New("Menu", root);
        menuController.menuWindow = menu;
        Btn(menu, "Play", bc.PlayBtn);
        Btn(menu, "Tutorial", bc.TutorialBtnPres);
        title = Label(menu, "Title", "");
        // The title starts empty; its value comes from the localization component set up here.
        Localize(title.gameObject, LabelType.Text, "text", new C_LabelText { _en = "Tap to turn", _ru = "Нажми, чтобы повернуть" });
        logo = New("Logo", menu).AddComponent<SpriteRenderer>();
        Localize(logo.gameObject, LabelType.Sprite, "sprite", new C_LabelSprite { _en = new Sprite("logo_en"), _ru = new Sprite("logo_ru") });

        GameObject bot = New("BotPanel", menu);
        menuController.botPanel = bot;
        Btn(bot, "Settings", bc.SettingsBtn);
        Btn(bot, "Info", bc.AppInfo);
        Btn(bot, "Rate", bc.RateBtn);
        Btn(bot, "MoreGames", bc.AppAds);
        Btn(bot, "Leaderboard", bc.LeaderBoard);
        Btn(bot, "Facebook", bc.FacebookBtn);
        Btn(bot, "Twitter", bc.TwitterBtn);
        Btn(bot, "NoAds", bc.NoAdsPurchaise);
        Btn(bot, "Restore", bc.RestorePurchaise);
        // Share is made without a listener so that the ButtonClickDisable handler can be added
        // before bc.ShareBtn. UnityEvent calls listeners in the order they were added, so that
        // handler runs first on each click.
        ButtonClickDisable once = Btn(bot, "Share", null).gameObject.AddComponent<ButtonClickDisable>();
        buttons["Share"].onClick.AddListener(once.ButtonClick);
        buttons["Share"].onClick.AddListener(bc.ShareBtn);

        GameObject panel = New("AdsPanel", menu);
        ads = panel.AddComponent<Ads>();
        ads.AdsImage = Btn(panel, "AdsButton", bc.AdsShow).GetComponent<Image>();
        ads.coinText = Label(panel, "AdsCoins", "");
        ads.coinImage = New("AdsCoinImage", panel).AddComponent<Image>();
        ads.promoText = Label(panel, "AdsPromo", "Watch a video");
        ads.getCoinText = Prize(panel, "AdsPrize");
        ads.particleCoins = New("AdsParticles", panel).AddComponent<ParticleSystem>();
        ads.adsController = adsController;
        ads.gameController = gameController;

        panel = New("GiftPanel", menu);
        gift = panel.AddComponent<Gift>();
        gift.AdsImage = Btn(panel, "GiftButton", bc.AdsGift).GetComponent<Image>();
        gift.promoText = Label(panel, "GiftPromo", "Gift");
        gift.getCoinText = Prize(panel, "GiftPrize");
        gift.particleCoins = New("GiftParticles", panel).AddComponent<ParticleSystem>();
        gift.freegift = new Sprite("freegift");
        gift.adsgidt = new Sprite("adsgift");
        gift.adsController = adsController;
        gift.gameController = gameController;

        panel = New("SharePanel", menu);
        share = panel.AddComponent<Share>();
        share.AdsImage = Btn(panel, "ShareBonus", bc.AdsShare).GetComponent<Image>();
        share.coinText = Label(panel, "ShareCoins", "");
        share.coinImage = New("ShareCoinImage", panel).AddComponent<Image>();
        share.promoText = Label(panel, "SharePromo", "Share");
        share.getCoinText = Prize(panel, "SharePrize");
        share.particleCoins = New("ShareParticles", panel).AddComponent<ParticleSystem>();
        share.adsController = adsController;
        share.gameController = gameController;

        // Must come before the adsController assignments below, because ruletka is only set inside
        // BuildWheel; otherwise adsRuletka would stay null.
        BuildWheel(menu, bc);
        adsController.ads = ads;
        adsController.adsGift = gift;
        adsController.adsShare = share;
        adsController.adsRuletka = ruletka;

        // Placed under root, not under the menu, so the coin count stays visible after OnPlay
        // hides the menu window.
        GameObject coins = New("CoinPanel", root);
        coinPanel = coins.AddComponent<CoinPanel>();
        coinPanel.slidepanel = New("Slide", coins).AddComponent<Image>();
        coinPanel.coinText = Label(coins, "Coins", "");

        // Label runs first and builds its text under root. Window then moves that text into the
        // new window and hides the window, so Screen skips the text until the window opens.
        menuController.settingsWindow = Window("SettingsWindow", Label(root, "SettingsTitle", "Settings"));
        Btn(menuController.settingsWindow, "Sound", bc.SoundSwitch);
        Btn(menuController.settingsWindow, "Vibro", bc.VibroSwitch);
        Btn(menuController.settingsWindow, "SettingsBack", bc.SettingsBack);
        menuController.infoWindow = Window("InfoWindow", Label(root, "InfoText", "Tap the screen to turn at each corner."));
        Btn(menuController.infoWindow, "InfoBack", bc.BackFromInfo);
        menuController.gameOverWindow = Window("GameOverWindow", Label(root, "GameOver", "Game over"));
        Btn(menuController.gameOverWindow, "Restart", bc.RestartBtn);
        menuController.tutorialWindow = Window("TutorialWindow", Label(root, "TutorialText", "Tap when the path turns"));
        menuController.ShareWindow = Window("ShareWindow", Label(root, "ShareText", "Thank you for sharing"));
        // Both controllers hold the same window object.
        share.ShareWindow = menuController.ShareWindow;

        // The path and the player must exist before the Tap button binds player.Turn below.
        BuildPath();
        // Tap sits directly under root, so it stays clickable while the menu is hidden during a
        // run. Taps made while the menu shows also reach Turn, which ignores them until isMove is
        // set.
        Btn(root, "Tap", player.Turn);
    }

    /// <summary>
    /// The prize wheel sits far from the path, so that its colliders never meet the player's.
    /// </summary>
    private void BuildWheel(GameObject menu, ButtonController bc)
    {
        GameObject panel = New("RuletkaPanel", menu);
        panel.transform.localPosition = new Vector3(1000, 1000, 0);
        ruletka = panel.AddComponent<Ruletka>();
        ruletka.adsPanel = Btn(panel, "RuletkaButton", bc.AdsRuletka).gameObject;
        ruletka.AdsImage = New("RuletkaImage", panel).AddComponent<Image>();
        ruletka.promoText = Label(panel, "RuletkaPromo", "Spin the wheel");
        ruletka.getCoinText = Prize(panel, "RuletkaPrize");
        ruletka.particleCoins = New("RuletkaParticles", panel).AddComponent<ParticleSystem>();
        ruletka.arrow = New("Arrow", panel);
        ruletka.arrow.AddComponent<Image>();
        GameObject tip = New("ArrowTip", ruletka.arrow);
        // The tip sits 2 units above the arrow's pivot, the same radius on which the sectors are
        // laid out.
        tip.transform.localPosition = new Vector3(0, 2, 0);
        tip.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        // The chained assignment makes the wheel and this Scene hold the same RuletkaArrow.
        ruletka.ruletkaArrow = ruletkaArrow = tip.AddComponent<RuletkaArrow>();
        int[] prizes = { 5, 10, 15, 20, 25, 30, 40, 50 };
        for (int i = 0; i < prizes.Length; i++)
        {
            // Eight prizes give sectors 45 degrees apart.
            double a = i * 2 * Math.PI / prizes.Length;
            GameObject sector = New("Sector" + prizes[i], panel);
            // Sine and cosine are swapped and x is negated, so sector 0 sits straight up at (0, 2)
            // and the rest run counterclockwise: sector 1 (10 coins) at about (-1.41, 1.41),
            // sector 2 (15 coins) at (-2, 0).
            sector.transform.localPosition = new Vector3(-2 * (float)Math.Sin(a), 2 * (float)Math.Cos(a), 0);
            // Only the first sector's image starts enabled, matching the arrow's starting sector
            // set below.
            sector.AddComponent<Image>().enabled = i == 0;
            // Small enough that the arrow's tip never touches two sectors at once.
            sector.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            sector.AddComponent<RuletkaSector>().coin = prizes[i];
            if (i == 0)
            {
                // The arrow starts on sector 0, which already overlaps the tip at (0, 2).
                ruletkaArrow.curent = sector;
            }
        }
        ruletka.colors = new List<Color> { Color.white, Color.yellow };
        ruletka.adsController = adsController;
        ruletka.gameController = gameController;
    }

    /// <summary>
    /// The path generator, the player, and the prefabs kept as templates under an inactive parent.
    /// </summary>
    private void BuildPath()
    {
        GameObject prefabs = New("Prefabs", root);
        // An inactive parent keeps the templates from waking, colliding or showing. Instantiate
        // places clones at the scene root with their own active flag, so the copies come out
        // active.
        prefabs.SetActive(false);
        GameObject wall = New("Wall", prefabs);
        wall.AddComponent<SpriteRenderer>();
        wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        GameObject particle = New("CoinParticle", prefabs);
        particle.AddComponent<ParticleSystem>();
        GameObject coin = New("Coin", prefabs);
        coin.AddComponent<SpriteRenderer>();
        CoinRoad coinRoad = coin.AddComponent<CoinRoad>();
        coinRoad.coinCollider = coin.AddComponent<BoxCollider2D>();
        coinRoad.coinCollider.size = new Vector2(0.5f, 0.5f);
        // This reference lies outside the coin's own hierarchy, so cloning a coin does not remap
        // it, and every clone points at the same dormant particle template.
        coinRoad.particle = particle;

        // The floor is a 0.5-unit tile pivoted at its lower left corner; the coin sits at its middle.
        WayPart wayPart = New("WayPart", prefabs).AddComponent<WayPart>();
        wayPart.part = New("part", wayPart.gameObject).transform;
        wayPart.part.localPosition = new Vector3(-1.25f, 0, 0);
        wayPart.coinParent = New("coinParent", wayPart.part.gameObject).transform;
        wayPart.coinParent.localPosition = new Vector3(0.25f, 0.25f, 0);
        // The wall and coin templates are siblings outside the WayPart, so cloned segments keep
        // referencing these originals.
        wayPart.wallPartPref = wall;
        wayPart.coinPrefab = coin;

        path = New("Path", root).AddComponent<PathGanarator>();
        path.gameController = gameController;
        path.wayPartPrefab = wayPart.gameObject;
        player = New("Player", root).AddComponent<PlayerMove>();
        // Set before activation, so PlayerMove.Awake records (0, 2) as the start that ResetPlayer
        // returns to. Root sits at the origin, so the local and world positions agree.
        player.transform.localPosition = new Vector3(0, 2, 0);
        // PlayerMove's trigger handler uses this collider to end the run on objects named wallLeft
        // or wallRight.
        player.gameObject.AddComponent<BoxCollider2D>();
        player.gameController = gameController;
        gameController.playerMove = player;
        gameController.pathGanarator = path;
    }

    private static GameObject New(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        // Setting parent keeps the world position, and a new object starts at the world origin.
        // Without this reset, a child of RuletkaPanel (at 1000, 1000) would land at local (-1000,
        // -1000).
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    private GameObject Window(string name, Text content)
    {
        GameObject window = New(name, root);
        content.transform.parent = window.transform;
        window.SetActive(false);
        return window;
    }

    private Text Label(GameObject parent, string name, string text)
    {
        Text t = New(name, parent).AddComponent<Text>();
        t.text = text;
        texts.Add(t);
        return t;
    }

    /// <summary>
    /// A reward's "+N" text, hidden at scale zero until its burst grows it.
    /// </summary>
    private Text Prize(GameObject parent, string name)
    {
        Text t = Label(parent, name, "");
        t.transform.localScale = Vector3.zero;
        return t;
    }

    private Button Btn(GameObject parent, string name, UnityAction onClick)
    {
        GameObject go = New(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // Share passes null here and adds its own listeners afterwards.
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        buttons[name] = b;
        return b;
    }

    /// <summary>
    /// Sets C_LocalizationObject's serialized private fields, as a scene file does.
    /// </summary>
    private static void Localize(GameObject go, LabelType type, string field, object label)
    {
        C_LocalizationObject l = go.AddComponent<C_LocalizationObject>();
        // GetField returns null for a name C_LocalizationObject does not declare, and SetValue on
        // that null would throw, so the names used here must match its private fields.
        typeof(C_LocalizationObject).GetField("_type", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(l, type);
        // Callers pass "text" with a C_LabelText and "sprite" with a C_LabelSprite; the object is
        // still inactive, so the values are in place before the component wakes.
        typeof(C_LocalizationObject).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(l, label);
    }
}
