/*
 * Builds the MainMenu and GamePlay scenes that Load registers. Each builder creates objects, adds
 * components and writes their serialized fields through Engine.Set, which assigns even private
 * fields by name and returns the target so calls chain. LoadScene runs a builder with messages
 * held back, so every field and listener is in place before Awake and OnEnable reach any
 * component. Listeners added here stand for the inspector's button wiring.
 */
using System.Collections.Generic;
using LootBox;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, as Unity's scene files would hold them: objects, components, field values and
/// the inspector's button wiring. Art is blank: sprites have names only.
/// </summary>
public static partial class Host
{
    /// <summary>
    /// The parent is set before SetActive, so activeInHierarchy is right at once. While a builder
    /// runs, SetActive sends nothing, and an object built inactive is skipped when the load
    /// activates the roots. Its components get Awake only when it is first shown.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
        }
        gameObject.SetActive(active);
        return gameObject;
    }

    private static Button MakeButton(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = Make(name, parent, active);
        // The Image goes first so that the button's Selectable.image finds it.
        gameObject.AddComponent<Image>();
        return gameObject.AddComponent<Button>();
    }

    private static Text MakeText(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// A sprite carries only a name, which Show prints.
    /// </summary>
    private static Sprite MakeSprite(string name) => new Sprite { name = name };

    private static GameObject MakeScreen(string name, UIManager root, UIScreenType type, bool visible)
    {
        GameObject gameObject = Make(name, root.gameObject);
        // The CanvasGroup is added by hand because UIScreen reads it in Awake and RequireComponent
        // adds nothing in this engine.
        gameObject.AddComponent<CanvasGroup>();
        UIScreen screen = gameObject.AddComponent<UIScreen>();
        screen.screenID = type;
        // isVisible is the starting state. Awake applies it, so a screen built with false loads
        // active but at alpha 0 and blocks clicks.
        screen.isVisible = visible;
        return gameObject;
    }

    private static IntegrationManager MakeServices()
    {
        GameObject configuration = Make("GameConfiguration");
        // Both scenes call this, so each load gets a GameConfiguration whose Awake resets instance
        // and sets SelectedLevel to 1 if it is not yet saved.
        configuration.AddComponent<GameConfiguration>().Set("audioSource", configuration.AddComponent<AudioSource>()).Set("clip_ButtonClick", new AudioClip { name = "click" });
        // The manager is returned so that GamePlay can give it the loot-box screen.
        return Make("IntegrationManager").AddComponent<IntegrationManager>();
    }

    private static void MainMenu()
    {
        MakeServices();
        // RateUS_Popup reaches the popup through Singleton<UIManager>.Instance, which finds the
        // UIRoot component built below.
        Make("RateUS_Popup").AddComponent<RateUS_Popup>();
        UIManager root = Make("UIRoot").AddComponent<UIManager>();

        // Only the main menu starts visible; the other three screens start hidden.
        GameObject mainMenu = MakeScreen("MainMenu", root, UIScreenType.MainMenu, true);
        UIMainMenu menu = mainMenu.AddComponent<UIMainMenu>().Set("playStoreAccountID", "ExampleStudio");
        foreach (string name in new[] { "RemoveAds", "PrivacyPolicy", "Start", "MoreGames", "RateUs", "Setting", "Quit" })
        {
            // Each field name is btn_ plus the object name: btn_Start holds the button named
            // Start, which "click Start" presses.
            menu.Set("btn_" + name, MakeButton(name, mainMenu));
        }

        GameObject levelSelection = MakeScreen("LevelSelection", root, UIScreenType.LevelSelection, false);
        // levels and img_targets are parallel. Index 0 holds Level1, with levelIndex 1, and its
        // Target1. Each target starts inactive.
        UILevelItem[] levels = new UILevelItem[3];
        GameObject[] targets = new GameObject[3];
        for (int i = 0; i < levels.Length; i++)
        {
            Button level = MakeButton("Level" + (i + 1), levelSelection);
            levels[i] = level.gameObject.AddComponent<UILevelItem>().Set("levelIndex", i + 1);
            targets[i] = Make("Target" + (i + 1), level.gameObject, false);
        }
        levelSelection.AddComponent<UILevelSelection>().Set("btn_Back", MakeButton("Back", levelSelection)).Set("btn_Next", MakeButton("Next", levelSelection))
            .Set("levels", levels).Set("img_targets", targets).Set("spr_UnSelected", MakeSprite("UnSelected")).Set("spr_Selected", MakeSprite("Selected")).Set("spr_Locked", MakeSprite("Locked"));

        GameObject gunSelection = MakeScreen("GunSelection", root, UIScreenType.GunSelection, false);
        gunSelection.AddComponent<WeaponStoreManager2D>().Set("txt_Cash", MakeText("Cash", gunSelection));
        // Both back buttons call the UI root's GoBack.
        MakeButton("GunBack", gunSelection).onClick.AddListener(root.GoBack);
        MakeButton("SettingBack", MakeScreen("SettingScreen", root, UIScreenType.Setting, false)).onClick.AddListener(root.GoBack);

        GameObject popup = Make("Popup", root.gameObject, false);
        // There are two buttons, matching TwoButtonPopup. UIPopup.Show sets buttons[i] for each
        // pair it gets, so it takes at most two pairs.
        Button[] buttons = { MakeButton("PopupButton1", popup), MakeButton("PopupButton2", popup) };
        foreach (Button button in buttons)
        {
            // Each label is a child Text, which UIPopup.Show finds with GetComponentInChildren
            // once the popup is active.
            MakeText(button.name + "Label", button.gameObject);
        }
        popup.AddComponent<UIPopup>().Set("txt_Title", MakeText("PopupTitle", popup)).Set("txt_Description", MakeText("PopupDescription", popup)).Set("buttons", buttons);

        GameObject drawerObject = Make("Drawer");
        ((RectTransform)drawerObject.transform).sizeDelta = new Vector2(300, 0);
        UIDrawer drawer = drawerObject.AddComponent<UIDrawer>();
        MakeButton("Menu", drawerObject).onClick.AddListener(drawer.Show);
        MakeButton("Close", drawerObject).onClick.AddListener(drawer.Dismiss);
        drawer.ButtonToScreenList = new List<NavigationPair>();
        // This makes one button per screen type, four in all: DrawerMainMenu,
        // DrawerLevelSelection, DrawerGunSelection and DrawerSetting.
        foreach (UIScreenType type in System.Enum.GetValues<UIScreenType>())
        {
            drawer.ButtonToScreenList.Add(new NavigationPair { button = MakeButton("Drawer" + type, drawerObject), screen = type });
        }
    }

    private static void MakeLootBox(string name, GiftType gift, GameGifts gifts, string sprite)
    {
        GameObject box = Make(name);
        Animator animator = box.AddComponent<Animator>();
        // The Animator starts disabled, so Show lists animator=off until a script enables it.
        animator.enabled = false;
        // gifts is a public field, so it is assigned after the chained Set calls that fill the
        // private ones.
        box.AddComponent<LootBoxController>().Set("gift", gift).Set("spr_gift", MakeSprite(sprite)).Set("anim_Box", animator).gifts = gifts;
        Make(name + "Particles", box).AddComponent<ParticleSystem>();
    }

    private static void GamePlay()
    {
        IntegrationManager integration = MakeServices();
        GameObject player = Make("Player");
        // The tag and the Collider make this the object whose Collider the enter and exit commands
        // pass.
        player.tag = "Player";
        player.AddComponent<Collider>();
        MakeLootBox("LootBox1", GiftType.DigitalCurrency, new GameGifts { digitalCurrency = new GameCurrency { gameCurrencyKey = GameConfiguration.gameCashKey, min_CurrenyLimit = 100, max_CurrencyLimit = 101 } }, "Cash");
        MakeLootBox("LootBox2", GiftType.GameGrenade, new GameGifts { grenade = new GameGrenade { gameGrenadeKey = "Grenades", min_GrenadeLimit = 2, max_GrenadeLimit = 3 } }, "Grenade");
        Make("Pickup").AddComponent<RotateBehaviour>().RotationAmount = new Vector3(0, 90, 0);
        BulletMovement bullet = Make("Bullet").AddComponent<BulletMovement>();
        bullet.speed = 10;
        // A yaw of 90 gives transform.forward (1, 0, 0) by the engine's formula: sin 90 · cos 0,
        // -sin 0, cos 90 · cos 0.
        bullet.transform.eulerAngles = new Vector3(0, 90, 0);

        GameObject hud = Make("HUD");
        // OpenBox starts inactive, so "click OpenBox" fails until a script activates it.
        Button openBox = MakeButton("OpenBox", hud, false);
        Button pause = MakeButton("Pause", hud);

        // SetScreens expects the panels at child 0 and at its child 0.
        GameObject lootBoxScreen = Make("LootBoxScreen");
        // Panels, Window and the three panels all start inactive, so the loot-box screen shows
        // nothing until scripts activate them.
        GameObject window = Make("Window", Make("Panels", lootBoxScreen, false), false);
        GameObject watchVideo = Make("WatchVideoPanel", window, false);
        GameObject collectReward = Make("CollectRewardPanel", window, false);
        GameObject noVideo = Make("NoVideoPanel", window, false);
        // The inner Set returns the LootBoxScreen, and integration.Set stores it in the manager's
        // serialized field. btn_OpenBox is the HUD button from above, not a child of this screen.
        integration.Set("lootBoxScreen", lootBoxScreen.AddComponent<LootBoxScreen>().Set("btn_OpenBox", openBox)
            .Set("btn_WatchVideo", MakeButton("WatchVideo", watchVideo)).Set("btn_Cancel", MakeButton("Cancel", window))
            .Set("btn_CollectReward", MakeButton("CollectReward", collectReward)).Set("btn_OK", MakeButton("OK", noVideo))
            .Set("img_Prize", Make("Prize", collectReward).AddComponent<Image>())
            .Set("pnl_WatchVideo", watchVideo).Set("pnl_CollectReward", collectReward).Set("pnl_NoVideo", noVideo));

        GameObject topBar = Make("TopBar");
        topBar.AddComponent<UITopBar>();
        // Loading starts inactive, and the pause and end screens share this one UILoading.
        GameObject loadingObject = Make("Loading", null, false);
        UILoading loading = loadingObject.AddComponent<UILoading>().Set("slider_Loading", Make("LoadingBar", loadingObject).AddComponent<Slider>());
        loading.Topbar = topBar;

        GameObject pauseScreen = Make("PauseScreen", null, false);
        pauseScreen.AddComponent<UIPauseScreen>().Set("loading", loading).Set("btn_Resume", MakeButton("Resume", pauseScreen))
            .Set("btn_Home", MakeButton("PauseHome", pauseScreen)).Set("btn_Restart", MakeButton("PauseRestart", pauseScreen));
        // Pause only activates the screen. UIPauseScreen's OnEnable then sets Time.timeScale to 0,
        // so every later frame has deltaTime 0.
        pause.onClick.AddListener(() => pauseScreen.SetActive(true));

        GameObject endScreen = Make("EndScreen", null, false);
        // EndNext fills both btn_Next and the button field below, so both refer to one object.
        Button next = MakeButton("EndNext", endScreen);
        UIGameEndScreen end = endScreen.AddComponent<UIGameEndScreen>().Set("loading", loading).Set("screenTittle", Make("EndTitle", endScreen).AddComponent<Image>())
            .Set("btn_Restart", MakeButton("EndRestart", endScreen)).Set("btn_Home", MakeButton("EndHome", endScreen)).Set("btn_Next", next).Set("button", next.gameObject)
            .Set("valueLevelReward", MakeText("Reward", endScreen)).Set("valueTotalKills", MakeText("Kills", endScreen))
            .Set("valueHeadshotsKills", MakeText("Headshots", endScreen)).Set("valueTotal", MakeText("Total", endScreen));
        MakeButton("EndWatchVideo", endScreen).onClick.AddListener(end.WatchVideo);
    }
}
