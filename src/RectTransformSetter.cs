/*
 * Inspector-callable helpers that shift the target's local Y by an offset or set its height
 * through sizeDelta, leaving the other axis as it was.
 */
using UnityEngine;

public class RectTransformSetter : MonoBehaviour
{
    [SerializeField]
    private RectTransform target;

    public void AddYPos(float size)
    {
        // Assigning a Vector2 sets the local z to 0.
        target.localPosition = new Vector2(target.localPosition.x, target.localPosition.y + size);
    }

    public void SetHeight(float size)
    {
        target.sizeDelta = new Vector2(target.sizeDelta.x, size);
    }
}
