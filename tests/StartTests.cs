/*
 * Checks the startup path by writing or removing config.json, loading the Loading scene and then
 * advancing frames to inspect the outcome. A bad configuration must end on the Error scene with an
 * exact message in the Message text. Each of the test, replay and external modes must feed
 * commands from its argument source into the game until the expected world or stop is reached.
 */
using System.IO;
using Renlavex.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 1: the start, from config.json to the experience manager connected in its mode, or to the Error scene.
    /// </summary>
    public class StartTests
    {
        [Theory]
        [InlineData("{ not json", "An error occured while parsing the configuration file.")]
        [InlineData(null, "No configuration file was found.")]
        [InlineData("{\"experience_manager_mode\": \"nope\"}", "'nope' is not a valid Experience Manager Mode")]
        public void BadConfig_EndsOnTheErrorSceneWithItsMessage(string config, string message)
        {
            Game.Start();
            Host.Clear();
            // Deleting the file first means the null case really starts with no configuration,
            // whatever an earlier test left behind.
            File.Delete("config.json");
            if (config != null)
            {
                File.WriteAllText("config.json", config);
            }
            // The Loading scene is loaded directly so startup reads the file just written.
            SceneManager.LoadScene("Loading");
            Game.Frames(10);
            Assert.Equal("Error", SceneManager.GetActiveScene().name);
            // The message is compared exactly, so any change of wording breaks this case.
            Assert.Equal(message, GameObject.Find("Message").GetComponent<Text>().text);
        }

        [Fact]
        public void TestMode_RunsTheScript()
        {
            string script = Path.GetTempFileName();
            // Each script line carries the "start" prefix followed by the command.
            File.WriteAllLines(script, new[] { "start CreatePlace(Inn, Tavern)", "start CreateCharacter(Bob, B)" });
            Game.Start();
            Game.Start("{\"experience_manager_mode\": \"test\", \"experience_manager_arguments\": \"" + script + "\"}");
            // Bob comes from the last script line, so waiting up to 100 frames for him covers the
            // whole script.
            Assert.True(Game.Frames(100, () => Game.Find("Bob") != null));
        }

        [Fact]
        public void ReplayMode_RunsTheCommandsOfAPreviousGamesLog()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)");
            // Log.Path points at the log of the game just played, which holds the two commands;
            // the replay must recreate Bob from it.
            Game.Start("{\"experience_manager_mode\": \"replay\", \"experience_manager_arguments\": \"" + Log.Path + "\"}");
            Assert.True(Game.Frames(100, () => Game.Find("Bob") != null));
        }

        [Fact]
        public void ExternalMode_TalksToTheChildProcessUntilItQuits()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string em = Path.Combine(folder, "em.sh"), read = Path.Combine(folder, "read.txt");
            // The child script sends one start command, appends every line it reads from the game
            // to read.txt, and sends start Quit() once it reads the success line for CreatePlace.
            File.WriteAllText(em, "echo 'start CreatePlace(Inn, Tavern)'\nwhile read l; do echo \"$l\" >> " + read
                + "; [ \"$l\" = 'succeeded CreatePlace(Inn, Tavern)' ] && echo 'start Quit()'; done\n");
            Game.Start();
            Game.Start("{\"experience_manager_mode\": \"external\", \"em_path\": \"bash\", \"experience_manager_arguments\": \"" + em + "\"}");
            // The 10 ms sleep per frame gives the child process real time to answer, so the wait
            // lasts at least five seconds before failing.
            Assert.True(Game.Frames(500, () => { System.Threading.Thread.Sleep(10); return !Host.IsRunning; }));
            // The expected lines show that the game reports started and then succeeded for each
            // command, including Quit itself, before the host stops.
            Assert.Equal(new[] { "started CreatePlace(Inn, Tavern)", "succeeded CreatePlace(Inn, Tavern)", "started Quit()", "succeeded Quit()" },
                File.ReadAllLines(read));
        }
    }
}
