/*
 * Faces the sprite toward horizontal input by flipping its X scale, runs the animator only while
 * moving horizontally, and tilts the object toward the input direction.
 */
using UnityEngine;

public class FlipAnimation : MonoBehaviour
{
    [SerializeField]
    private float leanAmount = 1f;

    [SerializeField]
    private Animator animator;

    private void Update()
    {
        Vector3 localScale = transform.localScale;
        Vector3 movement = new (Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0);

        animator.enabled = movement.x != 0;

        if (movement.x > 0)
        {
            // Right input gives a negative X scale and left a positive one; with no horizontal
            // input the last facing is kept.
            localScale.x = -Mathf.Abs(localScale.x);
        }
        else if (movement.x < 0)
        {
            localScale.x = Mathf.Abs(localScale.x);
        }
        transform.localScale = localScale;
        // The forward offset sets the depth of the look point, so a larger leanAmount gives less
        // tilt for the same input.
        transform.LookAt(transform.position + movement + Vector3.forward*leanAmount);
    }
}
