/*
 * Drives the game's menus, ads and store through their button handlers and checks the results in
 * the saved PlayerPrefs, the time scale, the active scene index and the ad and URL records. Each
 * test starts a level with Play or builds a menu object, presses handlers in the order a player
 * would, and advances the engine with Engine.Frame wherever a scene load or Start has to run. Ads
 * and purchases are steered through Advertisement.nextResult, Advertisement.adAvailable and
 * UnityPurchasing.storeTakesPayment. Assertions then read Advertisement.shown and
 * Application.openedURLs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Fresh
{
    static int Scene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    /// <summary>
    /// SceneManager.LoadScene only takes effect on the next frame, so the helper advances one frame
    /// before callers read the build index.
    /// </summary>
    static void LoadScene(int index)
    {
        SceneManager.LoadScene(index);
        Engine.Frame();
    }

    [Fact]
    public void OptionsPauseAndShowTheSavedSettingsAndBackToGameResumes()
    {
        // A saved music value of 1 means muted, so the options menu must show spriteMusicOFF while
        // the unset sound key still shows spriteSoundON.
        PlayerPrefs.SetInt("music", 1);
        Level level = Play();
        level.hud.PrzyciskOptions();
        Assert.True(level.hud.smallMenu.enabled && level.hud.btnSkipLevelSmallMenu.enabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(level.hud.spriteMusicOFF, level.hud.btnMusicON.image.sprite);
        Assert.Equal(level.hud.spriteSoundON, level.hud.btnSoundON.image.sprite);
        // Help is opened first so that PrzyciskBackToGame is shown to close the help panel as well
        // as the small menu.
        level.hud.PrzyciskHelp();
        level.hud.PrzyciskBackToGame();
        Assert.False(level.hud.smallMenu.enabled || level.hud.Help.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoundAndMusicSwitchesAreSavedAndAppliedAtTheNextStart()
    {
        Level level = Play();
        level.hud.PrzyciskSoundON();
        level.hud.PrzyciskMusicON();
        // The product is 1 only if both keys are 1, so one assertion checks that both switches
        // were saved as off.
        Assert.Equal(1, PlayerPrefs.GetInt("sound") * PlayerPrefs.GetInt("music"));
        Assert.True(level.sound.mute && level.music.mute && level.endMusicFailed.mute);
        Assert.Equal(level.hud.spriteSoundOFF, level.hud.btnSoundON.image.sprite);
        // Replaying and playing again builds a new Level, which proves the mute state is read back
        // from PlayerPrefs at start rather than kept on the old objects.
        level.hud.PrzyciskLReplay();
        Engine.Frame();
        Level next = Play();
        Assert.True(next.sound.mute && next.music.mute && next.endMusicFailed.mute);
        // Pressing the music switch a second time flips the key back to 0 and unmutes both music
        // sources, while sound stays muted.
        next.hud.PrzyciskMusicON();
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.False(next.music.mute || next.endMusicFailed.mute);
        Assert.Equal(next.hud.spriteMusicON, next.hud.btnMusicON.image.sprite);
    }

    [Fact]
    public void LevelChangesLoadTheirScenesResumeAndEveryFourthShowsAnAd()
    {
        // Scene 3 is loaded first so that a replay can be told apart from a load of scene 0 or 1.
        LoadScene(3);
        Level level = Play();
        level.hud.PrzyciskOptions();
        // Replay is pressed from the open options menu, where time is paused, so the time scale
        // check proves the replay resumes the game.
        level.hud.PrzyciskLReplay();
        Engine.Frame();
        Assert.Equal(3, Scene());
        Assert.Equal(1f, Time.timeScale);
        Play().hud.PrzyciskLevelSelect();
        Engine.Frame();
        Assert.Equal(0, Scene());
        Play().hud.PrzyciskNextLevel();
        Engine.Frame();
        Assert.Equal(1, Scene());
        // Replay, level select and next level leave LicznikReklam at 3 with no ad shown. The
        // fourth change below resets it to 0 and shows exactly one ad.
        Assert.Equal(3, PlayerPrefs.GetInt("LicznikReklam"));
        Assert.Equal(0, Advertisement.shown);
        Play().hud.PrzyciskNextLevel();
        Assert.Equal(0, PlayerPrefs.GetInt("LicznikReklam"));
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void FullVersionCountsNoAdsAndHidesTheSkipLevelButton()
    {
        PlayerPrefs.SetInt("FullVersion", 1);
        // The counter starts at 3, one below the ad point, so a free version would show an ad on
        // the next level; with FullVersion set it must stay at 3.
        PlayerPrefs.SetInt("LicznikReklam", 3);
        Level level = Play();
        level.hud.PrzyciskOptions();
        Assert.False(level.hud.btnSkipLevelSmallMenu.enabled || level.hud.SkipLevelSmallMenuBtn.enabled);
        level.hud.PrzyciskNextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("LicznikReklam"));
        Assert.Equal(0, Advertisement.shown);
    }

    [Theory]
    [InlineData(0, 1, false, true)]
    [InlineData(1, 0, true, false)]
    [InlineData(1, 1, false, false)]
    public void CompletedPanelOffersTheAdThatFits(int fullVersion, int superJump, bool adJump, bool adWater)
    {
        PlayerPrefs.SetInt("FullVersion", fullVersion);
        PlayerPrefs.SetInt("SuperJump", superJump);
        Level level = Play();
        // The completed panel is reached by collecting and then touching the end object, with one
        // frame for the panel to update.
        Collect(level);
        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        Assert.Equal(adJump, level.hud.AdJump.enabled);
        Assert.Equal(adWater, level.hud.AdWater.enabled);
    }

    [Fact]
    public void HelpPanelToggles()
    {
        Level level = Play();
        level.hud.PrzyciskHelp();
        Assert.True(level.hud.Help.enabled);
        level.hud.PrzyciskHelp();
        Assert.False(level.hud.Help.enabled);
    }

    [Fact]
    public void ShareButtonsOpenTheSocialAndStorePages()
    {
        // The expected list follows the order of the three button presses: the HUD share first,
        // then the game-over menu's two buttons.
        Play().hud.btnFacebook();
        MenuGameOver over = Level.Wire(Level.Make("GameOverMenu").AddComponent<MenuGameOver>());
        over.btnFacebook();
        over.btnGooglePlay();
        Assert.Equal(new[] { "https://social.example/game-page", "https://www.facebook.com/example.game",
            "https://play.google.com/store/apps/details?id=com.example.app" }, Application.openedURLs);
    }

    [Fact]
    public void TipPausesTheLevelUntilPlayIsPressed()
    {
        // Level.Build is used instead of Play so the tip menu is not dismissed; after ten frames
        // it must be up and the game paused.
        Level level = Level.Build(1);
        Engine.Frame(10);
        Assert.True(level.tip.MenuTip.enabled);
        Assert.Equal(0f, Time.timeScale);
        level.tip.PrzyciskPlayTip();
        Assert.False(level.tip.MenuTip.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    static MenuGameOver GameOverScene()
    {
        // The game-over menu looks up its audio by the Sound and Music tags, so both tagged
        // sources must exist before its first frame.
        Level.Make("Sound", "Sound").AddComponent<AudioSource>();
        Level.Make("Music", "Music").AddComponent<AudioSource>();
        MenuGameOver menu = Level.Wire(Level.Make("GameOverMenu").AddComponent<MenuGameOver>());
        Engine.Frame();
        return menu;
    }

    [Fact]
    public void GameOverMenuPausesMutesFromSettingsAndItsButtonsLoadAndResume()
    {
        PlayerPrefs.SetInt("music", 1);
        LoadScene(5);
        MenuGameOver menu = GameOverScene();
        Assert.Equal(0f, Time.timeScale);
        // With music saved as 1 only the Music-tagged source is muted; the Sound source stays
        // audible.
        Assert.True(GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().mute);
        Assert.False(GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>().mute);
        menu.PrzyciskLReplay();
        Engine.Frame();
        Assert.Equal(5, Scene());
        Assert.Equal(1f, Time.timeScale);
        // A second menu is built because the replay reloaded scene 5 and the first menu belongs to
        // the old scene.
        GameOverScene().PrzyciskLevelSelect();
        Engine.Frame();
        Assert.Equal(0, Scene());
    }

    /// <summary>
    /// Starts from scene 1 so that an ad which moves to the next level lands in scene 2 and unlocks
    /// Unlock2.
    /// </summary>
    static AdManager Ads(out Level level)
    {
        LoadScene(1);
        level = Play();
        AdManager ads = Level.Make("AdManager").AddComponent<AdManager>();
        Engine.Frame();
        return ads;
    }

    [Fact]
    public void FinishedSuperJumpAdSavesSuperJumpAndResetsTheAdCount()
    {
        // A starting count of 2 shows that a finished ShowAd resets LicznikReklam to 0.
        PlayerPrefs.SetInt("LicznikReklam", 2);
        Ads(out Level level).ShowAd();
        Assert.Equal("YOUR_GAME_ID", Advertisement.gameId);
        Assert.Equal(1, PlayerPrefs.GetInt("SuperJump"));
        Assert.Equal(0, PlayerPrefs.GetInt("LicznikReklam"));
    }

    [Fact]
    public void FinishedJumpAdAlsoLoadsTheNextLevelAndResumes()
    {
        AdManager ads = Ads(out Level level);
        // The options menu pauses time first, so the final time scale of 1 proves the finished
        // jump ad resumes play.
        level.hud.PrzyciskOptions();
        ads.ShowAdJump();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("SuperJump"));
        Assert.Equal(2, Scene());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FinishedSkipAdUnlocksAndLoadsTheNextLevel()
    {
        Ads(out Level level).ShowAdSkip();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock2"));
        Assert.Equal(2, Scene());
    }

    [Fact]
    public void SkippedAdGivesNothingAFailedOneFallsBackToAPlainAdAndNoAdShowsNothing()
    {
        AdManager ads = Ads(out Level level);
        // A skipped skip-ad must neither unlock level 2 nor leave scene 1.
        Advertisement.nextResult = ShowResult.Skipped;
        ads.ShowAdSkip();
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Unlock2"));
        Assert.Equal(1, Scene());
        Advertisement.nextResult = ShowResult.Failed;
        ads.ShowAd();
        Assert.Equal(1, PlayerPrefs.GetInt("SuperJump"));
        // Three shows are counted: the skipped skip-ad, the failed ShowAd and its plain fallback.
        // The fallback run is also what leaves SuperJump at 1.
        Assert.Equal(3, Advertisement.shown);
        // With no ad available, ShowAdSkip must not add to the count or change scene.
        Advertisement.adAvailable = false;
        ads.ShowAdSkip();
        Engine.Frame();
        Assert.Equal(3, Advertisement.shown);
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void PurchasesAreDeclinedUnlessTheStoreTakesPayment()
    {
        IAPManager store = Level.Make("IAPManager").AddComponent<IAPManager>();
        Engine.Frame();
        store.BuyNoAds();
        store.BuySuperJump();
        Assert.Equal(0, PlayerPrefs.GetInt("FullVersion") + PlayerPrefs.GetInt("SuperJump"));
        // Both purchases are refused while the store takes no payment, each logging one
        // PaymentDeclined line and saving nothing.
        Assert.Equal(2, Debug.logs.Count(l => l.Contains("PaymentDeclined")));
        UnityPurchasing.storeTakesPayment = true;
        store.BuyNoAds();
        // Buying no-ads sets only FullVersion; SuperJump needs its own purchase.
        Assert.Equal(1, PlayerPrefs.GetInt("FullVersion"));
        Assert.Equal(0, PlayerPrefs.GetInt("SuperJump"));
        store.BuySuperJump();
        Assert.Equal(1, PlayerPrefs.GetInt("SuperJump"));
    }
}
