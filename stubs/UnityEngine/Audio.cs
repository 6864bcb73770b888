// Part of a stand-in for the Unity engine, not the engine: audio without a sound device; sources keep what they play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sound asset; blank here.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Plays nothing, but keeps its clip, state and the one-shots asked of it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float time;

        [NonSerialized] bool playing;

        /// <summary>Stand-in only: every clip passed to PlayOneShot, oldest first.</summary>
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying => playing;

        /// <summary>Stand-in only: the last clip passed to PlayOneShot.</summary>
        public AudioClip lastOneShot => oneShots.Count > 0 ? oneShots[oneShots.Count - 1] : null;

        public void Play()
        {
            playing = true;
            time = 0f;
        }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }

        public void Pause() => playing = false;

        public void UnPause() => playing = clip != null;

        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);

        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
    }
}
