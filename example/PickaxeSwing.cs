using UnityEngine;

/// <summary>
/// Stands in for the attack animation clip: the pickaxe's hitbox is on only while the player's
/// animator plays the attack, so a swing hits what stands within its reach.
/// </summary>
public class PickaxeSwing : MonoBehaviour
{
    public Collider2D pickaxe;
    private Animator animator;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void LateUpdate()
    {
        pickaxe.enabled = animator.GetBool("isAttacking");
    }
}
