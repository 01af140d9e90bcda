/*
 * The first collider to enter this trigger switches on the motor of one wheel joint. The button
 * animates and clicks, and its przycisk flag is set so later entries are ignored.
 */
using UnityEngine;

public class Wlacznik_silnika : MonoBehaviour
{
    private Animator animatorPrzycisk;
    public GameObject guzik;
    private AudioSource zrodloDzwiekuPrzycisk;
    public AudioClip przyciskDzwiek;
    
    public WheelJoint2D wheel;

    void Start()
        {
            animatorPrzycisk = guzik.GetComponent<Animator>();
            zrodloDzwiekuPrzycisk = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        }
    private void OnTriggerEnter2D (Collider2D other)
        {
            // There is no tag check, so any collider can press this button, not only the player.
            przycisk guzikScript = guzik.GetComponent<przycisk>();
            if (!guzikScript.czyOn())
                {                        
                    animatorPrzycisk.SetTrigger("ON");
                    zrodloDzwiekuPrzycisk.PlayOneShot(przyciskDzwiek);
                    wheel.useMotor=true;
                    guzikScript.czyOn(true);
                }
        }
}
