using UnityEngine;

/// <summary>
/// Holds a JArrow reference set in the Inspector; Start does nothing.
/// </summary>
public class JumpArrow : MonoBehaviour 
{
    public GameObject JArrow;

    void Start () 
	{
	
	}
}
