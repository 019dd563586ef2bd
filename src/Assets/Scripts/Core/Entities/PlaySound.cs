/*
 * Plays clips from its list through the Sound component on a parent: the clip at index each time
 * the object is enabled, or any index passed to Play.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Entities {
    public class PlaySound : MonoBehaviour {
        [SerializeField] List<AudioClip> clips = new List<AudioClip>();

        public int index;
        [SerializeField] Sound sound;

        void OnValidate() {
            // Found at edit time; without one, nothing plays.
            sound = GetComponentInParent<Sound>();
        }

        public void Play(int index) {
            sound?.Play(clips[index]);
        }

        void OnEnable() {
            sound?.Play(clips[index]);
        }
    }
}
