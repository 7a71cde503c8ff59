/*
 * Handles a player's hits in both directions. Contact with a melee enemy hurts the player, with a
 * one-second cooldown and a red flash; while vulnerable is false during a dash, the enemy is
 * damaged instead. Trigger contacts let an attacking player chip ore and hostile objects by
 * playerDamage. Once such an object's health is at or below zero, it is destroyed, score goes to
 * playerIndex and ore shards are given. It also collects heal loot and tombstones and moves a
 * dashing player across bridges, and playerDamage is recomputed each frame so PotionController's
 * multiplier changes apply at once.
 */
using UnityEngine;

public class DamageController : MonoBehaviour
{
    public int playerIndex;

    /// <summary>
    /// Counts down every frame and gates damage; its starting value of one second also ignores hits
    /// in the player's first second.
    /// </summary>
    public float waitToHurt = 1f;

    [SerializeField]
    private Stat health;

    public Collider2D playerCollider;
    public Collider2D pickaxe;

    private PlayerController player;
    private EntityHealth obstacle;
    private OreCounter oreCounter;
    private ScoreController scoreController;

    public GameObject breakAnimation;
    public GameObject ennemyHurtAnimation;

    public float baseDamage = 1f;
    /// <summary>
    /// Raised by PotionController's strength potion and set back to 1 when it ends.
    /// </summary>
    public float damageMultiplier = 1f;
    public float playerDamage;
    public float flashCounter;
    private bool flashIsActive;
    public float flashLength = .2f;
    public bool vulnerable = true;
    private SpriteRenderer playerSprite;

    public AudioSource destroyAudio;
    public AudioSource hurtAudio;
    public AudioSource killAudio;


    void Start()
    {
        player = GetComponent<PlayerController>();
        obstacle = FindObjectOfType<EntityHealth>();
        oreCounter = GetComponent<OreCounter>();
        playerSprite = GetComponent<SpriteRenderer>();
        scoreController = GameObject.Find("GameController").GetComponent<ScoreController>();
        flashCounter = flashLength;
    }

    void Update()
    {
        playerDamage = baseDamage * damageMultiplier;
        waitToHurt -= Time.deltaTime;
        flashCounter -= Time.deltaTime;

        if(flashIsActive == true)
        {
            // The flash alternates over flashLength: with 0.2 seconds it is red above 0.18, white
            // to 0.12, red to 0.08, white to 0.04, red to 0, then white and the flash stops.
            if(flashCounter > flashLength * .9f)
            {
                playerSprite.color = new Color(0.5f, 0.1f, 0.1f, 1f);
            }
            else if (flashCounter > flashLength * .6)
            {
                playerSprite.color = new Color(1f, 1f, 1f, 1f);
            }
            else if (flashCounter > flashLength * .4)
            {
                playerSprite.color = new Color(0.5f, 0.1f, 0.1f, 1f);
            }
            else if (flashCounter > flashLength * .2)
            {
                playerSprite.color = new Color(1f, 1f, 1f, 1f);
            }
            else if (flashCounter > flashLength * .0)
            {
                playerSprite.color = new Color(0.5f, 0.1f, 0.1f, 1f);
            }
            else
            {
                playerSprite.color = new Color(1f, 1f, 1f, 1f);
                flashIsActive = false;
            }
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        EnnemyController ennemy = collision.gameObject.GetComponent<EnnemyController>();

        if (ennemy != null && ennemy.type == "melee")
        {
            // Abilities sets vulnerable false for the length of a dash, which turns contact with a
            // melee enemy into damage dealt to it.
            if(vulnerable == true)
            {
                if (waitToHurt <= 0)
                {
                    HurtAnimation();
                    health.MyCurrentValue -= ennemy.damage;
                    waitToHurt = 1.0f;
                    hurtAudio.Play();
                }
            }
            else
            {
                ennemy.gameObject.GetComponent<EntityHealth>().entityHealth -= playerDamage;
                EnnemyHurtAnimation(ennemy.gameObject.transform.position);
            }
        }

        if (collision.gameObject.tag == "Heal")
        {
            HealLoot loot = collision.gameObject.GetComponent<HealLoot>();

            health.MyCurrentValue += loot.regenValue;

            Destroy(collision.gameObject);
        }

        if(collision.gameObject.tag == "Tombstone")
        {
            // A tombstone holds the ores a player carried at death, and whoever touches it
            // collects them.
            int tombstoneNormal = collision.gameObject.GetComponent<Tombstone>().oreNormal;
            int tombstoneRare = collision.gameObject.GetComponent<Tombstone>().oreRare;

            oreCounter.giveShard("normal", tombstoneNormal);
            oreCounter.giveShard("rare", tombstoneRare);

            Destroy(collision.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        EntityHealth obstacle = collision.gameObject.GetComponent<EntityHealth>();

        //OBSTACLES

        if (collision.gameObject.tag == "ore_normal" || collision.gameObject.tag == "ore_rare" || collision.gameObject.tag == "Hostile")
        {
            // isAttacking is true only during PlayerController's attack window, and this runs only
            // when an overlap begins, so an overlap must start inside the window to deal damage.
            if (player.isAttacking == true)
            {
                obstacle.entityHealth -= playerDamage;

                if (collision.gameObject.tag == "Hostile")
                {
                    EnnemyHurtAnimation(collision.gameObject.transform.position);
                }
                else if(collision.gameObject.tag == "ore_normal")
                {
                    BreakAnimation(collision.gameObject.transform.position);
                }
                else if(collision.gameObject.tag == "ore_rare")
                {
                    BreakAnimation(collision.gameObject.transform.position);
                }
            }
        }

        //BRIDGE
        if (collision.gameObject.name == "BridgeLeft" && vulnerable == false)
        {
            // A dashing player touching a bridge end is moved 6 units across, and the dash is
            // shortened to 0.1 seconds so it ends soon after.
            GetComponent<Rigidbody2D>().MovePosition(new Vector2(transform.position.x + 6, transform.position.y));
            GetComponent<Abilities>().dashTime = 0.1f;
        }

        if (collision.gameObject.name == "BridgeRight" && vulnerable == false)
        {
            GetComponent<Rigidbody2D>().MovePosition(new Vector2(transform.position.x - 6, transform.position.y));
            GetComponent<Abilities>().dashTime = 0.1f;
        }

        // This runs on every trigger entry with an EntityHealth, so an object already at zero is
        // also finished off here.
        if (obstacle != null && obstacle.entityHealth <= 0)
        {
            // Destroy takes effect at the end of the frame, so the components read below are still
            // available.
            Destroy(collision.gameObject);

            BossController boss = collision.gameObject.GetComponent<BossController>();

            // The boss check comes first whatever the tag, so a boss earns bossKill and never
            // meleeKill.
            if (boss != null)
            {
                boss.Kill(collision.transform);
                killAudio.Play();
                scoreController.updateScore(playerIndex, "bossKill");
            }
            else if(collision.gameObject.tag == "Hostile")
            {
                // The EnnemyController hit spawns its own loot at its transform.
                EnnemyController ennemy = collision.gameObject.GetComponent<EnnemyController>();
                ennemy.Kill(collision.transform);
                killAudio.Play();
                scoreController.updateScore(playerIndex, "meleeKill");
            }

            // Each ore destroyed gives one shard of its kind and the matching score.
            if(collision.gameObject.tag == "ore_normal")
            {
                destroyAudio.Play();
                scoreController.updateScore(playerIndex, "oreNormal");
                oreCounter.giveShard("normal", 1);
            }
            else if (collision.gameObject.tag == "ore_rare")
            {
                destroyAudio.Play();
                scoreController.updateScore(playerIndex, "oreRare");
                oreCounter.giveShard("rare", 1);
            }
        }
    }

    private void BreakAnimation(Vector2 position)
    {
        Vector3 positionGenerator = new Vector3(position.x, position.y, -1);

        Instantiate(breakAnimation, positionGenerator, Quaternion.identity);
    }

    private void EnnemyHurtAnimation(Vector2 position)
    {
        Vector3 positionGenerator = new Vector3(position.x, position.y, -1);

        Instantiate(ennemyHurtAnimation, positionGenerator, Quaternion.identity);
    }

    public void HurtAnimation()
    {
        flashIsActive = true;
        flashCounter = flashLength;
    }

    /// <summary>
    /// Used by BossWeapon; it shares waitToHurt with melee contact, so hits from both sources
    /// within the same second count once.
    /// </summary>
    public void HurtPlayer(int damage)
    {
        if (waitToHurt <= 0)
        {
            HurtAnimation();
            health.MyCurrentValue -= damage;
            waitToHurt = 1.0f;
            hurtAudio.Play();
        }
    }
}
