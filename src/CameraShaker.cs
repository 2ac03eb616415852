using DG.Tweening;
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    [SerializeField]
    private float duration = .3f;

    [SerializeField]
    private float strength = .5f;

    /// <summary>
    /// A running shake is completed first, so overlapping shakes still leave the object where it
    /// was.
    /// </summary>
    public void Shake()
    {
        transform.DOKill(true);
        transform.DOShakePosition(duration, strength);
    }
}
