/*
 * Plays rewarded video ads through Unity Ads and turns their outcome into saved progress. The
 * three public Show methods differ only in the callback they attach: the callback sets PlayerPrefs
 * keys ("SuperJump", "LicznikReklam" and per-level "Unlock" keys) that GameMaster re-reads every
 * frame. Some callbacks also load the next scene and reset Time.timeScale. Awake initialises the
 * ads service before Start looks up the GameMaster, and the Jump and Skip callbacks read gm, so an
 * ad must not finish before Start has run.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections;

public class AdManager : MonoBehaviour 
{

    /// <summary>
    /// Inspector value passed once to Advertisement.Initialize in Awake; changing it at runtime has
    /// no effect.
    /// </summary>
    [SerializeField]
    string gameID = "YOUR_GAME_ID";
    /// <summary>
    /// Found by the "GameMaster" tag in Start; the Jump and Skip callbacks read its SuperJump and
    /// levelNumberGM values.
    /// </summary>
    GameMaster gm;

    void Start () 
    {
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
    }
    /// <summary>
    /// Runs before any Start, so the ads service starts loading as early as possible; the second
    /// argument enables test mode.
    /// </summary>
    void Awake() 
    {
        Advertisement.Initialize (gameID, true);

    }

    /// <summary>
    /// The zone argument is reduced to null when empty, but the placement shown is always
    /// "rewardedVideo", so callers cannot choose another placement here.
    /// </summary>
    public void ShowAd(string zone = "")
    {
        if (zone == string.Empty)
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallBackHandler;
        // When the placement is not ready nothing is shown and no callback ever fires, so the
        // player gets no reward and no feedback.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Only a finished ad grants the reward and resets the "LicznikReklam" counter to 0; a skipped
    /// ad only logs.
    /// </summary>
    void AdCallBackHandler(ShowResult result) 
    {
        switch (result)
        {
            case ShowResult.Finished:
            PlayerPrefs.SetInt("SuperJump", 1);
            PlayerPrefs.SetInt("LicznikReklam", 0);
            Debug.Log("SuperJump");
            break;
            case ShowResult.Skipped:
            Debug.Log("Ad skipped. Son, I am dissapointed in you");
            break;
            case ShowResult.Failed:
            // On failure, if any default ad is ready it is shown without a result callback and
            // SuperJump is granted immediately, before that second ad has been watched.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                PlayerPrefs.SetInt("SuperJump", 1);
                Debug.Log("SuperJump");
            }
            else
            {
                Debug.Log("I swear this has never happened to me before");
            }
            break;
        }
    }
    
    public void ShowAdJump(string zone = "")
    {
        if (zone == string.Empty)
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallBackHandlerJump;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Same reward flow as AdCallBackHandler, but it also advances to the next level and unpauses
    /// the game.
    /// </summary>
    void AdCallBackHandlerJump(ShowResult result) 
    {
        switch (result)
        {
            case ShowResult.Finished:
            // gm.SuperJump mirrors PlayerPrefs, refreshed by GameMaster every frame, so this skips
            // rewriting a key that is already 1.
            if (gm.SuperJump != 1)
            {
                PlayerPrefs.SetInt("SuperJump", 1);
            }
            PlayerPrefs.SetInt("LicznikReklam", 0);
            // Assumes a scene exists at the next build index; for example, from build index 4 this
            // loads index 5.
            SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
            // Restores normal game speed, because the game may have been paused at timeScale 0
            // when the ad was requested.
            Time.timeScale = 1;
            Debug.Log("SuperJump");
            break;
            case ShowResult.Skipped:
            Debug.Log("Ad skipped. Son, I am dissapointed in you");
            break;
            case ShowResult.Failed:
            if (Advertisement.IsReady())
            {
                if (gm.SuperJump != 1)
                {
                    PlayerPrefs.SetInt("SuperJump", 1);
                }
                SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
                Time.timeScale = 1;
                Debug.Log("SuperJump");
            }
            else
            {
                Debug.Log("I swear this has never happened to me before");
            }
            break;
        }
    }
    
    public void ShowAdSkip(string zone = "")
    {
        if (zone == string.Empty)
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallBackHandlerSkip;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Skips the current level: it unlocks the next one through UnlockLevel, resets the ad counter
    /// and loads the following scene.
    /// </summary>
    void AdCallBackHandlerSkip(ShowResult result) 
    {
        switch (result)
        {
            case ShowResult.Finished:
            UnlockLevel();
            PlayerPrefs.SetInt("LicznikReklam", 0);
            SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
            Time.timeScale = 1;
            Debug.Log("Skipped Level");
            break;
            case ShowResult.Skipped:
            Debug.Log("Ad skipped. Son, I am dissapointed in you");
            break;
            case ShowResult.Failed:
            if (Advertisement.IsReady())
            {
                UnlockLevel();
                SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
                Time.timeScale = 1;
                Debug.Log("Skipped Level");
            }
            else
            {
                Debug.Log("I swear this has never happened to me before");
            }
            break;
        }
    }

    /// <summary>
    /// Coroutine that pauses the game while an ad plays. Yielding null waits by frames, which still
    /// advance at timeScale 0. The first yield gives the ad a frame to start before isShowing is
    /// polled, and the saved scale is restored afterwards.
    /// </summary>
    IEnumerator WaitForAd ()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }




    /// <summary>
    /// Marks level N+1 as unlocked by writing "Unlock{N+1}" = 1; for example, levelNumberGM 5 sets
    /// "Unlock6". Values outside 1 to 27 write nothing.
    /// </summary>
    public void UnlockLevel()
    {
        switch (gm.levelNumberGM) 
        {
            case 1: 
                PlayerPrefs.SetInt("Unlock2", 1);
                break;
            case 2: 
                PlayerPrefs.SetInt("Unlock3", 1);
                break;
            case 3: 
                PlayerPrefs.SetInt("Unlock4", 1);
                break;
            case 4: 
                PlayerPrefs.SetInt("Unlock5", 1);
                break;
            case 5: 
                PlayerPrefs.SetInt("Unlock6", 1);
                break;
            case 6: 
                PlayerPrefs.SetInt("Unlock7", 1);
                break;
            case 7: 
                PlayerPrefs.SetInt("Unlock8", 1);
                break;
            case 8: 
                PlayerPrefs.SetInt("Unlock9", 1);
                break;
            case 9: 
                PlayerPrefs.SetInt("Unlock10", 1);
                break;
            case 10: 
                PlayerPrefs.SetInt("Unlock11", 1);
                break;
            case 11: 
                PlayerPrefs.SetInt("Unlock12", 1);
                break;
            case 12: 
                PlayerPrefs.SetInt("Unlock13", 1);
                break;
            case 13: 
                PlayerPrefs.SetInt("Unlock14", 1);
                break;
            case 14: 
                PlayerPrefs.SetInt("Unlock15", 1);
                break;
            case 15: 
                PlayerPrefs.SetInt("Unlock16", 1);
                break;
            case 16: 
                PlayerPrefs.SetInt("Unlock17", 1);
                break;
            case 17: 
                PlayerPrefs.SetInt("Unlock18", 1);
                break;
            case 18: 
                PlayerPrefs.SetInt("Unlock19", 1);
                break;
            case 19: 
                PlayerPrefs.SetInt("Unlock20", 1);
                break;
            case 20: 
                PlayerPrefs.SetInt("Unlock21", 1);
                break;
            case 21: 
                PlayerPrefs.SetInt("Unlock22", 1);
                break;
            case 22: 
                PlayerPrefs.SetInt("Unlock23", 1);
                break;
            case 23: 
                PlayerPrefs.SetInt("Unlock24", 1);
                break;
            case 24: 
                PlayerPrefs.SetInt("Unlock25", 1);
                break;
            case 25: 
                PlayerPrefs.SetInt("Unlock26", 1);
                break;
            case 26: 
                PlayerPrefs.SetInt("Unlock27", 1);
                break;
            case 27: 
                PlayerPrefs.SetInt("Unlock28", 1);
                break;
        }
    }
}
