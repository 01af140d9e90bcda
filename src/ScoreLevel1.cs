/*
 * Tracks one level's saved best score, lights the exit once three drops are collected, and records
 * results in PlayerPrefs on exit. Start gives levelNumber to the GameMaster and loads the stored
 * best for that level. Update turns on ExitLamp and plays the drop sound a single time.
 * OnTriggerEnter2D, when the player reaches the exit with three or more drops, grades stars,
 * unlocks the next level, and saves points and stars only if the run beats the stored best. On
 * level 27 the GameMaster's gameover flag must also be set before the lamp lights.
 */
using UnityEngine;

public class ScoreLevel1 : MonoBehaviour
{
    /// <summary>
    /// Best score for this level as read from PlayerPrefs in Start; it is raised and written back
    /// when a run beats it.
    /// </summary>
    public int pointsLevel;
    private GameMaster gm;
    public int levelNumber;
    /// <summary>
    /// Star1, Star2 and Star3 are point thresholds set per level, and Stars holds the grade from 0
    /// to 3 worked out by StarsQuantity.
    /// </summary>
    public int Stars;
    public int Star1;
    public int Star2;
    public int Star3;
    public GameObject ExitLamp;
    public AudioSource Dzwiek3Krople;
    public AudioClip Krople;
    /// <summary>
    /// Guards Update so the lamp switch and drop sound happen once per scene load rather than every
    /// frame.
    /// </summary>
    public bool played;

    
    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        gm.levelNumberGM = levelNumber;
        // The lamp starts hidden; Update shows it when the drop count reaches three.
        ExitLamp.SetActive(false);
        // Keys follow the pattern pointsLevel plus the number and default to 0 when nothing is
        // stored. A levelNumber outside 1 to 27 matches no case, which leaves pointsLevel at its
        // inspector value.
        switch (levelNumber)
        {
            case 1: pointsLevel = PlayerPrefs.GetInt("pointsLevel1",0);break;
            case 2: pointsLevel = PlayerPrefs.GetInt("pointsLevel2",0);break;
            case 3: pointsLevel = PlayerPrefs.GetInt("pointsLevel3",0);break;
            case 4: pointsLevel = PlayerPrefs.GetInt("pointsLevel4",0);break;
            case 5: pointsLevel = PlayerPrefs.GetInt("pointsLevel5",0);break;
            case 6: pointsLevel = PlayerPrefs.GetInt("pointsLevel6",0);break;
            case 7: pointsLevel = PlayerPrefs.GetInt("pointsLevel7",0);break;
            case 8: pointsLevel = PlayerPrefs.GetInt("pointsLevel8",0);break;
            case 9: pointsLevel = PlayerPrefs.GetInt("pointsLevel9",0);break;
            case 10: pointsLevel = PlayerPrefs.GetInt("pointsLevel10",0);break;
            case 11: pointsLevel = PlayerPrefs.GetInt("pointsLevel11",0);break;
            case 12: pointsLevel = PlayerPrefs.GetInt("pointsLevel12",0);break;
            case 13: pointsLevel = PlayerPrefs.GetInt("pointsLevel13",0);break;
            case 14: pointsLevel = PlayerPrefs.GetInt("pointsLevel14",0);break;
            case 15: pointsLevel = PlayerPrefs.GetInt("pointsLevel15",0);break;
            case 16: pointsLevel = PlayerPrefs.GetInt("pointsLevel16",0);break;
            case 17: pointsLevel = PlayerPrefs.GetInt("pointsLevel17",0);break;
            case 18: pointsLevel = PlayerPrefs.GetInt("pointsLevel18",0);break;
            case 19: pointsLevel = PlayerPrefs.GetInt("pointsLevel19",0);break;
            case 20: pointsLevel = PlayerPrefs.GetInt("pointsLevel20",0);break;
            case 21: pointsLevel = PlayerPrefs.GetInt("pointsLevel21",0);break;
            case 22: pointsLevel = PlayerPrefs.GetInt("pointsLevel22",0);break;
            case 23: pointsLevel = PlayerPrefs.GetInt("pointsLevel23",0);break;
            case 24: pointsLevel = PlayerPrefs.GetInt("pointsLevel24",0);break;
            case 25: pointsLevel = PlayerPrefs.GetInt("pointsLevel25",0);break;
            case 26: pointsLevel = PlayerPrefs.GetInt("pointsLevel26",0);break;
            case 27: pointsLevel = PlayerPrefs.GetInt("pointsLevel27",0);break;
        }
    }

    void Update()
    {
        // Waits for three water drops, and played stops this block from repeating. On level 27 the
        // lamp also waits for gameover, and until that flag is set the check runs again every
        // frame.
        if (gm.waterDrop >= 3 && !played)
        {
            if (levelNumber == 27){
                if (gm.gameover)
                {
                    ExitLamp.SetActive(true);
                    played = true;
                    Dzwiek3Krople.PlayOneShot(Krople);
                }
            }
            else 
            {
                ExitLamp.SetActive(true);
                played = true;
                Dzwiek3Krople.PlayOneShot(Krople);
            }
        }
    }
    void OnTriggerEnter2D (Collider2D other)
    {
        // The exit counts only for the Player tag with at least three drops, the same drop
        // condition Player uses to set finish. Unlike Update, this check does not look at level
        // 27's gameover flag.
        if (other.tag == "Player" && gm.waterDrop >= 3)
        {
            // StarsQuantity runs before the record check. Stars are therefore graded and the next
            // level unlocked on every qualifying exit, even without a new best.
            StarsQuantity();
            // The comparison is strictly greater, so a run equal to the stored best saves nothing
            // and leaves HiScore untouched. Example: with a stored 5000, a run of 6000 updates
            // both keys, while a run of 5000 writes nothing.
            if (gm.points > pointsLevel)
            {
                // Because pointsLevel is updated in memory, entering the exit again in the same
                // run with unchanged points writes nothing more.
                pointsLevel = gm.points;
                gm.HiScore = true;

                // Points and stars are written together under pointsLevelN and StarsLevelN. The
                // saved stars are therefore those of the run that set the best score, not
                // necessarily the most stars ever earned on the level.
                switch (levelNumber)
                {
                case 1: 
                    PlayerPrefs.SetInt("pointsLevel1",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel1",Stars);
                    break;
                
                case 2: 
                    PlayerPrefs.SetInt("pointsLevel2",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel2",Stars);
                    break;
                case 3: 
                    PlayerPrefs.SetInt("pointsLevel3",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel3",Stars);
                    break;
                
                case 4: 
                    PlayerPrefs.SetInt("pointsLevel4",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel4",Stars);
                    break;
                
                case 5: 
                    PlayerPrefs.SetInt("pointsLevel5",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel5",Stars);
                    break;
                
                case 6: 
                    PlayerPrefs.SetInt("pointsLevel6",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel6",Stars);
                    break;
                
                case 7: 
                    PlayerPrefs.SetInt("pointsLevel7",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel7",Stars);
                    break;
                
                case 8: 
                    PlayerPrefs.SetInt("pointsLevel8",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel8",Stars);
                    break;
                
                case 9: 
                    PlayerPrefs.SetInt("pointsLevel9",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel9",Stars);
                    break;
                
                case 10: 
                    PlayerPrefs.SetInt("pointsLevel10",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel10",Stars);
                    break;
                
                case 11: 
                    PlayerPrefs.SetInt("pointsLevel11",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel11",Stars);
                    break;
                
                case 12: 
                    PlayerPrefs.SetInt("pointsLevel12",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel12",Stars);
                    break;
                
                case 13: 
                    PlayerPrefs.SetInt("pointsLevel13",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel13",Stars);
                    break;
                
                case 14: 
                    PlayerPrefs.SetInt("pointsLevel14",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel14",Stars);
                    break;
                
                case 15: 
                    PlayerPrefs.SetInt("pointsLevel15",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel15",Stars);
                    break;
                
                case 16: 
                    PlayerPrefs.SetInt("pointsLevel16",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel16",Stars);
                    break;
                
                case 17: 
                    PlayerPrefs.SetInt("pointsLevel17",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel17",Stars);
                    break;
                
                case 18: 
                    PlayerPrefs.SetInt("pointsLevel18",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel18",Stars);
                    break;
                
                case 19: 
                    PlayerPrefs.SetInt("pointsLevel19",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel19",Stars);
                    break;
                
                case 20: 
                    PlayerPrefs.SetInt("pointsLevel20",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel20",Stars);
                    break;
                
                case 21: 
                    PlayerPrefs.SetInt("pointsLevel21",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel21",Stars);
                    break;
                
                case 22: 
                    PlayerPrefs.SetInt("pointsLevel22",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel22",Stars);
                    break;
                
                case 23: 
                    PlayerPrefs.SetInt("pointsLevel23",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel23",Stars);
                    break;
                
                case 24: 
                    PlayerPrefs.SetInt("pointsLevel24",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel24",Stars);
                    break;
                
                case 25: 
                    PlayerPrefs.SetInt("pointsLevel25",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel25",Stars);
                    break;
                
                case 26: 
                    PlayerPrefs.SetInt("pointsLevel26",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel26",Stars);
                    break;
                
                case 27: 
                    PlayerPrefs.SetInt("pointsLevel27",pointsLevel);
                    PlayerPrefs.SetInt("StarsLevel27",Stars);
                    break;

                }
        }
        }
    }

    /// <summary>
    /// Grades the run by comparing gm.points with the thresholds, highest first, using strict
    /// comparisons. It stores the grade in Stars and on the GameMaster, then unlocks the following
    /// level.
    /// </summary>
    public void StarsQuantity ()
    {
        // Example with Star1 1000, Star2 3000 and Star3 5000: 5000 points gives 2 stars because it
        // is not above Star3, 5001 gives 3, and exactly 1000 gives 0.
        if (gm.points > Star3)
        {
            Stars = 3;
        }
        else if (gm.points > Star2)
        {
            Stars = 2;
        }
        else if (gm.points > Star1)
        {
            Stars = 1;
        }
        else
        {
            Stars = 0;
        }
        gm.stars = Stars;
        // Level N sets UnlockN+1 to 1 whether or not the score is a new best, so level 27 sets
        // Unlock28. A levelNumber outside 1 to 27 unlocks nothing.
        switch (levelNumber)
                {
                case 1: PlayerPrefs.SetInt("Unlock2",1); break;
                case 2: PlayerPrefs.SetInt("Unlock3",1); break;
                case 3: PlayerPrefs.SetInt("Unlock4",1); break;
                case 4: PlayerPrefs.SetInt("Unlock5",1); break;
                case 5: PlayerPrefs.SetInt("Unlock6",1); break;
                case 6: PlayerPrefs.SetInt("Unlock7",1); break;
                case 7: PlayerPrefs.SetInt("Unlock8",1); break;
                case 8: PlayerPrefs.SetInt("Unlock9",1); break;
                case 9: PlayerPrefs.SetInt("Unlock10",1); break;
                case 10: PlayerPrefs.SetInt("Unlock11",1); break;
                case 11: PlayerPrefs.SetInt("Unlock12",1); break;
                case 12: PlayerPrefs.SetInt("Unlock13",1); break;
                case 13: PlayerPrefs.SetInt("Unlock14",1); break;
                case 14: PlayerPrefs.SetInt("Unlock15",1); break;
                case 15: PlayerPrefs.SetInt("Unlock16",1); break;
                case 16: PlayerPrefs.SetInt("Unlock17",1); break;
                case 17: PlayerPrefs.SetInt("Unlock18",1); break;
                case 18: PlayerPrefs.SetInt("Unlock19",1); break;
                case 19: PlayerPrefs.SetInt("Unlock20",1); break;
                case 20: PlayerPrefs.SetInt("Unlock21",1); break;
                case 21: PlayerPrefs.SetInt("Unlock22",1); break;
                case 22: PlayerPrefs.SetInt("Unlock23",1); break;
                case 23: PlayerPrefs.SetInt("Unlock24",1); break;
                case 24: PlayerPrefs.SetInt("Unlock25",1); break;
                case 25: PlayerPrefs.SetInt("Unlock26",1); break;
                case 26: PlayerPrefs.SetInt("Unlock27",1); break;
                case 27: PlayerPrefs.SetInt("Unlock28",1); break;
                }
    }

}
