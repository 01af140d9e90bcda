/*
 * When the player touches this treasure, spawns the points animation at the treasure's position
 * and removes this object three seconds later.
 */
using UnityEngine;

public class ZdobyciePunktow : MonoBehaviour
{
    public GameObject pointsAnimation;
    public GameObject skarb;

    // Start is called before the first frame update
    void Start()
    {
        
    }

     void OnTriggerEnter2D (Collider2D col)  
     {
         if (col.CompareTag("Player"))
         {
             pointsAnimation.transform.position = skarb.transform.position;
             Instantiate(pointsAnimation);
             Destroy(gameObject, 3.0f);
         }
     }  
}
