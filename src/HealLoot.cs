/*
 * Holds the regeneration amount that an enemy assigns to its dropped heal pickup.
 */
using UnityEngine;

public class HealLoot : MonoBehaviour
{
    public float regenValue;
}
