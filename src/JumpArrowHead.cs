using UnityEngine;

/// <summary>
/// Holds a JArrowHead reference set in the Inspector; Start does nothing.
/// </summary>
public class JumpArrowHead : MonoBehaviour 
{
    public GameObject JArrowHead;

    void Start()
    {

    }
}
