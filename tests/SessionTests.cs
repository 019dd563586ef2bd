/*
 * Drives session commands through the Game helper as text commands and checks their effect on
 * Unity's global state: the time scale, the active scene and the objects that survive it, whether
 * the host keeps running, and elapsed game time. Each test calls Game.Start before issuing any
 * command.
 */
using System.Linq;
using Renlavex.Actions;
using Renlavex.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 13: TogglePause, Reset, Quit and Wait.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void TogglePause_StopsThenRestartsTime()
        {
            Game.Start();
            Game.Succeed("TogglePause()");
            Assert.Equal(0, Time.timeScale);
            // The second toggle must bring the scale back to 1, so the command flips the pause
            // state each time it runs.
            Game.Succeed("TogglePause()");
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void Reset_RebuildsTheWorld_KeepingActionManager()
        {
            Game.Start();
            // The manager is captured before Reset so that Assert.Same can show the very same
            // instance survives the reload, while Single fails if the reload leaves a second copy.
            ActionManager manager = Object.FindObjectOfType<ActionManager>();
            Game.Succeed("CreatePlace(Inn, Tavern)", "Reset()");
            // The scene reload is given five frames to complete before the scene and objects are
            // checked.
            Game.Frames(5);
            Assert.Equal(Loading.gameScene, SceneManager.GetActiveScene().name);
            Assert.Same(manager, Object.FindObjectsOfType<ActionManager>().Single());
            Assert.Null(Game.Find("Inn"));
            // Recreating the same name must succeed, which confirms the old Inn is gone and not
            // merely hidden, since a taken name answers an error.
            Game.Succeed("CreatePlace(Inn, Tavern)");
        }

        [Fact]
        public void Quit_EndsTheGame()
        {
            Game.Start();
            Game.Succeed("Quit()");
            Assert.False(Host.IsRunning);
        }

        [Fact]
        public void Wait_AnswersAfterItsSecondsOfGameTime_ADotDecimalInAnyLocale()
        {
            Game.Start();
            float start = Time.time;
            Game.Succeed("Wait(1)");
            // The range rejects an early answer and allows up to a tenth of a second of overshoot
            // from frame timing.
            Assert.InRange(Time.time - start, 1f, 1.1f);
            start = Time.time;
            // Under a culture whose decimal separator is a comma, "0.5" must still mean half a
            // second.
            Game.WithCommaDecimals(() => Game.Succeed("Wait(0.5)"));
            Assert.InRange(Time.time - start, 0.5f, 0.6f);
        }
    }
}
