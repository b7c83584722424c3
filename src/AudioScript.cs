/*
 * Keeps one persistent audio player for the game and plays clips on request. The first instance to
 * wake becomes the static Instance and survives scene loads, and later copies destroy themselves.
 * Callers pass a sound type and a source type. The clip is looked up in the inspector-filled
 * audioData table, then played as a one-shot on the matching AudioSource.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class AudioScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; other scripts reach the player only through this field.
    /// </summary>
    public static AudioScript Instance;
    public float volume = 2f;

    public AudioSource gameSource, ballBounceSource, ballDownSource, briqueDestroyedSource, briqueHitSource, loseSource, winSource;

    [Serializable]
    public struct AudioData
    {
        public AudioClip clip;
        public AudioType type;
    }

    public AudioData[] audioData;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second copy, for example from reloading a scene that contains one, removes its
            // whole GameObject so Instance stays the original.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        SetAudioSourcesVolume(volume);
    }

    /// <summary>
    /// Applies one level to the six effect sources; gameSource keeps its own volume.
    /// </summary>
    private void SetAudioSourcesVolume(float volume)
    {
        ballBounceSource.volume = volume;
        ballDownSource.volume = volume;
        briqueDestroyedSource.volume = volume;
        briqueHitSource.volume = volume;
        loseSource.volume = volume;
        winSource.volume = volume;
    }

    public void PlaySound(AudioType type, AudioSourceType sourceType)
    {
        AudioClip clipToPlay = GetClip(type);

        if (clipToPlay == null)
        {
            Debug.LogWarning($"AudioClip not found for type: {type}");
            return;
        }

        switch (sourceType)
        {
            case AudioSourceType.BallBounceSource:
                ballBounceSource.PlayOneShot(clipToPlay);
                break;
            case AudioSourceType.BallDownSource:
                ballDownSource.PlayOneShot(clipToPlay);
                break;
            case AudioSourceType.BriqueDestroyedSource:
                briqueDestroyedSource.PlayOneShot(clipToPlay);
                break;
            case AudioSourceType.BriqueHitSource:
                briqueHitSource.PlayOneShot(clipToPlay);
                break;
            case AudioSourceType.LoseSource:
                loseSource.PlayOneShot(clipToPlay);
                break;
            case AudioSourceType.WinSource:
                winSource.PlayOneShot(clipToPlay);
                break;
            default:
                Debug.LogWarning("Invalid AudioSourceType specified.");
                break;
        }
    }

    /// <summary>
    /// Linear scan: with duplicate types the first entry wins, and an unmatched type yields null,
    /// which PlaySound reports and then ignores.
    /// </summary>
    private AudioClip GetClip(AudioType type)
    {
        foreach (AudioData data in audioData)
        {
            if (data.type == type)
            {
                return data.clip;
            }
        }
        return null;
    }
}
