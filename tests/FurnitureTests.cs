/*
 * Tests doors and furniture in a world of two Tavern places with Bob in the Inn. The Inn door's
 * animator gets a StateMachineBehaviour that logs every state it enters into a static list, so a
 * test can assert that the door opened and then closed. Positions are then checked against the
 * door's In and Out markers, and HideFurniture and ShowFurniture are checked through the chair's
 * Mesh child.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Doors and furniture: Enter and Exit through the Tavern's door (whose animator opens and closes it), Show/HideFurniture.
    /// </summary>
    public class FurnitureTests
    {
        // the states that the door's animator entered, in order
        class Entered : StateMachineBehaviour
        {
            /// <summary>
            /// Static, so it is shared by every door and every test. World clears it after setup so
            /// each test starts empty.
            /// </summary>
            public static readonly List<int> States = new List<int>();

            /// <summary>
            /// Stores the short name hash, which the tests compare with
            /// Animator.StringToHash("Open") and Animator.StringToHash("Close").
            /// </summary>
            public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => States.Add(stateInfo.shortNameHash);
        }

        // Bob in the Inn, and a Hall beside it; the Inn's door records its states
        static void World()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreatePlace(Hall, Tavern)", "CreateCharacter(Bob, B)", "SetPosition(Bob, Inn)");
            Animator door = Game.Find("Inn.Door").GetComponentInChildren<Animator>();
            // Gives the door a fresh controller that keeps the original animation clips, so the
            // recorder can be attached without losing the door's motion.
            door.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = door.runtimeAnimatorController.animationClips };
            door.runtimeAnimatorController.AddStateMachineBehaviour<Entered>();
            // Cleared after the setup commands, so any states entered while the world was built do
            // not count.
            Entered.States.Clear();
        }

        static float Distance(string a, string b) => Vector3.Distance(Game.Find(a).transform.position, Game.Find(b).transform.position);

        [Fact]
        public void Exit_OpensTheDoorWalksThroughAndClosesIt()
        {
            World();
            Game.Succeed("Exit(Bob, Inn.Door)");
            // The exact sequence is required: one Open followed by one Close, with nothing else in
            // between.
            Assert.Equal(new[] { Animator.StringToHash("Open"), Animator.StringToHash("Close") }, Entered.States);
            // Exit leaves Bob within 0.2 units of the door's Out marker.
            Assert.True(Distance("Bob", "Inn.Door.Out") < 0.2f);
        }

        [Fact]
        public void Enter_PutsTheCharacterInTheNewPlaceInsideTheDoor()
        {
            World();
            Game.Succeed("Enter(Bob, Hall.Door)");
            // Enter reparents Bob under the Hall, so he now belongs to the new place.
            Assert.Equal("Hall", Game.Find("Bob").transform.parent.name);
            Assert.True(Distance("Bob", "Hall.Door.In") < 0.2f);
        }

        [Fact]
        public void HideAndShowFurniture_HideAndShowItsMesh()
        {
            World();
            GameObject mesh = Game.Find("Inn.Chair").transform.Find("Mesh").gameObject;
            Game.Succeed("HideFurniture(Inn.Chair)");
            Assert.False(mesh.activeSelf);
            Game.Succeed("ShowFurniture(Inn.Chair)");
            Assert.True(mesh.activeSelf);
        }
    }
}
