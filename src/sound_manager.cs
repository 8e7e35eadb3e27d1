/*
 * Plays background music on a looping source on this object. Every clip in ar_sound gets a child
 * object with its own AudioSource, and both are indexed by clip name. Static helpers look a source
 * up through the shared instance to play, stop or change its loop and volume. They work only after
 * Start has run and only for names present in ar_sound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// monoBehaivor 필요함
/// </summary>
public class sound_manager : MonoBehaviour {
    
    public static sound_manager instance;

    public AudioClip bgm;
    AudioSource bgm_speaker;

    public AudioClip[] ar_sound;
    AudioSource[] ar_speaker;
    Dictionary<string, AudioSource> dic_speaker = new Dictionary<string, AudioSource>();
    Dictionary<string, AudioClip> dic_sound = new Dictionary<string, AudioClip>();

    // Use this for initialization
    void Start()
    {
        instance = GetComponent<sound_manager>();

        gameObject.AddComponent<AudioSource>();
        bgm_speaker = gameObject.GetComponent<AudioSource>();
        bgm_speaker.loop = true;
        bgm_speaker.clip = bgm;
        playBgm();

        // Two clips with the same name would make Dictionary.Add throw, so clip names must be
        // unique.
        ar_speaker = new AudioSource[ar_sound.Length];
        for (int i = 0; i < ar_sound.Length; i++)
        {
            GameObject tmpObject = new GameObject("speaker-" + ar_sound[i].name);
            tmpObject.AddComponent<AudioSource>();
            AudioSource tmpSpeaker = tmpObject.GetComponent<AudioSource>();
            tmpObject.transform.parent = transform;

            // With playOnAwake off, each source stays silent until it is called by name.
            tmpSpeaker.playOnAwake = false;
            tmpSpeaker.clip = ar_sound[i];
            dic_speaker.Add(ar_sound[i].name, tmpSpeaker);
            dic_sound.Add(ar_sound[i].name, ar_sound[i]);
        }
    }

    public void playBgm()
    {
        bgm_speaker.Play();
    }

    public void stopBgm()
    {
        bgm_speaker.Stop();
    }

    public static void play(string soundName )
    {
        // An unknown name throws KeyNotFoundException here and in every helper below.
        AudioSource tmpSelf = instance.dic_speaker[soundName];

        tmpSelf.Play();
    }

    public static void playOneShot(string soundName)
    {
        AudioSource tmpSelf = instance.dic_speaker[soundName];

        // PlayOneShot layers the clip over anything the source is already playing instead of
        // restarting it, unlike play.
        tmpSelf.PlayOneShot(instance.dic_sound[soundName]);
    }


    public static void playSet(string soundName, float volume = 1f, bool loop = false )
    {
        AudioSource tmpSelf = instance.dic_speaker[soundName];
        // Loop and volume stay set on the source. For example, after playSet(name, 0.3f, true), a
        // plain play still loops at 0.3.
        tmpSelf.loop = loop;
        tmpSelf.volume = volume;
        tmpSelf.Play();
    }

    public static void playVolume(string soundName, float volume)
    {
        AudioSource tmpSelf = instance.dic_speaker[soundName];
        tmpSelf.loop = false;
        tmpSelf.volume = volume;
        tmpSelf.Play();
    }

    public static void playLoop(string soundName, bool loop)
    {
        AudioSource tmpSelf = instance.dic_speaker[soundName];
        tmpSelf.loop = loop;
        tmpSelf.volume = 1f;
        tmpSelf.Play();
    }

    public static void setVolume(string soundName, float volume)
    {
        AudioSource tmpSelf = instance.dic_speaker[soundName];
        tmpSelf.volume = volume;
    }

    public static void stop(string soundName)
    {
        AudioSource tmpSelf = instance.dic_speaker[soundName];
        tmpSelf.Stop();
    }

    /// <summary>
    /// Instance version of play that does not go through the static instance.
    /// </summary>
    public void i_play(string soundName)
    {
        AudioSource tmpSelf = dic_speaker[soundName];
        tmpSelf.Play();
    }
}
