/*
 * Runs the gradient over the renderer's material colour for the set duration, killing any flash
 * already running so that repeated hits restart it.
 */
using DG.Tweening;
using UnityEngine;

public class DamageFlash : MonoBehaviour
{
    [SerializeField]
    private new Renderer renderer;

    [SerializeField]
    private Gradient gradient;

    [SerializeField]
    private float duration;

    public void Flash()
    {
        renderer.material.DOKill();
        renderer.material.DOGradientColor(gradient, duration);
    }
}
