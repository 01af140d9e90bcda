/*
 * The first time any collider enters this trigger, turns the linked laser off through its
 * animator, animates the button and plays its click. The button's przycisk flag stops later
 * entries from repeating this.
 */
using UnityEngine;
using UnityEngine.UI;

public class wylacznik_lasera : MonoBehaviour
{
    private Animator animatorPrzycisk;
    public GameObject guzik;
    private AudioSource zrodloDzwiekuPrzycisk;
    public AudioClip przyciskDzwiek;

    public GameObject laser;
    private Animator animatorLaser;

    void Start()
        {
            animatorPrzycisk = guzik.GetComponent<Animator>();
            animatorLaser = laser.GetComponent<Animator>();
            zrodloDzwiekuPrzycisk = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        }

    private void OnTriggerEnter2D (Collider2D other)
        {
            przycisk guzikScript = guzik.GetComponent<przycisk>();
            // Nothing here clears the flag, so this switch turns the laser off only once per
            // scene.
            if (!guzikScript.czyOn())
                {                        
                    animatorPrzycisk.SetTrigger("ON");
                    zrodloDzwiekuPrzycisk.PlayOneShot(przyciskDzwiek);
                    animatorLaser.SetTrigger("OFF");
                    guzikScript.czyOn(true);
                }
        }

}
