using UnityEngine;

/// <summary>
/// Destroys a reactor when an "ExplosionForce" trigger reaches it: it awards 5000 points, spawns
/// effects, swaps the sprite, then ends the game after a delay.
/// </summary>
public class GameOver : MonoBehaviour
{
	public GameObject pointsAnimation;

	public GameObject reactor;
	public GameObject energia;
	public GameObject eksplozja;
	public SpriteRenderer reactorImage;
	public Sprite reactorDestroyed;
	private GameMaster gm;
	private bool destroyed;
	/// <summary>
	/// Counts frames, not seconds, after destruction, so the 150-frame delay lasts longer at lower
	/// frame rates.
	/// </summary>
	private int TimeToEnd;

	// Use this for initialization
	void Start () 
	{
		gm =  GameObject.FindGameObjectWithTag ("GameMaster").GetComponent<GameMaster>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (destroyed) 
		{
			TimeToEnd++;
		}
		// Once the count reaches 150, gameover is set again on every later frame; it is never
		// cleared here.
		if (TimeToEnd >= 150) 
		{
			gm.gameover = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
            // The destroyed flag makes the reaction one-shot, even though the trigger can be
            // entered again.
            if (col.CompareTag ("ExplosionForce") && !destroyed) 
			{
            // Moves the referenced template to the reactor and then clones it, so the clone
            // appears there and the template keeps that position.
            pointsAnimation.transform.position = reactor.transform.position;
            Instantiate(pointsAnimation);
			gm.points += 5000;

            energia.transform.position = reactor.transform.position;
            Instantiate(energia);

            eksplozja.transform.position = reactor.transform.position;
            Instantiate(eksplozja);
            
            destroyed = true;
			reactorImage.sprite = reactorDestroyed;
            }
    }
}
