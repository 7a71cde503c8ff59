/*
 * Runs a timed dash for one player. Each frame it reads whether the dash is unlocked for this
 * playerId from the O1Controller found by name. While dash is set, it keeps DamageController
 * invulnerable and latches a direction from the Mover's movement input. It then overwrites the
 * Rigidbody velocity in that direction every frame until dashTime runs out, and the end of the
 * dash resets all the flags for the next one.
 */
using UnityEngine;

public class Abilities : MonoBehaviour
{
    public int playerId;

    private Mover mover;
    private DamageController damageController;
    private O1Controller o1Controller;

    /// <summary>
    /// Length of one dash in seconds; dashTime is refilled to it whenever a dash ends.
    /// </summary>
    private float startDashTime = 0.75f;

    public bool dashUnlocked;
    public bool dash;
    private bool dashRight;
    private bool dashLeft;
    private bool dashUp;
    private bool dashDown;
    public float dashForce = 20f;
    public float dashTime;

    void Start()
    {
        mover = this.GetComponent<Mover>();
        damageController = this.GetComponent<DamageController>();
        o1Controller = GameObject.Find("Oldman1Controller").GetComponent<O1Controller>();

        dashTime = startDashTime;
    }

    // Update is called once per frame
    private void Update()
    {
        if (playerId == 0)
        {
            dashUnlocked = o1Controller.dashUnlocked_1;
        }
        else if (playerId == 1)
        {
            dashUnlocked = o1Controller.dashUnlocked_2;
        }

        if (dashUnlocked)
        {
            if (dash == true)
            {
                mover.dash = true;

                // DamageController sets dashTime to 0.1 from outside to cut a dash short when the
                // player crosses a bridge.
                if (dashTime <= 0)
                {
                    mover.dash = false;
                    dash = false;
                    dashTime = startDashTime;
                    dashRight = false;
                    dashLeft = false;
                    dashUp = false;
                    dashDown = false;
                    damageController.vulnerable = true;
                }
                else
                {
                    dashTime -= Time.deltaTime;
                    damageController.vulnerable = false;

                    // The direction needs the other axis inside a 0.5 band: movement (0.3, 0.8)
                    // gives up, while (0.7, 0.7) matches no branch, so that frame latches nothing.
                    if (mover.movement.x > 0 & mover.movement.y < 0.5 & mover.movement.y > -0.5)
                    {
                        dashRight = true;
                    }
                    else if (mover.movement.x < 0 & mover.movement.y < 0.5 & mover.movement.y > -0.5)
                    {
                        dashLeft = true;
                    }
                    else if (mover.movement.y > 0 & mover.movement.x < 0.5 & mover.movement.x > -0.5)
                    {
                        dashUp = true;
                    }
                    else if (mover.movement.y < 0 & mover.movement.x < 0.5 & mover.movement.x > -0.5)
                    {
                        dashDown = true;
                    }

                }

            }
        }

        // Flags stay set until the dash ends, so if several get set over the frames, right wins
        // over left, left over up, and up over down.
        if (dashRight == true)
        {
            DashRight();
        }
        else if (dashLeft == true)
        {
            DashLeft();
        }else if(dashUp == true)
        {
            DashUp();
        }
        else if (dashDown == true)
        {
            DashDown();
        }
    }

    private void DashRight()
    {
        mover.rb.velocity = Vector2.right * dashForce;
    }

    private void DashLeft()
    {
        mover.rb.velocity = Vector2.left * dashForce;
    }

    private void DashUp()
    {
        mover.rb.velocity = Vector2.up * dashForce;
    }

    private void DashDown()
    {
        mover.rb.velocity = Vector2.down * dashForce;
    }
}
