/*
 * Applies potion effects to two players, with index 0 picking player1 and any other index player2.
 * A heal adds healAmount to the health Stat at once, while speed and strength run five-second
 * coroutines on the player's Mover or DamageController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PotionController : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;

    public int healAmount = 5;
    public float speedMultiplier = 1.5f;
    public float strengthMultiplier = 2.0f;
    public int cooldown = 10;

    [SerializeField]
    private Stat health_1;
    [SerializeField]
    private Stat health_2;

    private DamageController damageController_1;
    private DamageController damageController_2;
    private Mover mover_1;
    private Mover mover_2;

    // Start is called before the first frame update
    private void Start()
    {
        mover_1 = player1.GetComponent<Mover>();
        mover_2 = player2.GetComponent<Mover>();
        damageController_1 = player1.GetComponent<DamageController>();
        damageController_2 = player2.GetComponent<DamageController>();
    }

    public void healPotion(int index)
    {
        if (index == 0)
        {
            health_1.MyCurrentValue += healAmount;
        }
        else
        {
            health_2.MyCurrentValue += healAmount;
        }
    }

    public void strengthPotion(int index)
    {
        if (index == 0)
        {
            StartCoroutine(strength_1());
        }
        else
        {
            StartCoroutine(strength_2());
        }
    }

    public void speedPotion(int index)
    {
        if (index == 0)
        {
            StartCoroutine(speed_1());
        }
        else
        {
            StartCoroutine(speed_2());
        }
    }

    IEnumerator speed_1()
    {
        // boostMultiplier is set to 1.5 rather than added to, so a second potion within the five
        // seconds keeps it at 1.5, and the first one to finish sets it back to 1.
        mover_1.boostMultiplier = speedMultiplier;
        

        yield return new WaitForSeconds(5);

        mover_1.boostMultiplier = 1;
    }

    IEnumerator speed_2()
    {
        mover_2.boostMultiplier = speedMultiplier;


        yield return new WaitForSeconds(5);

        mover_2.boostMultiplier = 1;
    }

    IEnumerator strength_1()
    {
        // From 1 the multiplier becomes 3, so playerDamage triples; the end sets it to 1 rather
        // than subtracting, so overlapping potions all end when the first does.
        damageController_1.damageMultiplier += strengthMultiplier;
        

        yield return new WaitForSeconds(5);

        damageController_1.damageMultiplier = 1;
    }

    IEnumerator strength_2()
    {
        damageController_2.damageMultiplier += strengthMultiplier;


        yield return new WaitForSeconds(5);

        damageController_2.damageMultiplier = 1;
    }
}
