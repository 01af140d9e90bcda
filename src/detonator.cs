using UnityEngine;

/// <summary>
/// Fires a dynamite charge when any non-"Energy" collider enters the trigger and the linked
/// przycisk lever is not yet on. It then animates the lever, spawns an explosion at the dynamite
/// and plays the sound. It also destroys the dynamite, makes the lever solid and calls czyOn(true).
/// </summary>
public class detonator : MonoBehaviour
{
    public GameObject dynamit;
    public GameObject wybuch;

    private Animator animatorDzwignia;
    public GameObject dzwignia;
    private AudioSource zrodloDzwiekuDynamit;
    public AudioClip dynamitDzwiek;

    void Start()
    {
        animatorDzwignia = dzwignia.GetComponent<Animator>();
        zrodloDzwiekuDynamit = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Objects tagged "Energy" pass through without setting off the charge.
        if (other.CompareTag("Energy")) return;


        przycisk dzwigniaScript = dzwignia.GetComponent<przycisk>();
        if (!dzwigniaScript.czyOn())
        {
            animatorDzwignia.SetTrigger("On");
            // The position is read before Destroy(dynamit) runs, because the dynamite object is
            // gone after this frame.
            wybuch.transform.position = dynamit.transform.position;
            Instantiate(wybuch);
            zrodloDzwiekuDynamit.PlayOneShot(dynamitDzwiek);
            
            Destroy(dynamit);
            // Turning off isTrigger makes the lever a solid collider from now on.
            dzwignia.GetComponent<Collider2D>().isTrigger = false;
            dzwigniaScript.czyOn(true);
        }
    }
}
