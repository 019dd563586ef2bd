using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Renlavex
{
    /// <summary>
    /// Loads the project's asset files, as the editor does when it saves a scene.
    /// </summary>
    public static class Assets
    {
        /// <summary>
        /// The PNG files under the folder (from the current folder, else from the program's) that match the pattern,
        /// each as a texture named after its file; none when the folder is missing.
        /// </summary>
        public static List<T> Load<T>(string folder, string pattern, SearchOption option) where T : Object
        {
            List<T> assets = new List<T>();

            if (!Directory.Exists(folder))
            {
                folder = Path.Combine(AppContext.BaseDirectory, folder);
            }

            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, pattern, option).OrderBy(z => z))
                {
                    // a PNG gives its width and height (big-endian) at bytes 16 and 20
                    byte[] bytes = File.ReadAllBytes(file);
                    Object asset = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    assets.Add((T)asset);
                }
            }

            return assets;
        }
    }
}
