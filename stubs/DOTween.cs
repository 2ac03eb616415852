// Stand-in for DOTween: tweens bound to a target run over frames on scaled time with their ease;
// a Sequence places tweens and callbacks on its own timeline.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Only OutQuad and InOutQuad exist here; DOTween's Ease has many more, such as Linear, and also
/// defaults to OutQuad, as this stub does.
/// </summary>
public enum Ease { OutQuad, InOutQuad }

public class Tween
{
    internal object target;
    internal float duration, elapsed;
    internal Ease ease = Ease.OutQuad;
    internal bool done;

    // Given the From value if one was set, reads the start and returns what sets the eased value.
    internal Func<float?, Action<float>> begin;
    private Action<float> apply;

    internal virtual void Goto(float time)
    {
        apply ??= begin(null);
        float t = duration > 0 ? Math.Min(time / duration, 1) : 1;
        done = t >= 1;
        apply(ease == Ease.OutQuad ? 1 - (1 - t) * (1 - t) : t < .5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2);
    }

    public Tween From(float fromValue)
    {
        apply = begin(fromValue);
        apply(0);
        return this;
    }
}

public class Sequence : Tween
{
    private readonly List<(float at, Tween tween)> tweens = new();
    private readonly List<(float at, Action callback)> callbacks = new();

    public Sequence Append(Tween tween) => Insert(duration, tween);

    public Sequence Insert(float atPosition, Tween tween)
    {
        DOTween.tweens.Remove(tween);
        tweens.Add((atPosition, tween));
        duration = Math.Max(duration, atPosition + tween.duration);
        return this;
    }

    public Sequence InsertCallback(float atPosition, Action callback)
    {
        callbacks.Add((atPosition, callback));
        duration = Math.Max(duration, atPosition);
        return this;
    }

    internal override void Goto(float time)
    {
        foreach ((float at, Tween tween) in tweens.Where(t => time >= t.at && !t.tween.done)) tween.Goto(time - at);
        foreach ((float at, Action callback) call in callbacks.Where(c => time >= c.at).ToArray())
        {
            callbacks.Remove(call);
            call.callback();
        }
    }
}

public static class DOTween
{
    internal static readonly List<Tween> tweens = new();

    public static Sequence Sequence(object target = null) => Add(new Sequence { target = target });

    // Stops the running tweens of the target; complete first sets their end state.
    public static void Kill(object targetOrId, bool complete = false)
    {
        Tween[] killed = tweens.Where(t => t.target == targetOrId).ToArray();
        foreach (Tween tween in killed)
        {
            if (complete) tween.Goto(tween.duration);
            tweens.Remove(tween);
        }
    }

    internal static T Add<T>(T tween) where T : Tween
    {
        tweens.Add(tween);
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween)) continue;
            if (tween.target is UnityEngine.Object obj && obj == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += deltaTime;
            tween.Goto(tween.elapsed);
            if (tween.elapsed >= tween.duration) tweens.Remove(tween);
        }
    }
}

public static class ShortcutExtensions
{
    private static Tween Add(object target, float duration, Func<float?, Action<float>> begin) => DOTween.Add(new Tween { target = target, duration = duration, begin = begin });

    public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
        Add(target, duration, _ =>
        {
            Vector3 start = target.localScale;
            return t => target.localScale = Vector3.Lerp(start, endValue, t);
        });

    public static Tween DOScaleY(this Transform target, float endValue, float duration) =>
        Add(target, duration, from =>
        {
            float start = from ?? target.localScale.y;
            return t => target.localScale = new(target.localScale.x, start + (endValue - start) * t, target.localScale.z);
        });

    // Moves the local position by a random offset that fades out, ending where it began.
    public static Tween DOShakePosition(this Transform target, float duration, float strength) =>
        Add(target, duration, _ =>
        {
            // A new random offset is drawn on every frame and fades linearly to zero; there are no
            // vibrato, randomness or fade-out settings, which DOTween's DOShakePosition takes as
            // optional arguments.
            Vector3 start = target.localPosition;
            return t => target.localPosition = start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * strength * (1 - t);
        });

    public static Tween DOGradientColor(this Material target, Gradient gradient, float duration) =>
        Add(target, duration, _ => t => target.color = gradient.Evaluate(t));

    public static void DOKill(this UnityEngine.Object target, bool complete = false) => DOTween.Kill(target, complete);

    public static T SetEase<T>(this T tween, Ease ease) where T : Tween
    {
        tween.ease = ease;
        return tween;
    }
}
