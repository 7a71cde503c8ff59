/*
 * Tracks one player's health Stat, attack window and death. Update mirrors health into
 * currentHealth and closes the attack window started by Attack after attackTime. Once health is at
 * or below zero, it leaves a tombstone holding the carried ores and respawns the player at
 * spawnpoint with full health.
 */
using Rewired;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public int baseHealth = 3;
    public int maxHealth = 3;
    [SerializeField]
    private Stat health;

    private OreCounter oreCounter;
  
    /// <summary>
    /// Attack window in seconds; DamageController only lets trigger hits land while isAttacking is
    /// true.
    /// </summary>
    private float attackTime = 0.46f;
    public GameObject tombstonePrefab;

    public GameObject spawnpoint;

    public int maxShards = 32;

    public float currentHealth;

    private Rigidbody2D rb;

    private Animator animator;

    [HideInInspector]
    public bool isWalking;
    [HideInInspector]
    public bool isAttacking;

    private float attackCounter;
    public AudioSource attackAudio;

    void Start()
    {
        animator = GetComponent<Animator>();
        oreCounter = GetComponent<OreCounter>();

        rb = GetComponent<Rigidbody2D>();

        health.Initialize(baseHealth, maxHealth);
    }

    void Update()
    {
        GetInput();

        currentHealth = health.MyCurrentValue;

        if (currentHealth <= 0)
        {
            killPlayer();
        }

        if (isAttacking == true)
        {
            attackCounter -= Time.deltaTime;

            if (attackCounter <= 0)
            {
                animator.SetBool("isAttacking", false);
                isAttacking = false;

                // The attack sound plays when the window closes, not when Attack is called.
                attackAudio.Play();
            }
        }
    }

    public void Attack()
    {
        // Pressing again during a swing restarts the full window.
        attackCounter = attackTime;
        animator.SetBool("isAttacking", true);
        isAttacking = true;
    }

    private void GetInput()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            health.MyCurrentValue += 1;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            health.MyCurrentValue -= 1;
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            oreCounter.oreNormal++;
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            oreCounter.oreRare++;
        }
    }

    public void killPlayer()
    {
        Vector3 tombstonePosition = new Vector3(transform.position.x, transform.position.y, -1);

        GameObject tombstone = Instantiate(tombstonePrefab, tombstonePosition, Quaternion.identity);
        tombstone.GetComponent<Tombstone>().oreNormal = oreCounter.oreNormal;
        tombstone.GetComponent<Tombstone>().oreRare = oreCounter.oreRare;
        oreCounter.oreNormal = 0;
        oreCounter.oreRare = 0;
        transform.position = spawnpoint.transform.position;
        // Health is refilled here, so the death check in Update does not fire again next frame.
        health.MyCurrentValue = health.MyMaxValue;
    }
}
