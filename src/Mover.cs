/*
 * Moves one Rewired player's character through a Rigidbody2D in FixedUpdate and feeds the stick
 * axes to the Animator. While dash is true, the normal input movement is skipped.
 */
using UnityEngine;
using Rewired;

public class Mover : MonoBehaviour
{
    public int playerId;
    private Player player;
    public float moveSpeed = 4f;
    public float boostMultiplier = 1f;

    public bool dash;
    private Vector2 inputVector = Vector2.zero;
    //Components
    public Rigidbody2D rb;
    private Animator animator;

    //Movement
    public Vector2 movement;

    private void Awake()
    {
        player = ReInput.players.GetPlayer(playerId);
    }

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();   
    }

    void FixedUpdate()
    {
        
        Move();

        inputVector = new Vector2(player.GetAxis("Move Horizontal"), player.GetAxis("Move Vertical"));


        if (dash == false)
        {
            // Normalising makes any non-zero input move at full speed in every direction. With
            // moveSpeed 4, boost 1 and a 0.02 s step, each step covers 0.08 units.
            rb.MovePosition(rb.position + inputVector.normalized * moveSpeed * boostMultiplier * Time.fixedDeltaTime);
        }
        
    }

    void Move()
    {
        movement.x = player.GetAxis("Move Horizontal");
        movement.y = player.GetAxis("Move Vertical");

        animator.SetFloat("moveX", movement.x);
        animator.SetFloat("moveY", movement.y);
        animator.SetFloat("Speed", movement.sqrMagnitude);
        // The last direction is stored only when an axis is pushed past 0.9, so releasing the
        // stick keeps the previous facing.
        if (movement.x >= 0.9 || movement.x <= -0.9 || movement.y >= 0.9 || movement.y <= -0.9)
        {
            animator.SetFloat("lastMoveX", movement.x);
            animator.SetFloat("lastMoveY", movement.y);
        }
    }
}
