using UnityEngine;

/// <summary>
/// Ore left by a dead player, filled by PlayerController.killPlayer and given back by
/// DamageController to whoever touches it.
/// </summary>
public class Tombstone : MonoBehaviour
{
    public int oreNormal;
    public int oreRare;
}
