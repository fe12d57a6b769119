// Stand-in for Unity's audio: AudioClip, AudioSource and the Microphone device. There is no sound
// device: Play and Stop write "audio: play <clip>" / "audio: stop <clip>" to the host's output, and
// a clip's time advances while it plays. The microphone reads the input that the host attached.
using System;
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [NonSerialized] internal bool from_microphone;

        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }

        /// <summary>A recorded clip reads the microphone's current level; any other clip is silent.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            float level = from_microphone ? Microphone.level : 0.0f;
            for (int i = 0; i < data.Length; i++)
                data[i] = level;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        public float pitch = 1.0f;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float position;

        public bool isPlaying { get { return playing; } }
        public float time { get { return position; } set { position = value; } }
        public int timeSamples { get { return clip == null ? 0 : (int)(position * clip.frequency); } }

        public void Play()
        {
            playing = true;
            position = 0.0f;
            Engine.Out.WriteLine("audio: play " + (clip == null ? "(no clip)" : clip.name));
        }

        public void Stop()
        {
            playing = false;
            position = 0.0f;
            Engine.Out.WriteLine("audio: stop " + (clip == null ? "(no clip)" : clip.name));
        }

        // Called by the host each frame; sound runs in real time, whatever the time scale.
        void Update()
        {
            if (!playing || clip == null)
                return;
            position += Time.frame_length;
            if (position >= clip.length)
            {
                if (loop && clip.length > 0)
                    position -= clip.length;
                else
                {
                    playing = false;
                    position = 0.0f;
                }
            }
        }
    }

    public static class Microphone
    {
        internal static readonly List<string> attached = new List<string>();
        internal static float level;

        public static string[] devices { get { return attached.ToArray(); } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (!attached.Contains(deviceName))
                throw new ArgumentException("No microphone named " + deviceName);
            AudioClip recording = AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false);
            recording.from_microphone = true;
            return recording;
        }
    }
}
