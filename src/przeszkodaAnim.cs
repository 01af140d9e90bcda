/*
 * Gives an obstacle a damage budget that collisions wear down by their impact speed. Its animation
 * switches to Stan2 and Stan3 as it weakens, and it explodes at zero. Exploding awards
 * pointsQuantity points and shows a popup, explosion and sound at the obstacle's position. An
 * Energy trigger causes the same explosion at once.
 */
using UnityEngine;

public class przeszkodaAnim : MonoBehaviour
{
    public float DoZniszczenia;
    private float uderzenie;
    private float stanPoczatkowy;
    public GameObject przeszkoda;
    private Animator animatorPrzeszkoda;
    private AudioSource zrodloDzwieku;
    public AudioClip uderzeniePrzeszkody;
    public AudioClip AudioWybuch;
    public int pointsQuantity;
    public GameObject pointsAnim;
    public GameObject wybuch;
    
    private GameMaster gm;
    // Start is called before the first frame update
    void Start(){

        animatorPrzeszkoda = przeszkoda.GetComponent<Animator>();
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        zrodloDzwieku = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        // Remembers the starting budget so the stage thresholds are 70% and 30% of it.
        stanPoczatkowy = DoZniszczenia;
    }

    void OnCollisionEnter2D (Collision2D collision)
        {
            uderzenie = collision.relativeVelocity.magnitude;
            DoZniszczenia -= uderzenie;
            // Every hit subtracts damage, but only hits faster than 2 play the impact sound.
            if (collision.relativeVelocity.magnitude > 2f)
            {zrodloDzwieku.PlayOneShot(uderzeniePrzeszkody, 20f);}
            // Example with a budget of 10: a hit at speed 4 leaves 6, which is at or below 7 and
            // above 3, so Stan2 fires. A second hit at 4 leaves 2 and Stan3 fires. A third hit
            // takes the budget to 0 or below, and the obstacle explodes.
            if (DoZniszczenia<=stanPoczatkowy*0.7 && DoZniszczenia>stanPoczatkowy*0.3)
            {
                animatorPrzeszkoda.SetTrigger("Stan2");
            }
            if (DoZniszczenia<=stanPoczatkowy*0.3)
            {
                animatorPrzeszkoda.SetTrigger("Stan3");
            }
            if (DoZniszczenia<=0)
            {
                pointsAnim.transform.position = przeszkoda.transform.position;
                Instantiate(pointsAnim);
                gm.points += pointsQuantity;
                wybuch.transform.position = przeszkoda.transform.position;
                zrodloDzwieku.PlayOneShot(AudioWybuch, 20f);
                Instantiate(wybuch);
                Destroy(this.gameObject);
            }
        }

        void OnTriggerEnter2D (Collider2D col)
        {
        if (col.CompareTag("Energy"))
            {
                pointsAnim.transform.position = przeszkoda.transform.position;
                Instantiate(pointsAnim);
                gm.points += pointsQuantity;
                wybuch.transform.position = przeszkoda.transform.position;
                zrodloDzwieku.PlayOneShot(AudioWybuch, 20f);
                Instantiate(wybuch);
                Destroy(this.gameObject);
            }
        }
}
