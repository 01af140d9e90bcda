/*
 * Holds two launch mechanisms on one object. Update turns a mouse drag into a capped Rigidbody2D
 * force: a press records the point and home, each held frame draws a guide line and fills argo
 * with dot spheres, and release applies jumpHeight times the capped pull and marks the body
 * airborne. The OnMouse handlers instead drag the object itself and preview a parabola with the
 * argo dots. On release, FixedUpdate moves the object by hand from a velocity proportional to its
 * offset from home, and it returns there after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpNewMouseTrajcectory : MonoBehaviour
{
    /// <summary>
    /// Both lookups need tagged objects; the cap is 110 when gm.SuperJump is 1 and 100 otherwise.
    /// </summary>
    void Start () {
        zrodloDzwieku = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        gm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();

        if (gm.SuperJump == 1)
        {
            jumpMax = 110f;
        }
        else
        {
            jumpMax = 100f;
        }
    }
    /// <summary>
    /// Scales the offset from home into the launch velocity of the hand-moved flight.
    /// </summary>
    private float force = 4;
    /// <summary>
    /// Dot markers for the predicted path; DisplayIndicators and ShowHideIndicators use every
    /// entry, so every slot must be filled first.
    /// </summary>
    public GameObject[] argo;
    Vector3 velocity;
    public int nextJump = 100;
    public int powerJumpTime = 501;
    /// <summary>
    /// Number of dots that Update creates in argo.
    /// </summary>
    private int samples = 15;
    /// <summary>
    /// Seconds of flight between successive preview dots.
    /// </summary>
    private float spacing = 0.1f;
    /// <summary>
    /// Grab point relative to the object's position, kept so that dragging does not snap the
    /// object's centre to the cursor.
    /// </summary>
    private Vector3 offset = Vector3.zero;
    /// <summary>
    /// Position at the last mouse press; the launch velocity and ReturnHome are measured from it.
    /// </summary>
    private Vector3 home = Vector3.zero;
    public float jumpHeight;
    public float jumpMax;
    public float jumpLim;
    public float actualSpeed;
    public float Down1, Down2, Up1, Up2;
    public float jumpStrongUp, jumpStrongLeft, a, b;

    public bool isJumping;
    public bool clicked;

    /// <summary>
    /// While true, FixedUpdate leaves the position alone; OnMouseUp clears it and ReturnHome sets
    /// it again.
    /// </summary>
    private bool freeze = true;
    AudioSource zrodloDzwieku;
    public AudioClip ladowanie;

    public GameObject player;
    GameMaster gm;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && isJumping == false && clicked == false)
        {
            Down1 = Input.mousePosition.y;
            Down2 = Input.mousePosition.x;
            clicked = true;
            home = transform.position;
        }
        if (clicked == true)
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
            StartCoroutine(drawMyLine(Color.white, .01f));

            // Fills argo by index, so argo must hold at least samples (15) slots. A sphere is
            // created for each empty slot, so the dots are made once and kept.
            for (int x = 0; x < samples; x++)
            {
                if (argo[x] == null)
                {
                    GameObject dot = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    dot.GetComponent<Collider>().enabled = false;
                    dot.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                    argo[x] = dot;
                }
            }


        }

        if (Input.GetMouseButtonUp(0) && isJumping == false  && clicked == true)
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

            GetComponent<Rigidbody2D>().AddForce(Vector3.up * jumpHeight * jumpStrongUp);
            GetComponent<Rigidbody2D>().AddForce(Vector3.right * jumpHeight * jumpStrongLeft);
            // Marks the body airborne at release, so another drag waits until a ground contact
            // clears the flag.
            isJumping = true;
            clicked = false;
        }

        // Frame-counted restore of the cap after a PowerJump; it fires at counts 500 and 501 and
        // then idles.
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
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {

            // The landing sound plays only above a relative speed of 1 unit per second.
            actualSpeed = col.relativeVelocity.magnitude;
            if (actualSpeed > 1)
            {
                zrodloDzwieku.PlayOneShot(ladowanie);
            }
            isJumping = false;
        }
    }
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            isJumping = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "PowerJump")
        {
            // Raises the pull cap to 600 and restarts the frame count.
            jumpMax = 600f;
            powerJumpTime = 0;
        }
    }

    /// <summary>
    /// Draws a guide line from the player to a point one hundredth of the capped pull away, on the
    /// side the mouse was dragged toward, then destroys the line and its material after duration
    /// seconds.
    /// </summary>
    IEnumerator drawMyLine(Color color, float duration = .01f)
    {
        GameObject myLine = new GameObject();
        myLine.transform.position = player.transform.position;
        myLine.AddComponent<LineRenderer>();
        LineRenderer lr = myLine.GetComponent<LineRenderer>();
        lr.material = new Material(Shader.Find("Particles/Alpha Blended"));
        lr.SetColors(color, color);
        // The line tapers from width .03 at the drag point to .05 at the player.
        lr.SetWidth(.03f, .05f);
        lr.sortingOrder = 10;
        Vector3 dragPoint = new Vector3(myLine.transform.position.x - jumpStrongLeft / 100f, myLine.transform.position.y - jumpStrongUp / 100f, 10f);

        lr.SetPosition(0, dragPoint);
        lr.SetPosition(1, myLine.transform.position);
        yield return new WaitForSeconds(duration);
        Destroy(lr.material);
        Destroy(myLine);
    }

    /// <summary>
    /// Explicit Euler step: the y component of the 3D Physics.gravity lowers velocity.y, then
    /// velocity moves the position, each scaled by the fixed step.
    /// </summary>
    void FixedUpdate()
    {

        if (!freeze)
        {
            velocity.y += Physics.gravity.y * Time.fixedDeltaTime;
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Invoked by name two seconds after OnMouseUp; restores the pre-drag state and shows the dots
    /// at home.
    /// </summary>
    void ReturnHome()
    {
        transform.position = home;
        velocity = Vector3.zero;
        freeze = true;
        ShowHideIndicators(true);
    }

    void ShowHideIndicators(bool show)
    {

        // Stacks every dot at home and hides or shows them all together.
        for (int x = 0; x < argo.Length; x++)
        {
            argo[x].GetComponent<Renderer>().enabled = show;
            argo[x].transform.position = home;
        }
    }

    void OnMouseDown()
    {

        Vector3 tempMousePosition = Input.mousePosition;
        // Sets the depth to the object's distance from the camera so that ScreenToWorldPoint lands
        // on the object's plane.
        tempMousePosition.z = transform.position.z - Camera.main.transform.position.z;
        tempMousePosition = Camera.main.ScreenToWorldPoint(tempMousePosition);

        offset = transform.position - tempMousePosition;
    }

    void OnMouseDrag()
    {
        Vector3 tempMousePosition = Input.mousePosition;
        tempMousePosition.z = transform.position.z - Camera.main.transform.position.z;
        tempMousePosition = Camera.main.ScreenToWorldPoint(tempMousePosition);

        // Moves the object under the cursor, keeping the grab offset, then refreshes the predicted
        // path.
        transform.position = tempMousePosition + offset;

        DisplayIndicators();
    }

    void OnMouseUp()
    {
        // ReturnHome is scheduled before the flight starts, so the flight is cut off after two
        // seconds.
        Invoke("ReturnHome", 2);
        // Velocity points from the dragged position back to home, scaled by force: with force 4,
        // pulling 1 unit left and 0.5 down gives (4, 2).
        velocity = force * (home - transform.position);
        freeze = false;
        ShowHideIndicators(false);
    }

    void DisplayIndicators()
    {
        // The first dot marks the current position; each later dot advances x by the launch
        // velocity times spacing and sets y from y0 + vy·t + ½·g·t².
        argo[0].transform.position = transform.position;
        Vector3 tempDot = transform.position;
        float launchVelocityY = (force * (home - transform.position)).y;
        float flightTime = 0;
        tempDot.y = 0;
        for (int x = 1; x < argo.Length; x++)
        {

            tempDot += force * (home - transform.position) * spacing;
            flightTime += spacing;
            // Example: with vy 2 and g -9.81, the dot at t 0.1 sits 0.2 − 0.049 ≈ 0.151 above the
            // start, and the dot at t 0.5 sits 1 − 1.226 ≈ −0.226, already below it.
            tempDot.y = launchVelocityY * flightTime + 0.5f * Physics.gravity.y * flightTime * flightTime + transform.position.y;
            argo[x].transform.position = tempDot;
        }
    }
}
