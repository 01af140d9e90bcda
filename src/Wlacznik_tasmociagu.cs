/*
 * The first time any collider enters this trigger, this switch starts ten wheel joint motors and
 * plays the button animation and click sound. The button's przycisk flag then blocks repeats.
 */
using UnityEngine;

public class Wlacznik_tasmociagu : MonoBehaviour
{
    private Animator animatorPrzycisk;
    public GameObject guzik;
    /// <summary>
    /// This is a public field, not looked up by the Sound tag in Start as in the engine switch, so
    /// it must be assigned in the inspector.
    /// </summary>
    public AudioSource zrodloDzwiekuPrzycisk;
    public AudioClip przyciskDzwiek;
    
    public WheelJoint2D wheel_1;
    public WheelJoint2D wheel_2;
    public WheelJoint2D wheel_3;
    public WheelJoint2D wheel_4;
    public WheelJoint2D wheel_5;
    public WheelJoint2D wheel_6;
    public WheelJoint2D wheel_7;
    public WheelJoint2D wheel_8;
    public WheelJoint2D wheel_9;
    public WheelJoint2D wheel_10;

    void Start()
        {
            animatorPrzycisk = guzik.GetComponent<Animator>();
        }
    private void OnTriggerEnter2D (Collider2D other)
        {
            przycisk guzikScript = guzik.GetComponent<przycisk>();
            if (!guzikScript.czyOn())
                {                        
                    animatorPrzycisk.SetTrigger("ON");
                    zrodloDzwiekuPrzycisk.PlayOneShot(przyciskDzwiek);
                    // All ten joints must be assigned. Each motor runs with the speed and torque
                    // set on its own joint.
                    wheel_1.useMotor=true;
                    wheel_2.useMotor=true;
                    wheel_3.useMotor=true;
                    wheel_4.useMotor=true;
                    wheel_5.useMotor=true;
                    wheel_6.useMotor=true;
                    wheel_7.useMotor=true;
                    wheel_8.useMotor=true;
                    wheel_9.useMotor=true;
                    wheel_10.useMotor=true;
                    guzikScript.czyOn(true);
                }
        }
}
