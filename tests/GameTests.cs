/*
 * Runs the MainMenu and GamePlay scenes through Host and checks what the player would see: screen
 * visibility, sprites, texts, saved PlayerPrefs values, analytics events and console log lines.
 * The constructor clears the static state that every test shares, and the assembly attribute stops
 * tests from running in parallel, since they would otherwise reset or read one another's prefs,
 * time scale and logs mid-run. Each helper finds an object by name with Host.Find and reads a
 * single component value from it.
 */
using System;
using System.IO;
using Services;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh install and drives the example's scenes with typed commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console during one test, so assertions can search for log
    /// lines such as "[Sound] click" or "[Quit]".
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test: time scale
    /// is restored after pause tests, video readiness after the no-video test, and the analytics
    /// list is emptied because several tests compare the exact event sequence.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        RewardedVideo.ready = true;
        Analytics.events.Clear();
        Console.SetOut(output);
    }

    /// <summary>
    /// Commands run one after another, so a "wait" advances time only between the command before it
    /// and the command after it.
    /// </summary>
    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>
    /// A screen counts as shown only when its CanvasGroup alpha is exactly 1, not when its object
    /// is merely active.
    /// </summary>
    private static bool Visible(string screen) => Host.Find(screen).GetComponent<CanvasGroup>().alpha == 1;
    /// <summary>
    /// Uses activeInHierarchy, so a child under an inactive parent reads as inactive even if its
    /// own flag is set.
    /// </summary>
    private static bool Active(string name) => Host.Find(name).activeInHierarchy;
    private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;
    private static string Sprite(string name) => Host.Find(name).GetComponent<Image>().sprite.name;
    private static bool Interactable(string name) => Host.Find(name).GetComponent<Button>().interactable;
    private static Transform Transform(string name) => Host.Find(name).transform;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a 0 here can also mean the value was
    /// never saved.
    /// </summary>
    private static int Saved(string key) => PlayerPrefs.GetInt(key);

    [Fact]
    public void StartOpensTheLevelGridWithLevelOneUnlockedAndSelected()
    {
        Host.Load("MainMenu");
        Run("click Start");
        Assert.True(Visible("LevelSelection"));
        Assert.False(Visible("MainMenu"));
        Assert.Equal("Selected", Sprite("Level1"));
        Assert.True(Interactable("Level1"));
        Assert.False(Interactable("Level2") || Interactable("Level3"));
        Assert.Equal("Locked", Sprite("Level2"));
        Assert.Contains("[Sound] click", output.ToString());
    }

    [Fact]
    public void LevelSelectionMarksAnUnlockedLevelAndNextSavesIt()
    {
        // Storing 1 under levelKey plus 2 unlocks level two only; level three stays locked, so
        // clicking Level3 neither shows Target3 nor changes the selection.
        PlayerPrefs.SetInt(GameConfiguration.levelKey + 2, 1);
        PlayerPrefs.SetInt(GameConfiguration.gameCashKey, 250);
        Host.Load("MainMenu");
        Run("click Start", "click Level3", "click Level2");
        Assert.False(Active("Target3"));
        Assert.True(Active("Target2"));
        Assert.Equal("Selected", Sprite("Level2"));
        Assert.Equal("UnSelected", Sprite("Level1"));
        Assert.Equal("Locked", Sprite("Level3"));
        // The value is 1 rather than the GetInt default of 0, so level one is already stored as
        // selected; clicking Level2 only marks it, and Next writes 2.
        Assert.Equal(1, Saved(GameConfiguration.selectedLevelKey));
        Run("click Next");
        Assert.Equal(2, Saved(GameConfiguration.selectedLevelKey));
        Assert.True(Visible("GunSelection"));
        Assert.Equal("250", Text("Cash"));
        Run("click GunBack", "click Back");
        Assert.True(Visible("MainMenu"));
    }

    [Fact]
    public void MainMenuPopupsOpenPagesQuitAndClose()
    {
        Host.Load("MainMenu");
        Run("click PrivacyPolicy");
        Assert.Equal("PRIVACY POLICY", Text("PopupTitle"));
        Assert.Equal("CANCEL", Text("PopupButton2Label"));
        Run("click PopupButton1");
        Assert.Contains("[OpenURL] https://privacy-policy.example/home", output.ToString());
        Assert.False(Active("Popup"));
        Run("click PrivacyPolicy", "click PopupButton2");
        Assert.False(Active("Popup"));
        Run("click MoreGames", "click PopupButton1");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=ExampleStudio", output.ToString());
        // The quit event is logged when the popup opens, before either button is pressed.
        Run("click Quit");
        Assert.Contains("MAIN_MENU_TO_QUIT 0", Analytics.events);
        Run("click PopupButton2");
        Assert.False(Active("Popup"));
        Assert.DoesNotContain("[Quit]", output.ToString());
        // Cancelling the first quit popup printed no "[Quit]", so only confirming with the first
        // button ends the game.
        Run("click Quit", "click PopupButton1");
        Assert.Contains("[Quit]", output.ToString());
        // Each Show replaces the earlier actions.
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("privacy-policy"));
    }

    [Fact]
    public void SettingsOpensAndLogsItsEvent()
    {
        Host.Load("MainMenu");
        Run("click Setting");
        Assert.True(Visible("SettingScreen"));
        Assert.Equal(new[] { "MAIN_MENU_TO_SETTING_VISIT 0" }, Analytics.events);
    }

    [Fact]
    public void RateUsOpensTheStorePageOrCloses()
    {
        Host.Load("MainMenu");
        Run("click RateUs");
        Assert.Equal("RATE", Text("PopupButton1Label"));
        Run("click PopupButton1");
        Assert.Contains("[OpenURL] market://details?id=" + Application.identifier, output.ToString());
        Assert.False(Active("Popup"));
        Run("click RateUs", "click PopupButton2");
        Assert.False(Active("Popup"));
    }

    [Fact]
    public void RemoveAdsAsksTheStoreAndGrantsNothingUnpaid()
    {
        Host.Load("MainMenu");
        Run("click RemoveAds");
        // The store reports the purchase as unpaid, so no remove_ads key may appear in the prefs.
        Assert.Contains("[Store] remove_ads asked: unpaid", output.ToString());
        Assert.False(PlayerPrefs.HasKey("remove_ads"));
    }

    [Fact]
    public void NavigationKeepsABackHistory()
    {
        Host.Load("MainMenu");
        Run("click Start", "click Next", "click GunBack");
        Assert.True(Visible("LevelSelection"));
        Run("click Back");
        Assert.True(Visible("MainMenu"));
        // Re-entering the same screen is not recorded, and Back with no history does nothing.
        Run("click DrawerSetting", "click DrawerSetting", "click SettingBack");
        Assert.True(Visible("MainMenu"));
        Singleton<UIManager>.Instance.GoBack();
        Assert.True(Visible("MainMenu"));
    }

    [Fact]
    public void DrawerSlidesToItsWidthAndBackThenStops()
    {
        Host.Load("MainMenu");
        RectTransform drawer = (RectTransform)Transform("Drawer");
        // Worked case: the drawer opens to 300, so 0.1 s in it must lie strictly between the ends,
        // and after 1.1 s in total it rests at exactly 300.
        Run("click Menu", "wait 0.1");
        Assert.InRange(drawer.anchoredPosition.x, 1, 299);
        Run("wait 1");
        Assert.Equal(300, drawer.anchoredPosition.x);
        // Closing takes it back to 0 within 1.2 s, after which drawer buttons still open their
        // screens.
        Run("click Close", "wait 1.2");
        Assert.Equal(0, drawer.anchoredPosition.x);
        Run("click DrawerGunSelection");
        Assert.True(Visible("GunSelection"));
    }

    [Fact]
    public void EndScreenAddsEarningsAndItsButtonsLoadScenes()
    {
        PlayerPrefs.SetInt(GameConfiguration.gameCashKey, 30);
        Host.Load("GamePlay");
        Run("end won 500 12 3");
        // Starting cash is 30, and the saved total becomes 800, that is 30 plus the shown total of
        // 770, so the total, not the 500 reward alone, is what gets added.
        Assert.Equal(new[] { "500", "12", "3", "770" }, new[] { Text("Reward"), Text("Kills"), Text("Headshots"), Text("Total") });
        Assert.Equal(800, Saved(GameConfiguration.gameCashKey));
        // The 1.2 s wait covers the one-second loading delay before the scene reloads.
        Run("click EndRestart", "wait 1.2");
        Assert.False(Active("EndScreen"));
        Run("end won 0 0 0", "click EndNext", "wait 1.2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Host.Load("GamePlay");
        Run("end won 0 0 0", "click EndHome", "wait 1.2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "REPLAY 0", "NEXT_LEVEL 0", "GO_TO_MAIN_MENU 0" }, Analytics.events);
    }

    [Fact]
    public void FailedLevelHidesItsButton()
    {
        Host.Load("GamePlay");
        Run("end lost 100 0 0");
        Assert.Equal("LevelFailed", Sprite("EndTitle"));
        Assert.False(Active("EndNext"));
        Assert.True(Active("EndHome"));
    }

    [Fact]
    public void PauseStopsGameTimeUntilResumeAndHomeStillLoads()
    {
        Host.Load("GamePlay");
        Run("click Pause");
        // While paused, one second of waiting must leave the bullet at the same x, so movement
        // follows game time.
        float x = Transform("Bullet").position.x;
        Run("wait 1");
        Assert.Equal(x, Transform("Bullet").position.x);
        Run("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseScreen"));
        Run("click Pause", "click PauseHome", "wait 1.2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingHidesTheTopBarWaitsASecondThenFollowsProgress()
    {
        Host.Load("GamePlay");
        Run("end won 0 0 0", "click EndHome");
        Assert.False(Active("TopBar"));
        // At 0.9 s the bar is still 0, because loading starts only after one second; at 1.0 s it
        // shows partial progress while GamePlay is still the active scene, and 0.1 s later
        // MainMenu takes over.
        Run("wait 0.9");
        Assert.Equal(0, Host.Find("LoadingBar").GetComponent<Slider>().value);
        Run("wait 0.1");
        Assert.InRange(Host.Find("LoadingBar").GetComponent<Slider>().value, 0.1f, 0.9f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Run("wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LootBoxGivesItsGiftAfterTheVideoOnce()
    {
        Host.Load("GamePlay");
        Run("enter LootBox1", "click OpenBox");
        Assert.True(Active("WatchVideoPanel"));
        Run("click WatchVideo");
        Assert.Equal("Cash", Sprite("Prize"));
        Run("click CollectReward");
        // Cash starts from the cleared prefs at 0, so the first box's gift adds exactly 100.
        Assert.Equal(100, Saved(GameConfiguration.gameCashKey));
        Assert.True(Host.Find("LootBox1").GetComponent<Animator>().enabled);
        Assert.False(Active("LootBox1Particles") || Active("LootBoxScreen"));
        Run("exit LootBox1");
        Assert.False(Active("OpenBox"));
        // Once the box has been collected, entering it again never brings back the OpenBox button,
        // so each box pays out only once.
        Run("enter LootBox1");
        Assert.False(Active("OpenBox"));
    }

    [Fact]
    public void LootBoxCancelThenReopenAndTheNoVideoPanel()
    {
        Host.Load("GamePlay");
        Run("enter LootBox2", "click OpenBox", "click Cancel");
        Assert.False(Active("LootBoxScreen"));
        // Cancelling does not use up the box: after re-entering, the second box still pays out its
        // gift of 2 grenades.
        Run("exit LootBox2", "enter LootBox2", "click OpenBox", "click WatchVideo", "click CollectReward");
        Assert.Equal(2, Saved("Grenades"));
        RewardedVideo.ready = false;
        // With no video ready, the no-video panel replaces both the watch panel and the Cancel
        // button, and OK closes the whole panel group.
        Run("enter LootBox1", "click OpenBox");
        Assert.True(Active("NoVideoPanel"));
        Assert.False(Active("WatchVideoPanel") || Active("Cancel"));
        Run("click OK");
        Assert.False(Active("Panels"));
        RewardedVideo.ready = true;
        // After video readiness returns, re-entering shows Cancel again, so the panel choice is
        // made on each opening and not kept from the last one.
        Run("exit LootBox1", "enter LootBox1", "click OpenBox");
        Assert.True(Active("Cancel"));
    }

    [Fact]
    public void RotateBehaviourTurnsInGameTime()
    {
        Host.Load("GamePlay");
        float y = Transform("Pickup").eulerAngles.y;
        Run("wait 1");
        // The pickup turns 90 degrees for each second of game time, compared to two decimal
        // places.
        Assert.Equal(y + 90, Transform("Pickup").eulerAngles.y, 2);
    }

    [Fact]
    public void BulletMovesForwardAtItsSpeed()
    {
        Host.Load("GamePlay");
        Vector3 start = Transform("Bullet").position;
        Run("wait 1");
        // The bullet covers 10 units per second along x, and its z stays at 0, so it moves only
        // along that axis.
        Assert.Equal(start.x + 10, Transform("Bullet").position.x, 2);
        Assert.Equal(0, Transform("Bullet").position.z, 2);
    }

    [Fact]
    public void WatchVideoOnTheEndScreenPlaysARewardedVideo()
    {
        Host.Load("GamePlay");
        Run("end won 0 0 0", "click EndWatchVideo");
        // The end screen's video button only prints the play line and is not checked for any
        // reward.
        Assert.Contains("[Video] rewarded video plays", output.ToString());
    }
}
