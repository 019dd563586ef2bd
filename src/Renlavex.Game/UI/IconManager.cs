/*
 * Holds one persistent set of icon textures and serves them by lowercase name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.UI
{
    public class IconManager : MonoBehaviour
    {
        public List<Texture2D> iconList;

        public static Dictionary<string, Texture2D> icons = new Dictionary<string, Texture2D>();
        private static IconManager singleton;
        private void OnValidate()
        {
            iconList.Clear();
            // Editor refresh: iconList is rebuilt from every PNG under Assets/Images/Icons,
            // subfolders included.
            iconList.AddRange(Assets.Load<Texture2D>("Assets/Images/Icons", "*.png", System.IO.SearchOption.AllDirectories));
        }

        private void Awake()
        {
            // A later instance destroys itself, so the first one keeps the dictionary.
            if (singleton)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                singleton = this;
                GameObject.DontDestroyOnLoad(gameObject);

                icons.Clear();
                foreach (Texture2D icon in iconList)
                {
                    // Keys are lowercased, and two icons whose names differ only by case make Add
                    // throw.
                    icons.Add(icon.name.ToLower(), icon);
                }
            }
        }

        public static Texture2D Get(string name)
        {
            // The lookup is exact, so callers must lowercase the name, as ButtonData does; missing
            // names return null.
            if (icons.ContainsKey(name))
            {
                return icons[name];
            }
            return null;
        }
    }
}
