// Stand-in for UnityEngine's AudioSource and AudioClip (Unity can't be had here): a source keeps its clip and plays for the clip's length; no sound.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float spatialBlend;
        public float maxDistance = 500f;

        [NonSerialized] private bool playing;
        [NonSerialized] private float playedTime;

        /// <summary>True from Play until the clip's length has passed (for ever when loop), while enabled on an active object.</summary>
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }

        public void Play()
        {
            playing = clip != null;
            playedTime = 0f;
        }

        internal override void EngineUpdate()
        {
            if (playing && !loop)
            {
                playedTime += Time.unscaledDeltaTime;
                if (clip == null || playedTime >= clip.length)
                {
                    playing = false;
                }
            }
        }
    }

    public class AudioClip : Object
    {
        private AudioClip() { }

        /// <summary>Seconds.</summary>
        public float length { get; private set; }

        /// <summary>A silent clip of lengthSamples samples at frequency per second.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }
}
