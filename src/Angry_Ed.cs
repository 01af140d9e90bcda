/*
 * Makes a character react once to the player: on first contact it fires the delayed-explosion and
 * "Burned" animations and plays the explosion sound.
 */
using UnityEngine;

public class Angry_Ed : MonoBehaviour
{
    public GameObject ED;
    private Animator animatorED;
    
    public GameObject wybuchOpozniony;
    private Animator animatorWybuchOpozniony;

    private AudioSource zrodloDzwieku;
    public AudioClip AudioWybuch;

    /// <summary>
    /// Set on the first player contact so later contacts cannot retrigger the animations or sound.
    /// </summary>
    private bool exploded;

    void Start()
    {
        animatorED = ED.GetComponent<Animator>();
        animatorWybuchOpozniony = wybuchOpozniony.GetComponent<Animator>();
        zrodloDzwieku= GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") && !exploded)
        {
            exploded = true;
            animatorWybuchOpozniony.SetTrigger("Active");
            animatorED.SetTrigger("Burned");

            // Volume scale 20 amplifies the clip well above the source's normal volume.
            zrodloDzwieku.PlayOneShot(AudioWybuch, 20F);
        }
    }
}
