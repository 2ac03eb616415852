/*
 * Lets any AudioClip be played through the SFXManager singleton, passing 1 as its second argument.
 */
using UnityEngine;

public static class AudioClipExtensionMethods
{
    public static void PlaySFX(this AudioClip clip)
    {
        SFXManager.Instance.Play(clip, 1f);
    }
}
