using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the per-level score state and mirrors saved flags from PlayerPrefs into fields other
/// scripts read. Start and Update both load this level's best score from
/// "pointsLevel{levelNumberGM}". Update also refreshes the score labels and re-reads "SuperJump"
/// and "FullVersion" every frame. That way values written by AdManager or IAPManager show up here
/// within a frame. Other scripts change points, waterDrop and gameover directly, and AdManager
/// reads SuperJump and levelNumberGM.
/// </summary>
public class GameMaster : MonoBehaviour
{

    /// <summary>
    /// Current run's score; other scripts add to it, for example GameOver adds 5000 when the
    /// reactor is destroyed.
    /// </summary>
    public int points;
    public int stars;
    /// <summary>
    /// Best saved score for this level, loaded from PlayerPrefs; nothing in this class writes it
    /// back.
    /// </summary>
    public int highScore;

    public Text pointText;
    public Text highScoreText;
    /// <summary>
    /// Second label showing the same best score, kept in step with highScoreText by Update.
    /// </summary>
    public Text highScoreTextLC;


    /// <summary>
    /// Receives a copy of the current score text every frame.
    /// </summary>
    public Text levelCompletedText;
    public bool finish;
    /// <summary>
    /// Set by GameOver 150 frames after the reactor is destroyed; nothing in this class reads or
    /// resets it.
    /// </summary>
    public bool gameover;
    public bool dead;
    public bool HiScore;

    /// <summary>
    /// Level index from 1 to 30 that selects the PlayerPrefs score key; AdManager.UnlockLevel also
    /// uses it to unlock level N+1.
    /// </summary>
    public int levelNumberGM;

    /// <summary>
    /// Read by InstrukcjaCollect, which hides its hint once this reaches 1 or more.
    /// </summary>
    public int waterDrop;

    /// <summary>
    /// Mirror of the "SuperJump" PlayerPrefs flag, 0 or 1, refreshed every frame.
    /// </summary>
    public int SuperJump;

    /// <summary>
    /// Mirror of the "FullVersion" flag that IAPManager sets after the no-ads purchase.
    /// </summary>
    public int FullVersion;

    void Start()
    {
        // Picks key "pointsLevel{N}" with a default of 0, so an unplayed level shows 0. A
        // levelNumberGM outside 1 to 30 leaves highScore at its current value.
        switch (levelNumberGM) {
            case 1: 
                highScore = PlayerPrefs.GetInt("pointsLevel1", 0);
                break;
            case 2:
                highScore = PlayerPrefs.GetInt("pointsLevel2", 0);
                break;
            case 3:
                highScore = PlayerPrefs.GetInt("pointsLevel3", 0);
                break;
            case 4:
                highScore = PlayerPrefs.GetInt("pointsLevel4", 0);
                break;
            case 5:
                highScore = PlayerPrefs.GetInt("pointsLevel5", 0);
                break;
            case 6:
                highScore = PlayerPrefs.GetInt("pointsLevel6", 0);
                break;
            case 7:
                highScore = PlayerPrefs.GetInt("pointsLevel7", 0);
                break;
            case 8:
                highScore = PlayerPrefs.GetInt("pointsLevel8", 0);
                break;
            case 9:
                highScore = PlayerPrefs.GetInt("pointsLevel9", 0);
                break;
            case 10:
                highScore = PlayerPrefs.GetInt("pointsLevel10", 0);
                break;
            case 11:
                highScore = PlayerPrefs.GetInt("pointsLevel11", 0);
                break;
            case 12:
                highScore = PlayerPrefs.GetInt("pointsLevel12", 0);
                break;
            case 13:
                highScore = PlayerPrefs.GetInt("pointsLevel13", 0);
                break;
            case 14:
                highScore = PlayerPrefs.GetInt("pointsLevel14", 0);
                break;
            case 15:
                highScore = PlayerPrefs.GetInt("pointsLevel15", 0);
                break;
            case 16:
                highScore = PlayerPrefs.GetInt("pointsLevel16", 0);
                break;
            case 17:
                highScore = PlayerPrefs.GetInt("pointsLevel17", 0);
                break;
            case 18:
                highScore = PlayerPrefs.GetInt("pointsLevel18", 0);
                break;
            case 19:
                highScore = PlayerPrefs.GetInt("pointsLevel19", 0);
                break;
            case 20:
                highScore = PlayerPrefs.GetInt("pointsLevel20", 0);
                break;
            case 21:
                highScore = PlayerPrefs.GetInt("pointsLevel21", 0);
                break;
            case 22:
                highScore = PlayerPrefs.GetInt("pointsLevel22", 0);
                break;
            case 23:
                highScore = PlayerPrefs.GetInt("pointsLevel23", 0);
                break;
            case 24:
                highScore = PlayerPrefs.GetInt("pointsLevel24", 0);
                break;
            case 25:
                highScore = PlayerPrefs.GetInt("pointsLevel25", 0);
                break;
            case 26:
                highScore = PlayerPrefs.GetInt("pointsLevel26", 0);
                break;
            case 27:
                highScore = PlayerPrefs.GetInt("pointsLevel27", 0);
                break;
            case 28:
                highScore = PlayerPrefs.GetInt("pointsLevel28", 0);
                break;
            case 29:
                highScore = PlayerPrefs.GetInt("pointsLevel29", 0);
                break;
            case 30:
                highScore = PlayerPrefs.GetInt("pointsLevel30", 0);
                break;
                
        }
        // Spaces pad the number on both sides; Update writes the same format.
        highScoreText.text = " " + highScore + " ";
        // Loaded here so AdManager's first callback sees the saved value even before the first
        // Update.
        SuperJump = PlayerPrefs.GetInt("SuperJump", 0);
        FullVersion = PlayerPrefs.GetInt("FullVersion", 0);
    
    }

    /// <summary>
    /// Updates the labels first and then reloads highScore, so a best score saved this frame
    /// appears on screen one frame later.
    /// </summary>
    void Update() 
    {
        pointText.text = " " + points + " ";
        // Copies the already formatted text rather than formatting points a second time.
        levelCompletedText.text = pointText.text;
        highScoreText.text = " " + highScore + " ";
        highScoreTextLC.text = " " + highScore + " ";
        // Polling every frame is how purchases and ad rewards, written only to PlayerPrefs, reach
        // these fields.
        SuperJump = PlayerPrefs.GetInt("SuperJump", 0);
        FullVersion = PlayerPrefs.GetInt("FullVersion", 0);
        // Same key selection as in Start, repeated each frame to pick up a newly saved best score.
        switch (levelNumberGM) {
            case 1: 
                highScore = PlayerPrefs.GetInt("pointsLevel1", 0);
                break;
            case 2:
                highScore = PlayerPrefs.GetInt("pointsLevel2", 0);
                break;
            case 3:
                highScore = PlayerPrefs.GetInt("pointsLevel3", 0);
                break;
            case 4:
                highScore = PlayerPrefs.GetInt("pointsLevel4", 0);
                break;
            case 5:
                highScore = PlayerPrefs.GetInt("pointsLevel5", 0);
                break;
            case 6:
                highScore = PlayerPrefs.GetInt("pointsLevel6", 0);
                break;
            case 7:
                highScore = PlayerPrefs.GetInt("pointsLevel7", 0);
                break;
            case 8:
                highScore = PlayerPrefs.GetInt("pointsLevel8", 0);
                break;
            case 9:
                highScore = PlayerPrefs.GetInt("pointsLevel9", 0);
                break;
            case 10:
                highScore = PlayerPrefs.GetInt("pointsLevel10", 0);
                break;
            case 11:
                highScore = PlayerPrefs.GetInt("pointsLevel11", 0);
                break;
            case 12:
                highScore = PlayerPrefs.GetInt("pointsLevel12", 0);
                break;
            case 13:
                highScore = PlayerPrefs.GetInt("pointsLevel13", 0);
                break;
            case 14:
                highScore = PlayerPrefs.GetInt("pointsLevel14", 0);
                break;
            case 15:
                highScore = PlayerPrefs.GetInt("pointsLevel15", 0);
                break;
            case 16:
                highScore = PlayerPrefs.GetInt("pointsLevel16", 0);
                break;
            case 17:
                highScore = PlayerPrefs.GetInt("pointsLevel17", 0);
                break;
            case 18:
                highScore = PlayerPrefs.GetInt("pointsLevel18", 0);
                break;
            case 19:
                highScore = PlayerPrefs.GetInt("pointsLevel19", 0);
                break;
            case 20:
                highScore = PlayerPrefs.GetInt("pointsLevel20", 0);
                break;
            case 21:
                highScore = PlayerPrefs.GetInt("pointsLevel21", 0);
                break;
            case 22:
                highScore = PlayerPrefs.GetInt("pointsLevel22", 0);
                break;
            case 23:
                highScore = PlayerPrefs.GetInt("pointsLevel23", 0);
                break;
            case 24:
                highScore = PlayerPrefs.GetInt("pointsLevel24", 0);
                break;
            case 25:
                highScore = PlayerPrefs.GetInt("pointsLevel25", 0);
                break;
            case 26:
                highScore = PlayerPrefs.GetInt("pointsLevel26", 0);
                break;
            case 27:
                highScore = PlayerPrefs.GetInt("pointsLevel27", 0);
                break;
            case 28:
                highScore = PlayerPrefs.GetInt("pointsLevel28", 0);
                break;
            case 29:
                highScore = PlayerPrefs.GetInt("pointsLevel29", 0);
                break;
            case 30:
                highScore = PlayerPrefs.GetInt("pointsLevel30", 0);
                break;
                
        }
    }
}
