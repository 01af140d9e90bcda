/*
 * Runs the game-over screen. On start it freezes game time, initializes ads, and applies the saved
 * mute settings to the tagged sound and music sources. Its button handlers reload a scene or open
 * external pages, and each scene-loading handler sets the time scale back to 1 because the freeze
 * set in Start outlasts the scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuGameOver : MonoBehaviour {
    public Canvas GameOverMenu;
    public Button btnReplay;
    public Button btnLevelSelect;

    int sound;
    int music;
    AudioSource GameSound;
    AudioSource GameMusic;

    void Start()
    {
        // The second argument turns on Unity Ads test mode.
        Advertisement.Initialize("YOUR_GAME_ID", true);

		GameOverMenu = GameOverMenu.GetComponent<Canvas>();
        GameSound = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        GameMusic = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        // Freezes physics and time-scaled updates while the menu is shown.
        Time.timeScale = 0;

        // A stored 1 means muted; keys that are absent read as 0, which leaves audio on.
        music = PlayerPrefs.GetInt("music", 0);
        sound = PlayerPrefs.GetInt("sound", 0);

        if (music == 1)
        {
            GameMusic.mute = true;
        }
        if (sound == 1)
        {
            GameSound.mute = true;
        }
    }

    void Update()
    {

    }

    public void PrzyciskLReplay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
    }
    public void PrzyciskLevelSelect()
    {
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
    public void btnFacebook()
    {
        Application.OpenURL("https://www.facebook.com/example.game");
    }

    public void btnGooglePlay()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }
}
