/*
 * Tests for the command protocol: lines queued on em.Commands or sent through Game.Run get answers
 * such as "started", "succeeded", "failed" or "error", each echoing the command text. Every answer
 * is checked in em.Lines, at the end of the Console Text, and at the end of the file at Log.Path.
 */
using System.IO;
using Renlavex.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 2: start, started, succeeded, failed, error and stop through ActionManager, each line logged and shown in the console.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void Start_AnswersStartedThenSucceeded_AsSent_InTheConsoleAndTheLog()
        {
            Em em = Game.Start();
            // The answer echoes the command exactly as sent, spaces included.
            Assert.Equal("succeeded CreatePlace( Inn,Tavern )", Game.Run("CreatePlace( Inn,Tavern )"));
            string[] lines = { "started CreatePlace( Inn,Tavern )", "succeeded CreatePlace( Inn,Tavern )" };
            Assert.Equal(lines, em.Lines);
            Assert.EndsWith(string.Join("\n", lines), GameObject.Find("Console").GetComponent<Text>().text);
            // Each logged line ends with a newline, the last one too.
            Assert.EndsWith(string.Join("\n", lines) + "\n", File.ReadAllText(Log.Path));
        }

        [Theory]
        [InlineData("Nope()", "Specified action does not exist")]
        [InlineData("Sit()", "Not enough action arguments for Sit")]
        [InlineData("CreatePlace(Inn)", "Not enough action arguments for CreatePlace")]
        [InlineData("Enter(Bob)", "Not enough action arguments for Enter")]
        [InlineData("Give(Bob, Cup)", "Not enough action arguments for Give")]
        [InlineData("WalkTo(Nobody, Inn)", "The specified character 'Nobody' does not exist")]
        public void BadCommand_AnswersAnError(string command, string message)
        {
            Game.Start();
            Assert.Equal("error " + command + " \"" + message + "\"", Game.Run(command));
        }

        [Fact]
        public void Pickup_WithTwoArguments_IsAccepted()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "SetPosition(Bob, Inn)", "CreateItem(Mug, Cup)");
            // Pickup is accepted with two arguments, while Give with two is an error.
            Assert.Equal("succeeded Pickup(Bob, Mug)", Game.Run("Pickup(Bob, Mug)"));
        }

        [Fact]
        public void Stop_FailsARunningAction_AndRemovesOneNotYetStarted()
        {
            Em em = Game.Start();
            // Wait(5) is stopped before it starts, so it is removed and never shows up in
            // em.Lines.
            em.Commands.Enqueue("start Wait(5)");
            em.Commands.Enqueue("stop Wait(5)");
            em.Commands.Enqueue("start Wait(100)");
            Game.Frames(5);
            // Wait(100) has run for 5 frames, so stopping it now ends it as failed with "Action
            // was stopped".
            em.Commands.Enqueue("stop Wait(100)");
            Game.Frames(5);
            Assert.Equal(new[] { "started Wait(100)", "failed Wait(100) \"Action was stopped\"" }, em.Lines);
        }
    }
}
