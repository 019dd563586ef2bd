/*
 * Runs the game's action queue as one persistent MonoBehaviour. On Start it registers every
 * concrete Action type with a parser and subscribes to Messenger. A communication channel chosen
 * by StartCommunication then feeds text lines that Update turns into new actions or stop requests.
 * Update also drives each queued action through Ready, Running, Succeeded and Failed, reporting
 * each transition back through WriteLine. The static action list and the singleton are shared by
 * the static helpers, so Start must run before WriteLine, Send or StartCommunication are used.
 */
using Renlavex.Api;
using Renlavex.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Renlavex.Actions
{
    class ActionManager : MonoBehaviour
    {
        /// <summary>
        /// New actions are inserted at index 0 and Update walks from the end, so older actions are
        /// processed first within a frame.
        /// </summary>
        static List<Action> actions = new List<Action>();

        public const string version = "1.0";
        private static ActionManager singleton = null;
        internal Communication Communication = null;
        internal static int locations = 0;
        private ActionParser parser;

        internal static bool Started { get; set; }

        /// <summary>
        /// Clears the started flag and the location count, then stops every running action. Actions
        /// are left in the list, so Update handles them according to the status Stop leaves them
        /// in.
        /// </summary>
        internal static void Stop()
        {
            Started = false;
            locations = 0;

            for (int i = 0; i < actions.Count; i++)
            {
                if (actions[i].Status == Status.Running)
                    actions[i].Stop();
            }
        }

        private void Start()
        {

            // Only the first instance becomes the singleton; any later instance destroys its own
            // GameObject, so scene reloads do not create a second manager.
            if (singleton)
            {
                Destroy(this.gameObject);
                return;
            }
            else
                singleton = this;
            


            DontDestroyOnLoad(this.gameObject);
            parser = new ActionParser();

            foreach (Type t in Assembly.GetAssembly(typeof(Action)).GetTypes())
            {
                // Abstract types and Subaction subclasses are skipped, so only concrete top-level
                // actions can be started by name.
                if (!t.IsAbstract && t.IsSubclassOf(typeof(Action)) && !t.IsSubclassOf(typeof(Subaction)))
                {
                    parser.Register(t);
                }
            }

            // Messenger messages are routed to Send, which forwards them only when a channel
            // exists.
            Messenger.Listen += Send;
            Log.WriteStartGame();
        }

        private void OnApplicationQuit()
        {
            Log.WriteEndGame();
            WriteLine("succeeded Quit()");

            if (Communication != null)
                Communication.Close();
        }

        /// <summary>
        /// Creates the channel once, and later calls are ignored while one exists. The mode is
        /// compared case-insensitively: "external" runs the given executable, "builtin" loads a
        /// type by name, "replay" and "test" read from the arguments, and anything else is an
        /// error. Every failure goes to ErrorManager instead of propagating.
        /// </summary>
        internal static void StartCommunication(string XPmode, string XPexe, string XPargs = "", string executionId = "0")
        {
            try
            {
                if (singleton.Communication == null)
                {
                    if (XPmode.ToLower() == "external")
                    {
                        singleton.Communication = new ExternalCommunication(XPexe, XPargs, executionId);
                    }
                    else if (XPmode.ToLower() == "builtin")
                    {
                        UnityEngine.Debug.Log(Directory.GetDirectories("../").Aggregate((a, v) => a + ":" + v));
                        Type t = Type.GetType(XPexe);
                        if (t == null)
                            throw new Exception(string.Format("'{0}' experience manager does not exist.", XPexe));
                        if (!t.IsSubclassOf(typeof(Communication)))
                            throw new Exception(string.Format("{0} is not a subclass of Communication.", XPexe));
                        // The built-in type must subclass Communication and is constructed with
                        // one empty-string argument.
                        singleton.Communication = Activator.CreateInstance(t, "") as Communication;
                    }
                    else if (XPmode.ToLower() == "replay")
                    {
                        singleton.Communication = new Replay(XPargs);
                    }
                    else if (XPmode.ToLower() == "test")
                    {
                        singleton.Communication = new Test(XPargs);
                    }
                    else
                    {
                        throw new Exception(string.Format("'{0}' is not a valid Experience Manager Mode", XPmode));
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Error(e.Message);
            }
        }

        private void Update()
        {
            if (Communication != null)
            {
                string inputLine;
                // Reads every pending line in one frame until Read returns null, so a burst of
                // commands is handled before any action updates.
                while ((inputLine = Communication.Read()) != null)
                {
                    try
                    {
                        if (inputLine.StartsWith("stop"))
                        {
                            // Takes the text after "stop " as the action's string form. For a bare
                            // "stop", IndexOf gives -1, so the substring starts at 4 and the
                            // target becomes empty.
                            string actionString = inputLine.Substring(inputLine.IndexOf("stop ") + "stop ".Length).Trim();
                            InGameConsole.WriteLine("@exp asked to stop " + actionString);

                            // Already-failed matches are ignored. A matching action that has not
                            // started is simply dropped and never reports "started"; one that has
                            // started is stopped and then reported by the loop below.
                            var toRemove = actions.Where(z => z.ToString().Equals(actionString) && z.Status != Status.Failed).ToList();
                            for (int i = 0; i < toRemove.Count; i++)
                            {
                                if(toRemove[i].Status == Status.Ready)
                                {
                                    actions.Remove(toRemove[i]);
                                }
                                else
                                    toRemove[i].Stop();
                            }
                        }
                        else if (inputLine.StartsWith("start"))
                        {
                            Action action = ProcessInput(inputLine);
                            if (action != null)
                            {
                                // Placing the action at the front means it is processed after
                                // existing actions in this frame's reverse walk. It is started in
                                // the same frame.
                                actions.Insert(0, action);
                            }
                            else
                            {
                                // For "start Foo(a)", this reports: error Foo(a) "Specified action
                                // does not exist".
                                string fail = string.Format("error {0} \"{1}\"", inputLine.Replace("start ", ""), "Specified action does not exist");
                                InGameConsole.WriteLine(fail);
                                WriteLine(fail);
                            }
                        }
                        else
                        {
                            InGameConsole.WriteLine(inputLine);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each case checks both the exception and its InnerException, so a wrapped
                        // error is reported the same way as a direct one. Every report uses the
                        // error line format and is sent back over the channel.
                        if (ex is NotEnoughArgumentException)
                        {
                            string fail = string.Format("error {0} \"{1}\"", inputLine.Replace("start ", ""), ex.Message);
                            InGameConsole.WriteLine(fail);
                            WriteLine(fail);
                        }
                        else if (ex.InnerException is NotEnoughArgumentException)
                        {
                            string fail = string.Format("error {0} \"{1}\"", inputLine.Replace("start ", ""), ex.InnerException.Message);
                            InGameConsole.WriteLine(fail);
                            WriteLine(fail);
                        }
                        else if (ex is MissingMethodException || ex.InnerException is MissingMethodException)
                        {
                            string fail = string.Format("error {0} \"{1}\"", inputLine.Replace("start ", ""), "Specified arguments do not match the action signature");
                            InGameConsole.WriteLine(fail);
                            WriteLine(fail);
                        }
                        else if (ex.InnerException is ActionArgumentException)
                        {
                            string fail = string.Format("error {0} \"{1}\"", inputLine.Replace("start ", ""), ex.InnerException.Message);
                            InGameConsole.WriteLine(fail);
                            InGameConsole.WriteLine(ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString());
                            WriteLine(fail);
                        }
                        else
                        {
                            string fail = string.Format("error {0} \"{1}\"", inputLine.Replace("start ", ""), "An unknown error has occured with action call");
                            InGameConsole.WriteLine(fail);
                            InGameConsole.WriteLine(ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString());
                            WriteLine(fail);
                        }
                    }

                }
            }
            // Walks backwards so that RemoveAt(i) does not shift the entries still to be visited.
            for (int i = actions.Count - 1; i >= 0; i--)
            {
                try
                {
                    Action action = actions[i];
                    string failMessage = null;
                    switch (action.Status)
                    {
                        // A Ready action is started and, if it is then Running, updated in the
                        // same pass. One that succeeds inside Start is reported and removed on the
                        // next frame.
                        case Status.Ready:
                            WriteLine("started " + action.ToString());
                            action.Start();
                            break;
                        case Status.Succeeded:
                            WriteLine("succeeded " + action.ToString());
                            actions.RemoveAt(i);
                            break;
                        case Status.Failed:
                            // A failure without a StatusMessage is reported with a generic
                            // interruption text.
                            failMessage = action.StatusMessage ?? "Action was interrupted or failed to succeed";
                            WriteLine(string.Format("failed {0} \"{1}\"", action.ToString(), failMessage));
                            actions.RemoveAt(i);
                            break;
                    }
                    if (action.Status == Status.Running)
                    {
                        action.Update();
                    }
                }
                catch (ActionArgumentException e)
                {
                    Send(string.Format("Error in action {0} : {1} with stack {2}", actions[i].Name, e.Message, e.StackTrace), true, false);
                    // An action whose arguments are invalid is removed so it does not fail again
                    // each frame.
                    actions.Remove(e.action);
                }
                catch (Exception e)
                {
                    // For any other exception the action stays in the list, so it is processed
                    // again on the next frame.
                    Send(string.Format("Error in action {0} : {1} with stack {2}", actions[i].Name, e.Message, e.StackTrace), true, false);
                }
            }
        }

        /// <summary>
        /// Sends one line to the log file, the in-game console and the channel when there is one.
        /// It relies on the singleton having been assigned.
        /// </summary>
        internal static void WriteLine(string contents)
        {
            Log.WriteLine(contents);
            InGameConsole.WriteLine(contents);
            singleton.Communication?.Write(contents);
        }

        /// <summary>
        /// Does nothing unless send is true and a channel exists. The log flag decides only whether
        /// the message also goes to the log file.
        /// </summary>
        static void Send(string msg, bool send, bool log)
        {
            if (send && singleton.Communication != null)
            {
                if (log)
                    Log.WriteLine(msg);
                InGameConsole.WriteLine(msg);
                singleton.Communication.Write(msg);
            }
        }

        private Action ProcessInput(string consoleInput)
        {
            InGameConsole.WriteLine(consoleInput);
            // A line beginning with the handshake text is answered on the channel and yields no
            // action; any other line goes to the parser.
            if (consoleInput.StartsWith("Renlavex v0.1"))
            {
                InGameConsole.WriteLine("Renlavex!");
                Communication.Write("Renlavex!");
                return null;
            }
            else
            {
                return parser.Parse(consoleInput);
            }
        }
    }
}
