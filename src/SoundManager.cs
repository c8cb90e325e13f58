/*
 * Keeps one music player alive across scene loads and switches its AudioSource between a menu clip
 * and a gameplay clip. Sound is a serializable settings record with range-limited volume and
 * pitch.
 */
using UnityEngine.Audio;
using UnityEngine;
using System;

[Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]

    public float pitch;

    public bool playOnAwake;


    [HideInInspector]
    public AudioSource source;
}

public class SoundManager : MonoBehaviour
{



    private AudioSource mAudioSource;

    public AudioClip GamePlay;
    public AudioClip Menu;

    public void Awake()
    {
        DontDestroyOnLoad(this);
        // The count includes this instance, so more than one means a copy already exists and this
        // new object is destroyed.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

    }
    // Start is called before the first frame update
    void Start()
    {

        // Cached here, so the other methods work only after Start has run.
        mAudioSource = gameObject.GetComponent<AudioSource>();

       



    }
    public void setMenuClip()
    {

        mAudioSource.clip = Menu;


    }
    public void setGameClip()
    {
        mAudioSource.clip = GamePlay;

    }
    public void pauseAudio()
    {
        mAudioSource.Pause();
    }
    public void playAudio()
    {
        mAudioSource.Play();
    }

    public void stopAudio()
    {
        mAudioSource.Stop();
    }
    public bool isMenu()

    {
        // A case-sensitive match on the current clip's name; a clip must be set.
        if (mAudioSource.clip.name.Contains("Menu"))
        {
            return true;
        }
        else
            return false;

    }
    public bool isGamePlay()

    {
        if (mAudioSource.clip.name.Contains("Game"))
        {
            return true;
        }
        else
            return false;

    }



}
