/*
 * Removes this obstacle with a lava splash sound as soon as it enters a trigger tagged Lava. The
 * audio source is found by the Sound tag in Start.
 */
using UnityEngine;

public class przeszkodaMetalowa : MonoBehaviour
{
    public GameObject przeszkoda;
    private AudioSource zrodloDzwieku;
    public AudioClip pluskLavy;

    // Start is called before the first frame update
    void Start()
    {
        zrodloDzwieku = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D (Collider2D col)
        {
        if (col.CompareTag("Lava"))
            {
                zrodloDzwieku.PlayOneShot(pluskLavy, 5f);
                Destroy(this.gameObject);
            }
        }
}
