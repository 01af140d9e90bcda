/*
 * Turns a mouse drag into a launch of the player's Rigidbody2D. Pressing records the start point,
 * and each frame while the button is held the code measures the pull, caps its length at jumpMax,
 * and aims an arrow and a fading line from the player. Releasing applies force along the capped
 * pull. Ground collisions decide when another drag may start: leaving the ground sets isJumping,
 * and touching the ground or a 100-frame counter clears it. A PowerJump trigger raises jumpMax for
 * a span of frames, and leg rotations switch between a rest pose and a spread pose with isJumping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpNewMouse : MonoBehaviour {
    /// <summary>
    /// Force multiplier applied to each capped pull component on release.
    /// </summary>
    public float jumpHeight;
    /// <summary>
    /// Longest pull, in screen pixels, that still adds force; Start sets it to 110 or 100, and a
    /// PowerJump pickup raises it.
    /// </summary>
    public float jumpMax;
    /// <summary>
    /// Pull length divided by jumpMax; above 1 means the pull is scaled down to the cap.
    /// </summary>
    public float jumpLim;
    public float actualSpeed;
    /// <summary>
    /// Down1 and Down2 hold the press point's y and x, and Up1 and Up2 hold the current or release
    /// point's y and x, all in screen pixels.
    /// </summary>
    public float Down1, Down2, Up1, Up2;
    /// <summary>
    /// Press point minus current point, so the force points opposite the drag: dragging down and
    /// left gives positive values that push up and right. a is their squared length and b is the
    /// length.
    /// </summary>
    public float jumpStrongUp, jumpStrongLeft, a, b;

    public bool isJumping;
    public bool clicked;

    /// <summary>
    /// Frames spent airborne; at 100 isJumping is cleared even without a ground contact.
    /// </summary>
    public int nextJump;
    /// <summary>
    /// Frames since the last PowerJump pickup; starting above 500 keeps the countdown in Update
    /// idle until a pickup resets it to 0.
    /// </summary>
    public int powerJumpTime = 501;

    private AudioSource zrodloDzwieku;
    public AudioClip ladowanie;

    public GameObject player;
    GameMaster gm;

    public GameObject JumpArrow;

	public GameObject JumpArrowHead;

    public GameObject LeftLeg;

    public GameObject RightLeg;

    void Start ()
    {
        // Both lookups need objects tagged Sound and GameMaster in the scene; the AudioSource
        // plays the landing clip.
        zrodloDzwieku = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
		// Starts the arrow with almost no length, so it shows nothing until a drag scales it.
		this.JumpArrow.transform.localScale = new Vector3(0.01f, 2.0F, 2f);
        LeftLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 85));
        RightLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 95));

        // Normal pull cap, 110 when gm.SuperJump is 1 and 100 otherwise; the same choice is made
        // again when a PowerJump wears off.
        if(gm.SuperJump == 1)
        {
            jumpMax = 110f;
        }
        else
        {
            jumpMax = 100f;
        }
    }

    void Update ()
    {
        // While paused, any drag in progress is dropped and its arrow hidden, so a press made on a
        // menu cannot launch on resume.
        if(Time.timeScale == 0)
        {
            isJumping = false;
            clicked = false;
            this.JumpArrow.SetActive(false);
            this.JumpArrowHead.SetActive(false);
        }
        if(Time.timeScale != 0) {

            // A new drag can begin only when the player is grounded and no drag is already active.
            if (Input.GetMouseButtonDown(0) && !isJumping && !clicked)
            {
                Down1 = Input.mousePosition.y;
                Down2 = Input.mousePosition.x;
                clicked = true;
                this.JumpArrow.SetActive(true);
				this.JumpArrowHead.SetActive(true);
            }
            if (clicked)
            {
                Up1 = Input.mousePosition.y;
                Up2 = Input.mousePosition.x;
                jumpStrongUp = Down1 - Up1;
                jumpStrongLeft = Down2 - Up2;
                a = jumpStrongUp * jumpStrongUp + jumpStrongLeft * jumpStrongLeft;
                b = Mathf.Sqrt(a);

                // Example: a press at (200,300) with the mouse now at (40,180) gives
                // jumpStrongLeft 160, jumpStrongUp 120 and b 200. With jumpMax 100, jumpLim is 2,
                // so both components are halved to 80 and 60, which keeps the direction and caps
                // the length at 100.
                jumpLim = b / jumpMax;
                if (jumpLim > 1)
                {
                    jumpStrongUp = jumpStrongUp / jumpLim;
                    jumpStrongLeft = jumpStrongLeft / jumpLim;
                }

				this.JumpArrow.transform.position = player.transform.position;
				this.JumpArrowHead.transform.position = player.transform.position;

				// The arrow body sits at half the scaled pull (divided by 200) and the head at the
				// full scaled pull (divided by 100), so the head marks the tip; both use z 10.
				this.JumpArrow.transform.position = new Vector3 (player.transform.position.x + jumpStrongLeft/200, player.transform.position.y + jumpStrongUp/200, 10f);
				this.JumpArrowHead.transform.position = new Vector3 (player.transform.position.x + jumpStrongLeft/100, player.transform.position.y + jumpStrongUp/100, 10f);
                

                // Below the cap the arrow length grows with the pull, so a 45-pixel pull gives an
                // x scale of 1; past the cap the scale is held at 2.
                if (jumpLim <= 1)
                {
                    this.JumpArrow.transform.localScale = new Vector3((jumpLim * jumpMax) / 45, 2.0F, 2f);
                }
                else
                {
                    this.JumpArrow.transform.localScale = new Vector3(2.0F, 2.0F, 2f);
                }
                // Atan2 of the pull gives its direction in degrees, counter-clockwise from +x,
                // which rotates both arrow parts.
                float angle = Mathf.Atan2(jumpStrongUp, jumpStrongLeft) * 180 / Mathf.PI;
				this.JumpArrow.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle ));
				this.JumpArrowHead.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle ));

                // A new short-lived line object is created every frame while dragging; each
                // destroys itself and its material after the delay.
                StartCoroutine(drawMyLine (Color.white, .01f));


            }

            // Repeats the frame loop's measure and cap so that the force uses the release
            // position.
            if (Input.GetMouseButtonUp(0) && isJumping == false && clicked == true)
            {
                Up1 = Input.mousePosition.y;
                Up2 = Input.mousePosition.x;
                jumpStrongUp = Down1 - Up1;
                jumpStrongLeft = Down2 - Up2;
                a = jumpStrongUp * jumpStrongUp + jumpStrongLeft * jumpStrongLeft;
                b = Mathf.Sqrt(a);

                jumpLim = b / jumpMax;
                if (jumpLim > 1)
                {
                    jumpStrongUp = jumpStrongUp / jumpLim;
                    jumpStrongLeft = jumpStrongLeft / jumpLim;
                }

                // Force along each axis is jumpHeight times the capped pull component, so a capped
                // pull of (80,60) with jumpHeight 5 adds (400,300).
                GetComponent<Rigidbody2D>().AddForce(Vector3.up * jumpHeight * jumpStrongUp);
                GetComponent<Rigidbody2D>().AddForce(Vector3.right * jumpHeight * jumpStrongLeft);
                
                // isJumping is not set here; it becomes true when the body leaves a ground
                // collider.
                clicked = false;
                this.JumpArrow.SetActive(false);
				this.JumpArrowHead.SetActive(false);

            }

            // Counts frames, not seconds. After a pickup sets the count to 0, the cap is restored
            // on the frame the count reaches 500 and again at 501, after which this block stops
            // running.
            if (powerJumpTime <= 500)
            {
                powerJumpTime++;
                if (powerJumpTime >= 500)
                {
                    if (gm.SuperJump == 1)
                    {
                        jumpMax = 110f;
                    }
                    else
                    {
                        jumpMax = 100f;
                    }
                }
            }

            // Spreads the legs while airborne and returns them to the rest pose otherwise.
            if(isJumping == true) {
                nextJump += 1;
                if (nextJump >= 100) {
                    isJumping = false; nextJump = 0;
                }
                LeftLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 55));
                RightLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 125));
            }
            else
            {
                LeftLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 85));
                RightLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 95));
            }
        }
    }


    void OnCollisionEnter2D(Collision2D col) {

        if (col.gameObject.tag == "Ground") {

            // Only impacts with a relative speed above 1 unit per second play the landing sound,
            // so gentle contacts stay silent.
            actualSpeed = col.relativeVelocity.magnitude;
            if (actualSpeed > 1)
            {
                zrodloDzwieku.PlayOneShot(ladowanie);
            }

            // Resets the air counter so the next flight counts from 0.
            isJumping = false; nextJump = 0;
            LeftLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 85));
            RightLeg.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 95));
        }
    }

    void OnCollisionStay2D(Collision2D col) {

        if (col.gameObject.tag == "Ground") {
            // Holds isJumping false for as long as the ground contact lasts.
            isJumping = false;
        }
    }

    void OnCollisionExit2D(Collision2D col) {

        if (col.gameObject.tag == "Ground") {
            // Leaving the ground cancels any drag in progress and hides its arrow, so a launch
            // cannot be aimed in the air.
            isJumping = true; clicked = false;
            this.JumpArrow.SetActive(false);
			this.JumpArrowHead.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col) {

        if (col.gameObject.tag == "PowerJump") {
            // Raises the cap to 600 pixels of pull, six times the force a 100 cap allows, until
            // powerJumpTime counts back up to 500.
            jumpMax = 600f;
            powerJumpTime = 0;
        }
    }

    /// <summary>
    /// Draws a half-transparent line from the player to a point one hundredth of the capped pull
    /// away, on the side the mouse was dragged toward, then removes it after duration seconds.
    /// </summary>
    IEnumerator drawMyLine(Color color, float duration = .01f) {
        GameObject myLine = new GameObject();
        myLine.transform.position = player.transform.position;
        myLine.AddComponent<LineRenderer>();
        LineRenderer lr = myLine.GetComponent<LineRenderer>();
        lr.material = new Material(Shader.Find("Particles/Alpha Blended"));
        color.a = .5f;
        lr.SetColors(color, color);
        lr.SetWidth(.05f, .05f);
        lr.sortingOrder = 10;

        Vector3 dragPoint = new Vector3(myLine.transform.position.x - jumpStrongLeft / 100f, myLine.transform.position.y - jumpStrongUp / 100f, 10f);

        lr.SetPosition(0, dragPoint);
        lr.SetPosition(1, myLine.transform.position);
        yield return new WaitForSeconds(duration);
        // The material instance was created for this line alone, so it is destroyed separately
        // from the GameObject.
        Destroy(lr.material);
        Destroy(myLine);
    }
}
