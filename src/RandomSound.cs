/*
 * Plays a randomly chosen clip through the shared SFX manager. RandomSound forwards to a
 * HumanRandomSound, which draws from HumanRandom. Play is subject to the manager's per-frame cap,
 * but PlayImportant is not.
 */
using System;
using UnityEngine;

public class RandomSound : MonoBehaviour
{
    [SerializeField]
    private HumanRandomSound randomSound;

    public void Play()
    {
        randomSound.Play();
    }

    public void PlayImportant()
    {
        randomSound.PlayImportant();
    }
}

[Serializable]
public class HumanRandomSound : HumanRandom<AudioClip>
{
    [SerializeField]
    [Range(0, 1)]
    private float volume = 1f;
    
    public void Play()
    {
        SFXManager.Instance.Play(GetRandomItem(), volume);
    }

    public void PlayImportant()
    {
        SFXManager.Instance.PlayImportant(GetRandomItem(), volume);
    }
}

[Serializable]
public class HumanRandom<T>
{
    [SerializeField]
    private T[] items;
    [SerializeField]
    private bool allowRepeats;

    public T GetRandomItem()
    {
        int output;

        // The first draw and lists of fewer than two items use an unrestricted pick.
        if (allowRepeats || lastIndex == -1 || items.Length < 2)
        {
            output = UnityEngine.Random.Range(0, items.Length);
            lastIndex = output;
            return items[output];
        }
        else
        {
            // Drawing from one fewer slot and shifting picks at or past the last index up by one
            // skips the previous item. For example, with 4 items and lastIndex 2, draws 0, 1, 2
            // map to items 0, 1, 3.
            output = UnityEngine.Random.Range(0, items.Length - 1);

            T temp;

            if (output < lastIndex)
            {
                temp = items[output];
            }
            else
            {
                temp = items[output + 1];
                output++;
            }

            lastIndex = output;
            return temp;
        }
    }

    private int lastIndex = -1;
}
