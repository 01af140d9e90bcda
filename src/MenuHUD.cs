/*
 * Drives the in-level HUD, which covers water-drop icons, pause and options menus, the
 * level-completed and level-failed panels, audio mute toggles and interstitial ads. Start caches
 * the GameMaster, the level-end ScoreLevel1 and four tagged AudioSources, hides every overlay and
 * applies the saved mute settings. Each frame, Update polls GameMaster flags and switches panels,
 * stars and ad offers to match, pausing time once the level ends. The public Przycisk methods are
 * button handlers that change panels, time scale, PlayerPrefs or the scene, and the scene-changing
 * ones first call WyswietlReklame to count toward an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class MenuHUD : MonoBehaviour {
    public Canvas hudMenu;
    public Canvas smallMenu;
    public Canvas LevelCompleted;
    public Canvas LevelFailed;
    public Canvas loading;
    public Canvas Help;
    public Canvas AdJump;
    public Canvas AdWater;
    public Canvas AdSkip;
    public Button btnOptions;
    public Button btnBackToGame;
    public Button btnReplay;
    public Button btnLevelSelect;
    public Button btnNextLevel;
    public Button btnMusicON;
    public Button btnSoundON;
    public Button btnHelp;
    public Button btnShareFb;
    public Button btnAdJump;
    public Button btnSkipLevel;
    public Button btnSkipLevelSmallMenu;
    public Image StarImage1;
    public Image StarImage2;
    public Image StarImage3;
    public Image Drop1;
    public Image Drop2;
    public Image Drop3;
    public Image SkipLevelSmallMenuBtn;
    public Text GO;
    public Image HiScoreImage;


    /// <summary>
    /// Both flags mirror PlayerPrefs, where 1 means muted and 0 (the default when no key exists)
    /// means audible.
    /// </summary>
    private int sound;
    private int music;
    private AudioSource GameSound;
    private AudioSource GameMusic;
    private AudioSource EndMusicCompleted;
    private AudioSource EndMusicFailed;
    public Sprite spriteMusicOFF;
    public Sprite spriteMusicON;
    public Sprite spriteSoundOFF;
    public Sprite spriteSoundON;
    private GameMaster gm;
    public AudioClip LevelCompletedMusic;
    public AudioClip LevelFailedMusic;
    private ScoreLevel1 end;
    public Text LevelNumber;
    public Text LevelNumberComp;
    public Text LevelNumberFail;

    /// <summary>
    /// Holds the last value read from the persisted LicznikReklam ad counter; it is rewritten on
    /// every WyswietlReklame call in the non-full version.
    /// </summary>
    public int Licznik;



    void Start()
    {
        // Keeps the screen awake during play, since a touch-free stretch of gameplay would
        // otherwise let the device dim and lock.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        hudMenu = hudMenu.GetComponent<Canvas>();
        smallMenu = smallMenu.GetComponent<Canvas>();
        LevelCompleted = LevelCompleted.GetComponent<Canvas>();
        loading = loading.GetComponent<Canvas>();

        // These tag lookups throw if any tagged object is missing from the scene, so every level
        // scene must contain all six tags.
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        end = GameObject.FindGameObjectWithTag("LevelEnd").GetComponent<ScoreLevel1>();

        GameSound = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        GameMusic = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        EndMusicCompleted = GameObject.FindGameObjectWithTag("EndMusicCompleted").GetComponent<AudioSource>();
        EndMusicFailed = GameObject.FindGameObjectWithTag("EndMusicFailed").GetComponent<AudioSource>();

        hudMenu.enabled = true;
        Drop1.enabled = false;
        Drop2.enabled = false;
        Drop3.enabled = false;
        GO.enabled = false;
        smallMenu.enabled = false;
        LevelCompleted.enabled = false;
        LevelFailed.enabled = false;
        loading.enabled = false;
        Help.enabled = false;

        
        // Restores normal time, because the previous scene may have left timeScale at 0 from a
        // pause or end panel, and timeScale persists across scene loads.
        Time.timeScale = 1;

        // The stored value inverts the usual sense: music == 1 mutes the gameplay music and both
        // end-of-level sources.
        music = PlayerPrefs.GetInt("music", 0);
        sound = PlayerPrefs.GetInt("sound", 0);
        if (music == 1) {
            GameMusic.mute = true;
            EndMusicCompleted.mute = true;
            EndMusicFailed.mute = true;
        }
        if (sound == 1)
        {
            GameSound.mute = true;

        }

        // The same level number is padded with spaces and copied into the HUD, completed and
        // failed labels.
        LevelNumber.text = " " + end.levelNumber + " ";
        LevelNumberComp.text = " " + end.levelNumber + " ";
        LevelNumberFail.text = " " + end.levelNumber + " ";

        Advertisement.Initialize("YOUR_ADS_GAME_ID", true);

    }
    void Update() {
        // Drop icons are only ever turned on here, never off, so an icon stays lit once it has
        // been shown during the level.
        if (gm.waterDrop == 3){
            Drop3.enabled = true;
            // On level 27, three drops are not enough to show GO; gm.gameover must also be set.
            if(end.levelNumber == 27)
            {
                if (gm.gameover)
                {
                    GO.enabled = true;
                }
            }
            else
            {
                GO.enabled = true;

            }
        }
        else if(gm.waterDrop == 2)
        {
            Drop1.enabled = true;
            Drop2.enabled = true;
        }
        else if (gm.waterDrop == 1)
        {
            Drop1.enabled = true;
        }



            // Both the finish and dead checks run every frame while their flag is set, so the
            // panel setup repeats each frame; timeScale 0 does not stop Update. The end clip
            // plays only on the frame its panel is first shown.
            if (gm.finish)
        {
            // The completion clip plays through GameSound, so it obeys the sound setting rather
            // than the music setting, even though EndMusicCompleted is unmuted below.
            if (!LevelCompleted.enabled)
            {
                GameSound.PlayOneShot(LevelCompletedMusic);
            }
            LevelCompleted.enabled = true;
            LevelFailed.enabled = false;
            GameMusic.mute = true;
            EndMusicCompleted.mute = false;

            loading.enabled = false;
            Time.timeScale = 0;
            btnOptions.enabled = false;
            StarImage1.enabled = false;
            StarImage2.enabled = false;
            StarImage3.enabled = false;
            HiScoreImage.enabled = false;
            // Stars start hidden above, and each tier then lights a prefix of the images; for
            // example, stars == 2 shows images 1 and 2, while 0 or any value outside 1 to 3 leaves
            // all three hidden.
            if (gm.stars == 1)
            {
                StarImage1.enabled = true;
            }
            if (gm.stars == 2)
            {
                StarImage2.enabled = true;
                StarImage1.enabled = true;
            }
            if (gm.stars == 3)
            {
                StarImage3.enabled = true;
                StarImage2.enabled = true;
                StarImage1.enabled = true;
            }
            if (gm.HiScore)
            {
                HiScoreImage.enabled = true;
            }

            // Wyświetlenie i chowanie reklam
            if (gm.FullVersion == 1)
            {
                AdWater.enabled = false;
                if (gm.SuperJump == 1)
                {
                    AdJump.enabled = false;
                }
                else
                {
                    AdJump.enabled = true;
                }
            }
            else
            {
                if (gm.SuperJump == 1)
                {
                    AdJump.enabled = false;
                    AdWater.enabled = true;
                }
                else
                {
                    AdJump.enabled = true;
                    AdWater.enabled = false;
                }
            }
        }
        // This check runs after the finish block, so if both flags are set on the same frame, the
        // failed panel is what remains visible.
        if (gm.dead)
        {
            if (!LevelFailed.enabled)
            {
                // The failure clip plays through EndMusicFailed at 0.3 volume, so it is silenced
                // when the music setting has muted that source.
                EndMusicFailed.PlayOneShot(LevelFailedMusic, 0.3f);
            }
            LevelCompleted.enabled = false;
            LevelFailed.enabled = true;
            GameMusic.mute = true;
        
            loading.enabled = false;
            Time.timeScale = 0;
            btnOptions.enabled = false;

            if (gm.FullVersion == 1)
            {
                AdSkip.enabled = false;
            }
            else
            {
                AdSkip.enabled = true;

            }
                

        }

    
}

/// <summary>
/// Opens the pause menu and freezes time. The skip-level button and its image appear only when
/// gm.FullVersion is not 1, and the music and sound sprites are refreshed from the cached flags so
/// they match the saved settings.
/// </summary>
public void PrzyciskOptions()
    {

        smallMenu.enabled = true;

        if (gm.FullVersion == 1)
        {
            btnSkipLevelSmallMenu.enabled = false;
            SkipLevelSmallMenuBtn.enabled = false;
        }
        else
        {
            btnSkipLevelSmallMenu.enabled = true;
            SkipLevelSmallMenuBtn.enabled = true;
        }
        btnOptions.enabled = false;
        if (music == 1){
            btnMusicON.image.sprite = spriteMusicOFF;
        }
        else{
            btnMusicON.image.sprite = spriteMusicON;
        }
        if (sound == 1){
            btnSoundON.image.sprite = spriteSoundOFF;
        }
        else{
            btnSoundON.image.sprite = spriteSoundON;
        }

        Time.timeScale = 0;
    }

    public void PrzyciskBackToGame()
    {
        smallMenu.enabled = false;
        btnOptions.enabled = true;
        Help.enabled = false;
        Time.timeScale = 1;
    }

    public void PrzyciskLReplay()
    {
        Help.enabled = false;
        WyswietlReklame();
        // LoadScene takes effect at the end of the frame, so the timeScale reset below still runs,
        // and the new scene's Start also sets it to 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Counts scene-changing button presses in a persisted counter and shows an ad on every fourth
    /// press in the non-full version. Starting from 0, the first three calls store 1, 2 and 3. The
    /// fourth call reaches 4, which is greater than 3, so an ad is shown and the counter is reset
    /// to 0. The reset happens even when no ad is ready, so that chance is skipped rather than
    /// retried.
    /// </summary>
    public void WyswietlReklame()
    {
        if (gm.FullVersion != 1)
        {
            Licznik = PlayerPrefs.GetInt("LicznikReklam", 0);
            Licznik = Licznik + 1;
            PlayerPrefs.SetInt("LicznikReklam", Licznik);
            if (Licznik > 3)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                PlayerPrefs.SetInt("LicznikReklam", 0);
            }
            else
            {
                PlayerPrefs.SetInt("LicznikReklam", Licznik);
            }
        }
    }

    public void PrzyciskLevelSelect()
    {
        Help.enabled = false;
        loading.enabled = true;
        WyswietlReklame();
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }

    public void PrzyciskNextLevel()
    {
        loading.enabled = true;
        WyswietlReklame();
        // This relies on the build settings listing levels in order; the last level needs a
        // following scene at index + 1 or the load fails.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        Time.timeScale = 1;
    }


    public void PrzyciskHelp()
    {

        if (Help.enabled == false)
        {
            Help.enabled = true;

        }
        else
        {
            Help.enabled = false;

        }
    }


    /// <summary>
    /// Toggles only the gameplay sound source, flips the saved flag between 0 and 1, and swaps the
    /// button sprite to match.
    /// </summary>
    public void PrzyciskSoundON()
    {
        Help.enabled = false;
        if (sound == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            sound = 1;
            GameSound.mute = true; 
            btnSoundON.image.sprite = spriteSoundOFF;

        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            sound = 0;
            GameSound.mute = false;
            btnSoundON.image.sprite = spriteSoundON;
        }

    }


    /// <summary>
    /// Toggles the gameplay music and both end-of-level sources together, keeping them consistent
    /// with what Start applies from the same saved key.
    /// </summary>
    public void PrzyciskMusicON()
    {
        Help.enabled = false;
        if (music == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            music = 1;
            GameMusic.mute = true;
            EndMusicCompleted.mute = true;
            EndMusicFailed.mute = true;
            btnMusicON.image.sprite = spriteMusicOFF;
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            music = 0;
            GameMusic.mute = false;
            EndMusicCompleted.mute = false;
            EndMusicFailed.mute = false;
            btnMusicON.image.sprite = spriteMusicON;
        }



    }

    /// <summary>
    /// Opens a fixed external page through the platform's URL handler; play continues in the
    /// background.
    /// </summary>
    public void btnFacebook()
    {
        Application.OpenURL("https://social.example/game-page");

    }
}
