/*
 * Plays clips by adding a new AudioSource to this object for each call, copying spatial blend,
 * volume and max distance from the required main source. Each added source is kept in a list so
 * the Stop methods can find and destroy it later.
 */
using Renlavex.Entities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Renlavex.Entities {

    [RequireComponent(typeof(AudioSource))]
    public class Sound : MonoBehaviour
    {
        [SerializeField] private AudioSource main;
        private List<AudioSource> sources = new List<AudioSource>();
        public void OnValidate()
        {
            main = GetComponent<AudioSource>();
        }
        public void Play(AudioClip clip, bool loop = false)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            source.loop = loop;
            source.spatialBlend = main.spatialBlend;
            source.volume = main.volume;
            source.maxDistance = main.maxDistance;
            source.clip = clip;
            source.Play();
            if (!loop)
            {
                // One-shot sources are destroyed after the clip's length; looping ones stay until
                // a Stop call.
                Destroy(source, source.clip.length);
            }
            sources.Add(source);
        }

        internal void Stop()
        {
            // Destroyed sources compare equal to null in Unity, so they are dropped from the list
            // first.
            sources = sources.Where(z => z != null).ToList();
            for (int i=0;i<sources.Count; i++) {
                Destroy(sources[i]);
            }
        }

        internal bool Stop(SFX.Sounds sound)
        {
            sources = sources.Where(z => z != null).ToList();
            // Compares the upper-cased clip name with the enum name as is, which works since all
            // Sounds members are upper case; returns false when no kept source holds that clip.
            AudioSource source = sources.FirstOrDefault(z => z.clip.name.ToUpper().Equals(sound.ToString()));
            if (source)
            {
                Destroy(source);
            }
            else { return false; }
            return true;
        }
    }
}
