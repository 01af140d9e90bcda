/*
 * Shows or hides the assigned piorun object at scene start, depending on whether the saved
 * PiorunActive preference equals 1.
 */
using UnityEngine;

public class Piorun : MonoBehaviour
{
    public GameObject piorun;
    public int PiorunActive;

    void Start()
    {
        PiorunActive = PlayerPrefs.GetInt("PiorunActive", 0);
        if (PiorunActive == 1)
        {
            piorun.SetActive(true);
        }
        else
        {
            piorun.SetActive(false);
        }
    }
}
