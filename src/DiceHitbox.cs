/*
 * Gives a die a random outcome when it is created: either a damage value it deals on collision, or
 * spare time added to the Timer at once. Damage applies only while the body moves fast. Once it
 * slows, the die shrinks, moves to a disabled layer and this component removes itself.
 */
using DG.Tweening;
using UnityEngine;

public class DiceHitbox : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D rb; 

    [SerializeField]
    private float requiredSpeed = 2f;

    public float[] Damage;

    public float[] SpareTime;

    private float damageOnEnter;

    private void Awake()
    {
        // One index spans both arrays: with 3 damage and 2 time entries, 0 to 2 pick damage and 3
        // to 4 pick SpareTime[index - 3].
        int index = Random.Range(0, Damage.Length + SpareTime.Length);

        if (index < Damage.Length)
        {
            damageOnEnter = Damage[index];
        }
        else
        {
            Timer.AddTime(SpareTime[index - Damage.Length]);
            // Without this component the die deals no damage and DiceCollector will accept it.
            Destroy(this);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.TryGetComponent(out Damageable damageable))
        {
            damageable.SubtractHealth(damageOnEnter);
        }
    }

    private void Update()
    {
        // Comparing squared lengths avoids a square root.
        if (rb.linearVelocity.sqrMagnitude < requiredSpeed*requiredSpeed)
        {
            transform.DOScale(transform.localScale * .5f, .2f).SetEase(Ease.InOutQuad);
            gameObject.layer = LayerMask.NameToLayer("DiceDisabled");
            Destroy(this);
        }
    }
}
