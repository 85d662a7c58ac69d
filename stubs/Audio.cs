// Stand-in for Unity's audio: clips have a name and a length, sources keep what they play and
// for how long (in unscaled time); no sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        double playingUntil = -1;
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        // Every clip this source was told to play, by Play or PlayOneShot, for the host to read.
        public List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying => clip && Engine.realTime < playingUntil;

        public void Play()
        {
            if (!clip) return;
            played.Add(clip);
            playingUntil = Engine.realTime + clip.length;
        }

        public void Stop() => playingUntil = -1;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip) played.Add(clip);
        }

        internal override void EngineStart()
        {
            if (playOnAwake) Play();
        }

        internal override void Cloned()
        {
            played = new List<AudioClip>();
            playingUntil = -1;
        }
    }
}
