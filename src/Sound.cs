/*
 * Holds one sound's Inspector settings, and SetSourceParameters gives each array entry its own
 * AudioSource on a game object, which must happen before any entry's source is played. The copy
 * constructor copies the source reference, so a copy plays through the same AudioSource as the
 * original.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public AudioClip clip;
    //Parameters that can be modify in game Inspector
    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;
    public bool loop;
    public float duration;
    [HideInInspector]
    public AudioSource source;
    public string name;

    public Sound()
    {
        name = "";
        clip = null;
        source = null;
        volume = pitch = 0;
        loop = false;
    }

    //Copy constructor
    public Sound(Sound s)
    {
        name = s.name;
        clip = s.clip;
        source = s.source;
        volume = s.volume;
        pitch = s.pitch;
        loop = s.loop;
        duration = s.duration;
    }
    //Allows use of arrays of sound files
    public static void SetSourceParameters(Sound[] arg_sound, GameObject obj) {
        Sound s;
        // Each call adds a fresh AudioSource per entry, filled from that entry's values.
        for (int i = 0; i < arg_sound.Length; ++i) {
            s = arg_sound[i];
            s.source = obj.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }
}
