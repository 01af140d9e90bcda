using UnityEngine;

/// <summary>
/// Holds whether a switch has already been used, so each trigger script fires only once.
/// </summary>
public class przycisk : MonoBehaviour
{
    private bool przyciskOn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Setter and getter overloads of czyOn share one field.
    /// </summary>
    public void czyOn(bool przyciskOn)
    { this.przyciskOn=przyciskOn;}

    public bool czyOn()
    { return przyciskOn;}
}
