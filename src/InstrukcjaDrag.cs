using UnityEngine;

/// <summary>
/// Plays the hint's "znikanie" animation trigger when the player enters this collider, every time
/// the player enters it.
/// </summary>
public class InstrukcjaDrag : MonoBehaviour 
{
    public GameObject Instrukcja;
    private Animator animatorInstrukcja;
    void Start()
	{
        animatorInstrukcja = Instrukcja.GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
            animatorInstrukcja.SetTrigger("znikanie");
    }
}
