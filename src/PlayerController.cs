/*
 * Reads movement input each frame to set a target velocity, then eases the Rigidbody2D toward it
 * in the physics step. While input is held, it plays a walk sound at most once per step interval.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private float speed = 15;

    [SerializeField]
    private float responsiveness = 12f;

    [SerializeField]
    private float secondsBetweenSteps = .25f;

    [SerializeField]
    private Rigidbody2D rb;

    private Vector2 targetSpeed;

    private float timeOfLastStep;

    private void Update()
    {
        Vector2 input = new(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        // Normalizing only above length 1 keeps diagonals, which would be about 1.41 long, at full
        // speed, and leaves shorter input unchanged.
        if (input.sqrMagnitude > 1) input = input.normalized;

        targetSpeed = input * speed;

        if (input == Vector2.zero) return;
        if (timeOfLastStep + secondsBetweenSteps > Time.time) return;

        timeOfLastStep = Time.time;
        SFXManager.Instance.DuckWalk.Play();
    }

    private void FixedUpdate()
    {
        // Called from FixedUpdate, the helper's Time.deltaTime is the fixed timestep, so easing
        // does not depend on render frame rate.
        rb.linearVelocity = FramerateIndependantExponentialInterpolation.Lerp(rb.linearVelocity, targetSpeed, responsiveness);
    }

    private void OnDisable()
    {
        // Zeroing velocity on disable stops the body drifting at its last speed.
        rb.linearVelocity = Vector2.zero;
    }
}
