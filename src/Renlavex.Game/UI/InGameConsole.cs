using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    /// <summary>
    /// The in-game console: keeps the last lines of the game and shows them on its Text when it is in the scene.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class InGameConsole : MonoBehaviour
    {
        private const int MaxLines = 20;

        private static readonly Queue<string> lines = new Queue<string>();

        private static InGameConsole instance;

        private Text text;

        /// <summary>
        /// Adds a line to the console.
        /// </summary>
        /// <param name="line">The line.</param>
        public static void WriteLine(string line)
        {
            lines.Enqueue(line);
            if (lines.Count > MaxLines)
            {
                lines.Dequeue();
            }

            if (instance)
            {
                instance.Show();
            }
        }

        private void Awake()
        {
            instance = this;
            text = GetComponent<Text>();
            Show();
        }

        private void Show()
        {
            text.text = string.Join("\n", lines);
        }
    }
}
