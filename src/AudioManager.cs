using UnityEngine;
using System;

/// <summary>
/// Plays the game's sound effects by name, each Sound on an AudioSource of its own.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.playOnAwake = s.playOnAwake;
        }
    }
    public void Play(string name)
    {
        Array.Find(sounds, sound => sound.name == name).source.Play();
    }
    public void Stop(string name)
    {
        Array.Find(sounds, sound => sound.name == name).source.Stop();
    }
}
