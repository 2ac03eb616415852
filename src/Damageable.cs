/*
 * Tracks an object's health and applies hits. A hit that lands within the invincibility window
 * after the previous one is ignored. Accepted hits are reported through the damage event, and the
 * death event follows once health reaches zero.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class Damageable : MonoBehaviour
{
    public float MaxHealth;
    public float Health { get; private set; }

    [SerializeField]
    private float secondsOfInvincibility;

    [SerializeField]
    private UnityEvent<float> OnTakeDamage;

    [SerializeField]
    private UnityEvent OnDeath;

    private float timeOfLastHit;

    private void Awake()
    {
        Health = MaxHealth;
    }

    public void SubtractHealth(float healthLost)
    {
        // Objects already at zero health and hits of zero or less are ignored, so death fires once
        // and health cannot rise through here.
        if (Health <= 0 || healthLost <= 0)
        {
            return;
        }
        // Example: a hit at 10 seconds with 0.5 seconds of invincibility blocks any hit before
        // 10.5.
        if (timeOfLastHit + secondsOfInvincibility > Time.time)
        {
            return;
        }

        timeOfLastHit = Time.time;
        Health -= healthLost;
        OnTakeDamage?.Invoke(healthLost);

        if (Health <= 0)
        {
            OnDeath?.Invoke();
        }
    }
}
