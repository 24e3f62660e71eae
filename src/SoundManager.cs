using UnityEngine;

/// <summary>
/// Plays the game's clips by name from Resources/Sound: one source for the background music and
/// one for one-shot sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    AudioSource m_BGMSource;
    AudioSource m_SoundSource;

    void Awake()
    {
        Instance = this;
        m_BGMSource = gameObject.AddComponent<AudioSource>();
        m_SoundSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayingSound(string name)
    {
        m_SoundSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }

    /// <summary>
    /// Replaces the music; with loop false the clip plays once (the result and wheel jingles).
    /// </summary>
    public void PlayBGM(string name, bool loop)
    {
        m_BGMSource.clip = Resources.Load<AudioClip>("Sound/" + name);
        m_BGMSource.loop = loop;
        m_BGMSource.Play();
    }
}
