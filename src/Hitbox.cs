/*
 * Damages any Damageable it touches, both on first contact and on every physics step the contact
 * lasts; the target's invincibility window limits how often those repeated hits land.
 */
using UnityEngine;

public class Hitbox : MonoBehaviour
{
    public float DamageOnEnter;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.TryGetComponent(out Damageable damageable))
        {
            damageable.SubtractHealth(DamageOnEnter);
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.TryGetComponent(out Damageable damageable))
        {
            damageable.SubtractHealth(DamageOnEnter);
        }
    }
}
