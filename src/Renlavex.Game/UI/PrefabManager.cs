using System.Collections.Generic;
using UnityEngine;

namespace Renlavex
{
    /// <summary>
    /// The prefabs that the scene lists (places, characters, items, effects and UI parts), found by name.
    /// </summary>
    public class PrefabManager : MonoBehaviour
    {
        public List<GameObject> prefabs;

        private static Dictionary<string, GameObject> prefabsByName = new Dictionary<string, GameObject>();
        private static PrefabManager singleton;

        private void Awake()
        {
            if (singleton)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                singleton = this;
                GameObject.DontDestroyOnLoad(gameObject);

                prefabsByName.Clear();
                foreach (GameObject prefab in prefabs)
                {
                    prefabsByName[prefab.name] = prefab;
                }
            }
        }

        /// <summary>
        /// The prefab of that name; null when the scene lists none.
        /// </summary>
        public static GameObject Get(string name)
        {
            if (prefabsByName.ContainsKey(name))
            {
                return prefabsByName[name];
            }
            return null;
        }
    }
}
