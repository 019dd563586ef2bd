using System;
using System.IO;

namespace Renlavex.Api
{
    /// <summary>
    /// The game's log: one plain text file per game in the Logs folder, a protocol line a line
    /// (what Replay reads back).
    /// </summary>
    public static class Log
    {
        private static StreamWriter writer;

        /// <summary>
        /// The file of the current game; null before the first game.
        /// </summary>
        public static string Path { get; private set; }

        /// <summary>
        /// Opens a new file for the game that starts.
        /// </summary>
        public static void WriteStartGame()
        {
            WriteEndGame();
            Directory.CreateDirectory("Logs");
            string name = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff");
            Path = System.IO.Path.GetFullPath(System.IO.Path.Combine("Logs", name + ".log"));
            for (int i = 1; File.Exists(Path); i++)
            {
                Path = System.IO.Path.GetFullPath(System.IO.Path.Combine("Logs", name + "_" + i + ".log"));
            }
            writer = new StreamWriter(new FileStream(Path, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite));
            writer.AutoFlush = true;
        }

        /// <summary>
        /// Adds a line to the game's file.
        /// </summary>
        /// <param name="line">The line, as it was sent or received.</param>
        public static void WriteLine(string line)
        {
            writer?.WriteLine(line);
        }

        /// <summary>
        /// Closes the game's file.
        /// </summary>
        public static void WriteEndGame()
        {
            writer?.Close();
            writer = null;
        }
    }
}
