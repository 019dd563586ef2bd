using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Entities;
using Renlavex.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renlavex.Tests
{
    /// <summary>
    /// The experience manager that the tests play, handed to the game in builtin mode: commands go in, the world's lines come back.
    /// </summary>
    public class Em : Communication
    {
        /// <summary>
        /// Set by the constructor when the game creates its experience manager; Start reads it once
        /// loading is done.
        /// </summary>
        public static Em Current { get; private set; }
        public readonly Queue<string> Commands = new Queue<string>();
        public readonly List<string> Lines = new List<string>();

        public Em(string argument) : base(argument)
        {
            Current = this;
        }

        /// <summary>
        /// Null when the queue is empty means there is no command this frame.
        /// </summary>
        public override string Read() => Commands.Count > 0 ? Commands.Dequeue() : null;

        public override void Write(string line) => Lines.Add(line);

        /// <summary>
        /// Closing keeps Lines, so they can still be asserted.
        /// </summary>
        public override void Close() { }
    }

    /// <summary>
    /// Starts the game as the program does (config.json, the example's scenes, the Loading scene) and talks to it through Em.
    /// </summary>
    public static class Game
    {
        static bool registered;

        /// <summary>
        /// A new game in the given config (builtin mode with Em by default), run until the game scene is up.
        /// </summary>
        public static Em Start(string config = "{\"experience_manager_mode\": \"builtin\", \"em_path\": \"Renlavex.Tests.Em, Renlavex.Tests\"}")
        {
            Host.Clear();
            // These static collections outlive scenes, so they are emptied by reflection. Each one
            // may be a list or a dictionary. A renamed field makes GetField return null, and the
            // next call throws.
            foreach (var (type, field) in new[] { (typeof(ActionManager), "actions"), (typeof(Locks), "held"), (typeof(Lockable), "waiting") })
            {
                object value = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                (value as IList)?.Clear();
                (value as IDictionary)?.Clear();
            }
            // Nulling Listen drops the previous game's listeners.
            typeof(Messenger).GetField("Listen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Registration happens once per process; Start runs for every test.
            if (!registered)
            {
                registered = true;
                World.Register();
            }
            // The config file must be written before the Loading scene reads it.
            File.WriteAllText("config.json", config);
            SceneManager.LoadScene("Loading");
            Frames(30, () => SceneManager.GetActiveScene().name == Loading.gameScene && Em.Current != null);
            // Two more frames let the game settle, then the setup lines are dropped, so tests see
            // only their own lines.
            Frames(2);
            Em.Current?.Lines.Clear();
            return Em.Current;
        }

        /// <summary>
        /// Runs frames until the condition holds (at most max); true when it held.
        /// </summary>
        public static bool Frames(int max, System.Func<bool> until = null)
        {
            for (int i = 0; i < max; i++)
            {
                // The condition is checked before each frame, so one that already holds runs no
                // frame at all.
                if (until != null && until())
                {
                    return true;
                }
                Host.Frame();
            }
            // With no condition, exactly max frames run and the result is true; otherwise the
            // condition is checked once more after the last frame.
            return until == null || until();
        }

        /// <summary>
        /// Sends `start command` and runs frames until it is answered; gives the answer (succeeded, failed or error line), or null.
        /// </summary>
        public static string Run(string command, int maxFrames = 3000)
        {
            Em em = Em.Current;
            // Only lines after this point are searched, so an earlier answer to the same command
            // is never taken.
            int from = em.Lines.Count;
            em.Commands.Enqueue("start " + command);
            string answer = null;
            Frames(maxFrames, () => (answer = em.Lines.Skip(from).FirstOrDefault(z =>
                z == "succeeded " + command || z.StartsWith("failed " + command + " ") || z.StartsWith("error " + command + " "))) != null);
            return answer;
        }

        /// <summary>
        /// Runs each command and checks that it succeeds.
        /// </summary>
        public static void Succeed(params string[] commands)
        {
            foreach (string command in commands)
            {
                Assert.Equal("succeeded " + command, Run(command));
            }
        }

        /// <summary>
        /// The scene object of that name.
        /// </summary>
        public static GameObject Find(string name) => Place.Find(name);

        /// <summary>
        /// Runs the code as on a machine whose locale writes decimals with a comma.
        /// </summary>
        public static void WithCommaDecimals(System.Action run)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, as in 1,5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                run();
            }
            finally
            {
                // finally restores the culture even when run throws.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
