/*
 * Drives a boss that chases the nearest Player-tagged object inside a range band and walks back to
 * homePos when that player is farther away. It also attacks on a five-second timer, alternating a
 * special attack with normal ones. Movement sets the animator's isMoving, moveX and speed
 * parameters. The attacks run as coroutines that raise and lower animator flags along with the
 * isAttacking and specialAttack fields, and Kill is called from outside to drop heal loot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class BossController : MonoBehaviour
{
    public int damage = 1;

    [SerializeField]
    private float speed = 2f;
    [SerializeField]
    private float maxRange = 5f;
    private float minRange = 1f;

    /// <summary>
    /// Seconds until the next attack attempt; it keeps falling while the player is out of reach, so
    /// once it has run out an attack fires the first frame a player is within 5 units.
    /// </summary>
    private float attackTime = 5f;

    public string type;
    public Vector3 homePos;

    private PlayerController player;
    private DamageController damageCtrl;

    private EntityHealth health;

    private Animator animator;

    private GameObject nearest;

    private Transform target;

    public GameObject loot;

    public float lootRegenAmount;

    public bool isAttacking;
    public bool specialAttack = false;
    private bool attackDelayed;

    // Start is called before the first frame update
    private void Start()
    {
        animator = GetComponent<Animator>();
        health = GetComponent<EntityHealth>();


        target = FindObjectOfType<PlayerController>().transform;
        player = FindObjectOfType<PlayerController>();

        damageCtrl = FindObjectOfType<DamageController>();
    }

    void Update()
    {
        Vector3 position = this.transform.position;

        // The nearest player is picked again every frame by squared distance, which orders the
        // same as distance without a square root.
        nearest = GameObject.FindGameObjectsWithTag("Player")
            .OrderBy(o => (o.transform.position - position).sqrMagnitude)
            .FirstOrDefault();

        player = nearest.GetComponent<PlayerController>();
        target = player.transform;

        // From minRange to maxRange the boss chases; closer than minRange neither branch runs and
        // it stays put; beyond maxRange it heads home.
        if (Vector3.Distance(target.position, transform.position) <= maxRange && Vector3.Distance(target.position, transform.position) >= minRange)
        {
            FollowPlayer();
        }
        else if (Vector3.Distance(target.position, transform.position) >= maxRange)
        {
            GoHome();
            animator.SetBool("isMoving", false);
        }

        // Exact equality works because Vector3.MoveTowards returns the target itself once it is
        // within one step.
        if (Vector3.Distance(transform.position, homePos) == 0)
        {
            animator.SetBool("isMoving", false);
        }

        attackTime -= Time.deltaTime;

        if(Vector3.Distance(target.position, transform.position) <= 5f && attackTime <= 0)
        {
            // If a player stays in range, the special attack fires at 5 seconds and keeps
            // specialAttack true for 21 seconds, so the ticks at 10, 15, 20 and 25 are normal
            // attacks and the one at 30 is special again.
            if(specialAttack == false)
            {
                StartCoroutine(specialAttack1());
            }
            else
            {
                if(isAttacking == false)
                {
                    StartCoroutine(attackPlayer());
                }
            }
            // Reset even when no attack started because isAttacking was still true.
            attackTime = 5f;
        }

        // The distance moved this frame, from the position taken at the top of Update; 0 standing still.
        animator.SetFloat("speed", (transform.position - position).magnitude);
    }

    public void FollowPlayer()
    {
        animator.SetBool("isMoving", true);

        if (target.position.x > transform.position.x)
        { // If the player is to the right of the enemy
            animator.SetFloat("moveX", 1);
        }
        else if (target.position.x < transform.position.x)
        { // If the player is to the left of the enemy
            animator.SetFloat("moveX", 0);
        }

        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);

        if (Vector3.Distance(target.position, transform.position) <= minRange || Vector3.Distance(target.position, transform.position) >= maxRange)
        {
            animator.SetBool("isMoving", false);
        }

    }

    public void GoHome()
    {
        animator.SetBool("isMoving", true);

        if (homePos.x > transform.position.x)
        { // If the homePos is to the right of the enemy
            animator.SetFloat("moveX", 1);
        }
        else if (homePos.x < transform.position.x)
        { // If the homePos is to the left of the enemy
            animator.SetFloat("moveX", 0);
        }

        transform.position = Vector3.MoveTowards(transform.position, homePos, speed * Time.deltaTime);

        if (Vector3.Distance(transform.position, homePos) == 0)
        {
            animator.SetBool("isMoving", false);
        }
    }

    /// <summary>
    /// Called by DamageController with the boss's transform; the loot's regenValue is what
    /// DamageController adds to a player's health on touching a Heal-tagged object.
    /// </summary>
    public void Kill(Transform ennemy)
    {
        var lootPrefab = Instantiate(loot, ennemy.transform.position, Quaternion.identity);

        HealLoot healLoot = lootPrefab.GetComponent<HealLoot>();

        healLoot.regenValue = lootRegenAmount;
    }

    IEnumerator attackPlayer()
    {
        animator.SetBool("isAttacking", true);

        isAttacking = true;

        yield return new WaitForSeconds(1f);

        animator.SetBool("isAttacking", false);

        isAttacking = false;
    }

    IEnumerator specialAttack1()
    {
        animator.SetBool("specialAttack", true);

        specialAttack = true;
        isAttacking = true;

        yield return new WaitForSeconds(1f);

        isAttacking = false;

        animator.SetBool("specialAttack", false);

        // specialAttack stays true through this wait, which routes the following timer ticks to
        // attackPlayer.
        yield return new WaitForSeconds(20f);

        specialAttack = false;
    }
}
