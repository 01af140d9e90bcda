/*
 * Reacts to the player's trigger contacts with pickups, hazards, power-ups and the exit, and
 * writes the results into the shared GameMaster. Start finds the GameMaster, the LevelEnd's
 * ScoreLevel1 and the Sound audio source by tag, so those tagged objects must be in the scene.
 * Update counts frames after a PowerJump pickup and then undoes its tint.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

    private GameMaster gm;
    private ScoreLevel1 end;
    private AudioSource zrodloDzwieku;
    public AudioClip zdobycieGwiazdy;
    public AudioClip zdobycieZdrowia;
    public AudioClip ugryzienie;
    public AudioClip krzyk;
    private Animator animatorGwiazda;
    public bool zdrowie = true;
    public int powerJumpTimePlayer = 500;

    public GameObject wybuchGracza;
    public GameObject RedEyes;

    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        end = GameObject.FindGameObjectWithTag("LevelEnd").GetComponent<ScoreLevel1>();
        zrodloDzwieku = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        RedEyes.SetActive(false);
    }

    private void Update()
    {
        // The counter starts at 500 and rises by one each frame while it is at most 500, so it
        // stops at 501. The reset below runs on the frames where it reaches 500 and 501. The
        // effect therefore lasts 500 frames after a pickup, not a fixed time.
        if (powerJumpTimePlayer <= 500)
        {
            powerJumpTimePlayer ++;
            if (powerJumpTimePlayer >= 500)
            {
                foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
                {spriteRenderer.material.color = Color.white;  }
                RedEyes.SetActive(false);
            }
        }
    }


    void OnTriggerEnter2D(Collider2D col) 
    {
        // A Star adds a water drop and 1000 points, and StarSmall adds only the points. The
        // collider is disabled so the pickup counts once while the object lingers for three
        // seconds.
        if (col.CompareTag("Star"))
            {
                animatorGwiazda = col.GetComponent<Animator>();
                animatorGwiazda.SetTrigger("zdobycieGwiazdy");
                zrodloDzwieku.PlayOneShot(zdobycieGwiazdy);
                gm.waterDrop ++;
                gm.points += 1000;
                col.enabled = false;
                Destroy(col.gameObject, 3.0f);
            }
        if (col.CompareTag("StarSmall"))
            {
                animatorGwiazda = col.GetComponent<Animator>();
                animatorGwiazda.SetTrigger("zdobycieGwiazdy");
                zrodloDzwieku.PlayOneShot(zdobycieZdrowia);
                gm.points += 1000;
                col.enabled = false;
                Destroy(col.gameObject, 3.0f);
            }  
        // Energy, Enemy and Dead each set the shared dead flag and remove the player half a second
        // later.
        if (col.tag=="Energy")
            {
                gm.dead = true;
                zrodloDzwieku.PlayOneShot(krzyk);
                Destroy(this.gameObject,0.5f);
            }
        if(col.tag=="Enemy")
            {
                gm.dead = true;
                zrodloDzwieku.PlayOneShot(krzyk);
                Destroy(this.gameObject,0.5f);
            }  
        if (col.tag == "Dead")
            {
                gm.dead = true;
                zrodloDzwieku.PlayOneShot(krzyk);
                Destroy(this.gameObject, 0.5f);
            }
        if (col.CompareTag("PowerJump"))
            {
                zrodloDzwieku.PlayOneShot(ugryzienie);
                // Resetting to 0 restarts the grey tint period, even if one was already running.
                powerJumpTimePlayer = 0;
                RedEyes.SetActive(true);
                foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
                {spriteRenderer.material.color = Color.grey;}
                Destroy(col.gameObject);
            }  

        // The exit sets finish only with three or more drops. On level 27, gameover must also
        // already be true.
        if (col.CompareTag("LevelEnd") && gm.waterDrop >= 3)
            {
                if (end.levelNumber == 27)
                 {if (gm.gameover)
                { gm.finish = true;}
                 }
                else 
                { gm.finish = true;}
            }
    }
}
