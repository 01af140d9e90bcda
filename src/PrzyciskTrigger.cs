/*
 * When the player enters this trigger, it presses the linked button once. The button and target
 * object animate, both sounds play, and the button's przycisk component is marked on so later
 * entries do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrzyciskTrigger : MonoBehaviour
{   
    private Animator animatorObiekt;
    private Animator animatorPrzycisk;
    public GameObject guzik;
    public GameObject obiekt;

    public AudioSource zrodloDzwiekuPrzycisk;
    public AudioClip przyciskDzwiek;
    public AudioClip bramaDzwiek;

    void Start()
        {
            animatorPrzycisk = guzik.GetComponent<Animator>();
            animatorObiekt = obiekt.GetComponent<Animator>();
        }

    private void OnTriggerEnter2D (Collider2D other)
        {
            if (other.tag == "Player")
            {
                przycisk guzikScript = guzik.GetComponent<przycisk>();
                // The on flag lives on the button's przycisk component, not here, so any script
                // sharing that button also sees it as pressed.
                if (!guzikScript.czyOn())
                    {                        
		                animatorPrzycisk.SetTrigger("On");
                        zrodloDzwiekuPrzycisk.PlayOneShot(przyciskDzwiek);
                        animatorObiekt.SetTrigger("Open");
                        zrodloDzwiekuPrzycisk.PlayOneShot(bramaDzwiek);
                        guzikScript.czyOn(true);
                    }
            }
        }
}
