using UnityEngine;

/// <summary>
/// Plays clips from Resources/Audio. Each call starts its own AudioSource and returns it; the
/// source is kept, so a caller may hold it to stop it or change its volume later.
/// </summary>
public class MgrAudio : MonoBehaviour
{
    public AudioSource Play(string name, bool loop = false, float volume = 1, float pitch = 1)
    {
        return Play(gameObject, name, loop, volume, pitch);
    }

    public AudioSource Play(string name, float volume)
    {
        return Play(gameObject, name, false, volume, 1);
    }

    /// <summary>Plays the clip from an AudioSource added to go.</summary>
    public AudioSource Play(GameObject go, string name, bool loop, float volume, float pitch)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = App.MgrResource.Load<AudioClip>(name, ResourceRoot.Audio);
        source.loop = loop;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        return source;
    }

    /// <summary>A one-shot effect; several may sound at once.</summary>
    public AudioSource MultPlay(string name, float volume = 1, float pitch = 1)
    {
        return Play(gameObject, name, false, volume, pitch);
    }
}
