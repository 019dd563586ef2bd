/*
 * Loads settings from config.json in the working directory, or else from a "config" TextAsset in
 * Resources, and exposes three string values. Read must run before the properties are used,
 * because they stay null until then. Any read or parse error is replaced by a generic exception,
 * and a missing file also throws. The status helpers write to a UI Text on a GameObject named
 * "Status".
 */
using System;
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.Api
{
    static class Configuration
    {

        internal static string ExperienceManagerMode { get; private set; }
        internal static string ExperienceManagerExecutable { get; private set; }
        internal static string ExperienceManagerArguments { get; private set; }

        public const string shellScriptArgument = "em_path";

        internal static void Read()
        {
            JSONNode config = null;
            try
            {
                if (File.Exists("config.json"))
                {
                    config = JSON.Parse(File.ReadAllText("config.json")); // attempt to find a config file upstreams
                }
                else
                {
                    TextAsset _config = Resources.Load("config") as TextAsset; // attempt to find a config file in this build
                    if (_config != null)
                    {
                        config = JSON.Parse(_config.text);
                    }
                }
            }
            catch (Exception)
            {
                // The original exception is dropped; only this message reaches the caller.
                throw new Exception("An error occured while parsing the configuration file.");
            }
            if (config == null) throw new Exception("No configuration file was found.");

            ExperienceManagerMode = config["experience_manager_mode"];
            // The executable path is stored under the "em_path" key, which is also exposed as
            // shellScriptArgument.
            ExperienceManagerExecutable = config[shellScriptArgument];
            ExperienceManagerArguments = config["experience_manager_arguments"];
        }

        private static void SetStatus(string message)
        {
            // Needs a GameObject named "Status" with a Text component; this call replaces the
            // text, while AddStatus appends to it.
            GameObject.Find("Status").GetComponent<Text>().text = message;
        }
        internal static void AddStatus(string message)
        {
            GameObject.Find("Status").GetComponent<Text>().text += message;
        }
    }
}
