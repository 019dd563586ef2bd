// Stand-in for UnityEngine's Resources (Unity can't be had here): text assets from a Resources folder on disk.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads a text asset from Resources/name.json under the current directory, else under the program's directory.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The TextAsset of that name (without extension), or null when there is no such file.
        /// </summary>
        public static Object Load(string path)
        {
            foreach (string directory in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                string file = Path.Combine(directory, "Resources", path + ".json");
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file));
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The text of a file.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
