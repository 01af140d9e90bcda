/*
 * When something tagged Dead or Energy enters this trigger, destroys the linked enemy. It awards
 * pointsQuantity points and shows a points popup, explosion effect and sound at the enemy's
 * position.
 */
using UnityEngine;

public class Zdrowie : MonoBehaviour
{

    public GameObject pointsAnim;
    public GameObject wybuch;
    public GameObject przeciwnik;
    private GameMaster gm;
    private AudioSource zrodloDzwieku;
    public AudioClip AudioWybuch;
    public int pointsQuantity;

    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        zrodloDzwieku = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D (Collider2D col)
        {
        if (col.tag=="Dead")
            {
                // The popup and explosion are placed by moving the referenced objects first, so
                // the copies made by Instantiate appear where the enemy was.
                pointsAnim.transform.position = przeciwnik.transform.position;
                Instantiate(pointsAnim);
                gm.points += pointsQuantity;
                wybuch.transform.position = przeciwnik.transform.position;
                zrodloDzwieku.PlayOneShot(AudioWybuch, 20f);
                Instantiate(wybuch);
                // Destroys przeciwnik rather than this component's own object, so the removed
                // object is whichever enemy is referenced there.
                Destroy(przeciwnik.gameObject);
            }
        if (col.tag=="Energy")
            {
                pointsAnim.transform.position = przeciwnik.transform.position;
                Instantiate(pointsAnim);
                gm.points += pointsQuantity;
                wybuch.transform.position = przeciwnik.transform.position;
                zrodloDzwieku.PlayOneShot(AudioWybuch, 20f);
                Instantiate(wybuch);
                Destroy(przeciwnik.gameObject);
            }
        
        }
}
