/*
 * Tests placing and moving characters and items in a Tavern place. Bob creates the world and
 * returns Bob's object at the Inn's spawn. The tests then compare parents and positions after
 * SetPosition, WalkTo, WalkToSpot, StopMovement, Face and LookAt. They also check that walking
 * messages are written only for the camera's target, and that bad coordinates leave a character
 * where it stood.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 4, placing and moving: SetPosition, WalkTo, WalkToSpot, StopMovement, Face, LookAt and the walking messages.
    /// </summary>
    public class MovingTests
    {
        static GameObject Bob()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "SetPosition(Bob, Inn)");
            return Game.Find("Bob");
        }

        [Fact]
        public void SetPosition_PutsTheCharacterAtTheSpawnAndTheItemOnTheSurfaceOrInTheHand()
        {
            GameObject bob = Bob();
            Assert.Equal("Inn", bob.transform.parent.name);
            // A character placed in a place stands exactly on its spawn point.
            Assert.Equal(Game.Find("Inn").GetComponent<Place>().Spawn.position, bob.transform.position);

            Game.Succeed("CreateItem(Mug, Cup)", "CreateItem(Jug, Cup)", "SetPosition(Mug, Inn.Table)");
            // An item placed on furniture is parented to the furniture's SurfacePosition.
            Assert.Equal(Game.Find("Inn.Table").GetComponentInChildren<SurfacePosition>().transform, Game.Find("Mug").transform.parent);
            Assert.Equal("failed SetPosition(Jug, Inn.Table) \"The surface is already occupied by another entity\"", Game.Run("SetPosition(Jug, Inn.Table)"));
            Game.Succeed("SetPosition(Jug, Bob)");
            // Placing an item on a character puts it under the palm of the left hand, so hand_l is
            // two parents up.
            Assert.Equal("hand_l", Game.Find("Jug").transform.parent.parent.name);
        }

        [Fact]
        public void WalkTo_ArrivesAndTellsOfTheCameraTargetsWalking()
        {
            GameObject bob = Bob();
            // Both characters walk, but only Bob is the camera focus, so only Bob's walking is
            // reported.
            Game.Succeed("CreateCharacter(Ann, A)", "SetPosition(Ann, Inn)", "SetCameraFocus(Bob)", "WalkTo(Ann, Inn.Bar)", "WalkTo(Bob, Inn.Chair)");
            // Ten more frames let any trailing messages arrive before the lines are read.
            Game.Frames(10);

            // Arrival means standing within 0.1 units of the chair's Arrow marker.
            Assert.True(Vector3.Distance(Game.Find("Inn.Chair").transform.Find("Arrow").position, bob.transform.position) < 0.1f);
            var lines = Em.Current.Lines;
            Assert.Contains("input arrived Bob position Inn.Chair", lines);
            Assert.Contains(lines, z => z.StartsWith("Bob started walking at "));
            Assert.Contains(lines, z => z.StartsWith("Bob stopped walking at "));
            // No line may start with "Ann " or mention Ann's arrival.
            Assert.DoesNotContain(lines, z => z.StartsWith("Ann ") || z.Contains("arrived Ann"));
        }

        [Fact]
        public void WalkTo_ATargetInAnotherPlace_AnswersAnError()
        {
            Bob();
            Game.Succeed("CreatePlace(Hall, Tavern)");
            Assert.Equal("error WalkTo(Bob, Hall.Chair) \"Target must be in the same place as the character\"", Game.Run("WalkTo(Bob, Hall.Chair)"));
        }

        [Fact]
        public void WalkToSpot_WalksThere_NotOnBadCoordinates_AndStopMovementKeepsTheCharacterWhereItIs()
        {
            GameObject bob = Bob();
            float x = bob.transform.position.x;
            Vector3 start = bob.transform.position;
            // Coordinates that are not numbers fail the action, and the 50 frames afterwards show
            // Bob did not move.
            Assert.Equal("failed WalkToSpot(Bob, a, b, c) \"Action was interrupted or failed to succeed\"", Game.Run("WalkToSpot(Bob, a, b, c)"));
            Game.Frames(50);
            Assert.Equal(start, bob.transform.position);
            // Under a comma-decimal culture, "2.5" still has to be read as two and a half. For
            // example, with x = 1.7 the command is WalkToSpot(Bob, 4, 0, 2.5).
            Game.WithCommaDecimals(() => Game.Succeed($"WalkToSpot(Bob, {(int)x + 3}, 0, 2.5)"));
            Assert.True(Vector3.Distance(new Vector3((int)x + 3, 0, 2.5f), bob.transform.position) < 0.5f);

            // Enqueued by hand so the walk can be cut off after 100 frames by a stop command and
            // then StopMovement.
            Em.Current.Commands.Enqueue($"start WalkToSpot(Bob, {x + 20}, 0, 2)");
            Game.Frames(100);
            Em.Current.Commands.Enqueue($"stop WalkToSpot(Bob, {x + 20}, 0, 2)");
            Game.Succeed("StopMovement(Bob)");
            Vector3 stopped = bob.transform.position;
            Game.Frames(50);
            // By then Bob has covered more than 5 units toward x + 20.
            Assert.True(stopped.x > x + 5);
            // Fifty more frames leave him exactly where he stopped.
            Assert.Equal(stopped, bob.transform.position);
        }

        [Fact]
        public void FaceAndLookAt_TurnTheCharacterAndItsEyesTowardTheTarget()
        {
            GameObject bob = Bob();
            // Waits for Bob to stand before turning him.
            Game.Frames(100, () => bob.Character().Standing);
            Transform chair = Game.Find("Inn.Chair").transform, table = Game.Find("Inn.Table").transform, eyes = bob.transform.Find("Eyes");
            Game.Succeed("Face(Bob, Inn.Chair)", "LookAt(Bob, Inn.Table)");
            // A dot product above 0.99 means Bob's forward axis is within about 8 degrees of the
            // chair's direction. The eyes' limit of 0.999 is within about 2.6 degrees.
            Assert.True(Vector3.Dot((chair.position - bob.transform.position).normalized, bob.transform.forward) > 0.99f);
            Assert.True(Vector3.Dot((table.position - eyes.position).normalized, eyes.forward) > 0.999f);
        }
    }
}
