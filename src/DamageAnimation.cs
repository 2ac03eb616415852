/*
 * Shows a damage number that pops in by scaling the text's Y, holds, then flattens and clears.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class DamageAnimation : MonoBehaviour
{
    [SerializeField]
    private TMP_Text text;

    public void Animate(float damage)
    {
        text.text = damage.ToString();

        // Killing tweens on the transform first stops an earlier hit's sequence from clearing or
        // rescaling this new number.
        DOTween.Kill(text.transform);
        Sequence animation = DOTween.Sequence(text.transform);
        animation.Append(text.transform.DOScaleY(.1f, .2f).From(0).SetEase(Ease.OutQuad));
        // The shrink starts at 1 second and lasts 0.2, so the text is cleared at 1.2, once it is
        // flat.
        animation.Insert(1, text.transform.DOScaleY(0, .2f).From(.1f).SetEase(Ease.OutQuad));

        animation.InsertCallback(1.2f, () =>
        {
            text.text = "";
        });
    }
}
