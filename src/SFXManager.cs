/*
 * Holds one persistent audio source for one-shot effects and caps ordinary plays per frame. Update
 * restores a budget of 25, each Play that passes CanPlayNow spends one, and PlayImportant ignores
 * the budget.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    public static SFXManager Instance { get; private set; }

    [SerializeField]
    private AudioSource audioSource;

    [Space]
    public AudioClip ButtonHover;
    public AudioClip ButtonDown;
    public AudioClip ButtonUp;

    [Space]
    public HumanRandomSound DuckWalk;
    public HumanRandomSound OctopusWalk;
    public HumanRandomSound RollDice;
    public HumanRandomSound Hitmarker;

    public int MaxSoundsPerFrame { get; private set; } = 25;



    void Awake()
    {
        // The first instance survives scene loads. Any later one destroys its own object, so
        // Instance keeps pointing at the first.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        MaxSoundsPerFrame = 25;
    }

    public void Play(AudioClip clip, float volume = 1)
    {
        if (CanPlayNow())
        {
            audioSource.PlayOneShot(clip, volume);
        }
    }

    public void PlayImportant(AudioClip clip, float volume = 1)
    {
        audioSource.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// Unlike CanPlayNow, this only checks the budget and does not spend it.
    /// </summary>
    public bool CanPlay()
    {
        if (MaxSoundsPerFrame <= 0)
        {
            return false;
        }

        return true;
    }

    public bool CanPlayNow()
    {
        if (MaxSoundsPerFrame <= 0)
        {
            return false;
        }

        MaxSoundsPerFrame -= 1;

        return true;
    }
}
