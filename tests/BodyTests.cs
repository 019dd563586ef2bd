/*
 * Tests for body actions, each set up by World() with Bob and Ann in one inn. Most tests run a
 * command with Game.Succeed or Game.Run and check where Bob ends up, who holds a seat, or the
 * answer line. Die and the busy check instead queue a raw "start" line on em.Commands and step
 * frames until a condition holds, so they can look at the state while the action is still running.
 */
using System.Linq;
using Renlavex.Entities;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// The body: Sit, Sleep, StandUp, Kneel, Die, Revive, Drink and DanceTogether, each run to its animation's end.
    /// </summary>
    public class BodyTests
    {
        // Bob in the Inn, Ann at its bar
        static Em World()
        {
            Em em = Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "CreateCharacter(Ann, A)", "SetPosition(Bob, Inn)", "SetPosition(Ann, Inn.Bar)");
            return em;
        }

        /// <summary>
        /// Looks a seat up by its full object name, such as "Inn.Chair.Seat", and returns its
        /// SeatPosition.
        /// </summary>
        static SeatPosition Seat(string name) => Game.Find(name).GetComponent<SeatPosition>();

        [Fact]
        public void Sit_PutsTheCharacterOnTheSeatThatNoOtherCanTake_UntilHeStandsUp()
        {
            World();
            Game.Succeed("Sit(Bob, Inn.Chair)");
            Assert.Equal(Seat("Inn.Chair.Seat").transform.position, Game.Find("Bob").transform.position);
            Assert.Equal("Bob", Seat("Inn.Chair.Seat").Occupant.name);
            // A taken seat gives "failed", for a command that is valid but cannot be done, unlike
            // the "error" answers for bad arguments.
            Assert.Equal("failed Sit(Ann, Inn.Chair) \"The seat is already taken\"", Game.Run("Sit(Ann, Inn.Chair)"));
            // StandUp frees the seat, so Ann's Sit then succeeds.
            Game.Succeed("StandUp(Bob)", "Sit(Ann, Inn.Chair)");
            Assert.True(Game.Find("Bob").GetComponent<Character>().Standing);
        }

        [Fact]
        public void Sleep_PutsTheCharacterOnTheBed()
        {
            World();
            Game.Succeed("Sleep(Bob, Inn.Bed)");
            Assert.Equal(Seat("Inn.Bed.Pillow").transform.position, Game.Find("Bob").transform.position);
        }

        [Theory]
        [InlineData("Kneel(Bob)")]
        [InlineData("Revive(Bob)")]
        [InlineData("Drink(Bob)")]
        [InlineData("DanceTogether(Bob, Ann)")]
        public void Animation_RunsToItsEnd(string command)
        {
            World();
            // Game.Succeed on its own is the assertion here.
            Game.Succeed(command);
        }

        [Fact]
        public void Die_PlaysTheDeathSound()
        {
            Em em = World();
            // The command is queued raw rather than through Game.Run, so the test can watch the
            // frames while Die is still playing.
            em.Commands.Enqueue("start Die(Bob)");
            Assert.True(Game.Frames(100, () => Game.Find("Bob").GetComponents<UnityEngine.AudioSource>().Any(z => z.clip && z.clip.name == "death2")));
            Assert.True(Game.Frames(3000, () => em.Lines.Contains("succeeded Die(Bob)")));
        }

        [Fact]
        public void BodyActions_AnswerWhyTheyCannotBeDone()
        {
            Em em = World();
            em.Commands.Enqueue("start Sit(Bob, Inn.Chair)");
            // Waits until Bob occupies the seat, so he is still in the middle of Sit when Kneel is
            // sent.
            Game.Frames(3000, () => Seat("Inn.Chair.Seat").Occupant);
            Assert.Equal("failed Kneel(Bob) \"Bob is being used by another action\"", Game.Run("Kneel(Bob)"));
            Assert.Equal("error DanceTogether(Bob, Bob) \"Target must not be the same entity\"", Game.Run("DanceTogether(Bob, Bob)"));
        }
    }
}
