/*
 * Drives one enemy. Each frame it finds the nearest object tagged Player and walks toward it while
 * within maxRange, setting walking animation values; when the player is farther away, it stops the
 * walk animation. Touching a player pushes the enemy back. An attacking player's trigger knocks it
 * back further, but only while its health is above that player's damage. Kill spawns a heal pickup
 * carrying lootRegenAmount at a given position.
 */
using UnityEngine;
using Rewired;
using System.Linq;

public class EnnemyController : MonoBehaviour
{
    public string type; 
    public int damage = 1;

    [SerializeField]
    private float speed = 2f;

    [SerializeField]
    private float maxRange = 5f;
    /// <summary>
    /// Never assigned in this class, so it keeps its default of 0 and the lower distance bound
    /// admits any distance.
    /// </summary>
    private float minRange;

    private PlayerController player;

    private EntityHealth health;

    private GameObject nearest;

    private Animator myAnim;
    private Transform target;
    public GameObject loot;
    public float lootRegenAmount;


    private void Start()
    {
         myAnim = GetComponent<Animator>();
         health = GetComponent<EntityHealth>();
    }

    private void Update()
    {
        // Rebuilding the position from x and y sets z to 0 every frame.
        transform.position = new Vector2(transform.position.x, transform.position.y);

        Vector3 position = this.transform.position;
        // Sorts all players by squared distance, which gives the same order as true distance
        // without needing a square root.
        nearest = GameObject.FindGameObjectsWithTag("Player")
            .OrderBy(o => (o.transform.position - position).sqrMagnitude)
            .FirstOrDefault();

        player = nearest.GetComponent<PlayerController>();
        target = player.transform;

        // Example with maxRange 5: at distance 3 the enemy follows; at exactly 5 the first test
        // still passes and it follows; at 6 it stays put with the walk animation off.
        if (Vector3.Distance(target.position, transform.position) <= maxRange && Vector3.Distance(target.position, transform.position) >= minRange)
        {
            FollowPlayer();
        }
        else if (Vector3.Distance(target.position, transform.position) >= maxRange)
        {
            myAnim.SetBool("isMoving", false);
        }
      
    }

    public void FollowPlayer()
    {
        myAnim.SetBool("isMoving", true);
        myAnim.SetFloat("moveX", target.position.x - transform.position.x);
        myAnim.SetFloat("moveY", target.position.y - transform.position.y);
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);

        if (Vector3.Distance(target.position, transform.position) <= minRange || Vector3.Distance(target.position, transform.position) >= maxRange)
        {
            myAnim.SetBool("isMoving", false);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Adds the player-to-enemy offset once, doubling their separation: with the enemy at
            // (2,0) and the player at (1,0), the enemy moves to (3,0).
            Vector2 distance = transform.position - other.transform.position;
            transform.position = new Vector2(transform.position.x + distance.x, transform.position.y + distance.y);

        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Uses the player whose trigger touched, so only that player's attack and damage count.
        PlayerController player = other.gameObject.GetComponent<PlayerController>();
        DamageController damageCtrl = other.gameObject.GetComponent<DamageController>();
        if (player != null && player.isAttacking && health.entityHealth > damageCtrl.playerDamage)
        {
            Vector2 distance = transform.position - other.transform.position;
            // Adds twice the offset, tripling the separation along the same line.
            transform.position = new Vector2(transform.position.x + (distance.x * 2), transform.position.y + (distance.y * 2));
        }

    }

    public void Kill(Transform ennemy)
    {
        // The loot gets z -1, and its HealLoot regenValue is copied from this enemy's
        // lootRegenAmount.
        GameObject newLoot = Instantiate(loot, new Vector3(ennemy.position.x, ennemy.position.y, -1), Quaternion.identity);
        newLoot.GetComponent<HealLoot>().regenValue = lootRegenAmount;
    }
}
