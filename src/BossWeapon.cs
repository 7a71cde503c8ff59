/*
 * Hurts any Player-tagged collider entering this trigger by the damage of the BossController on
 * this same object, within DamageController's one-second hurt cooldown.
 */
using UnityEngine;

public class BossWeapon : MonoBehaviour
{
    public CapsuleCollider2D weaponCollider;

    // Start is called before the first frame update
    void Start()
    {
        weaponCollider = GetComponent<CapsuleCollider2D>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<DamageController>().HurtPlayer(GetComponent<BossController>().damage);
        }
    }


}
