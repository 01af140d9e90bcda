using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash scene that loads build index 1 after five seconds.
/// </summary>
public class Intro : MonoBehaviour
{

    void Start()
    {

        // Invoke finds the method by name, so renaming DoMenu breaks this.
        Invoke("DoMenu", 5f);

    }

    public void DoMenu() {
        SceneManager.LoadScene (1);
    }
}
