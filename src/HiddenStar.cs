using UnityEngine;

/// <summary>
/// Records a found hidden star by writing "HStar{N}" = 1 when the player touches it; re-entering
/// rewrites the same value.
/// </summary>
public class HiddenStar : MonoBehaviour 
{
	/// <summary>
	/// Set in the Inspector to a value from 1 to 13; any other number makes the trigger write
	/// nothing.
	/// </summary>
	public int HiddenStarNumber;
	void Start () 
	{
	
	}
	
	void Update () 
	{
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Compares the tag as a string; the other scripts use CompareTag for the same check.
		if (other.tag == "Player")
		{
			switch(HiddenStarNumber)
			{
			case 1:
                PlayerPrefs.SetInt("HStar1", 1);
				break;
			case 2:
                PlayerPrefs.SetInt("HStar2", 1);
				break;
			case 3:
                PlayerPrefs.SetInt("HStar3", 1);
				break;
			case 4:
                PlayerPrefs.SetInt("HStar4", 1);
				break;
			case 5:
                PlayerPrefs.SetInt("HStar5", 1);
				break;
			case 6:
                PlayerPrefs.SetInt("HStar6", 1);
				break;
			case 7:
                PlayerPrefs.SetInt("HStar7", 1);
				break;
			case 8:
                PlayerPrefs.SetInt("HStar8", 1);
				break;
			case 9:
                PlayerPrefs.SetInt("HStar9", 1);
				break;
			case 10:
                PlayerPrefs.SetInt("HStar10", 1);
				break;
			case 11:
                PlayerPrefs.SetInt("HStar11", 1);
				break;
			case 12:
                PlayerPrefs.SetInt("HStar12", 1);
				break;
			case 13:
                PlayerPrefs.SetInt("HStar13", 1);
				break;

			}
		}
	}
}
