using UnityEngine;

/// <summary>
/// Shows an instruction hint when the player enters this trigger and hides it once GameMaster
/// counts at least one water drop.
/// </summary>
public class InstrukcjaCollect : MonoBehaviour
{
    public GameObject Instrukcja;
    private Animator animatorInstrukcja;
    private GameMaster gm;

    void Start()
    {
        animatorInstrukcja = Instrukcja.GetComponent<Animator>();
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
    }

    void Update()
    {
        // The "znikanie" trigger is set again on every frame after the first drop, not only once.
        if (gm.waterDrop >= 1)
            animatorInstrukcja.SetTrigger("znikanie");
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
            animatorInstrukcja.SetTrigger("on");
    }
}
