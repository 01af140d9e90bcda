/*
 * Runs a lift while the player stays in this trigger: the wheel joint motor is on and the gear
 * body can rotate. When the player leaves, the motor turns off and the gear's rotation is frozen
 * again.
 */
using UnityEngine;

public class wlacznik_windy : MonoBehaviour
{
    public AudioSource zrodloDzwiekuPrzycisk;
     public Rigidbody2D guziczek;
    public Rigidbody2D zebatka;
    public WheelJoint2D wheel;


    // Start is called before the first frame update
    void Start()
    {
        // Replaces the inspector reference with this object's own Rigidbody2D.
        guziczek = GetComponent<Rigidbody2D>();
    }

    private void OnTriggerStay2D (Collider2D other)
        {
            if (other.tag == "Player")
            {
                wheel.useMotor=true;
                zebatka.freezeRotation = false;
            }
                    
                    
        }
    private void OnTriggerExit2D (Collider2D other)
        {
            if (other.tag == "Player")
            {
                wheel.useMotor=false;
                zebatka.freezeRotation = true;
            }
        }
}
