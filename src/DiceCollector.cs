/*
 * A trigger that collects objects entering it, firing the collect event and then destroying them.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class DiceCollector : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onCollectDice;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Dice still carrying a DiceHitbox are skipped, and DiceHitbox removes itself once it
        // grants time or slows down.
        if (collision.TryGetComponent(out DiceHitbox hitbox))
        {
            return;
        }
        onCollectDice?.Invoke();
        Destroy(collision.gameObject);
    }
}
