/*
 * Tests item actions in a world with Bob in the Inn, Ann at its bar and a Cup on its table. The
 * Cup helper reads the Cup's parent chain to report where it is: a character's hand, Limbo, or the
 * name of the surface position it sits on. Each test runs a sequence of item commands and compares
 * that location after each step. The last test checks the exact reason text, and whether the
 * answer is failed or error, when an action cannot be done.
 */
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Items: Take, Put, PutDown, Pickup, Pocket, Unpocket, Give, Draw and Sheathe, and the steps' failures.
    /// </summary>
    public class ItemTests
    {
        // Bob in the Inn, Ann at its bar, the Cup on its table
        static void World()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "CreateCharacter(Ann, A)", "CreateItem(Cup, Cup)",
                "SetPosition(Bob, Inn)", "SetPosition(Ann, Inn.Bar)", "SetPosition(Cup, Inn.Table)");
        }

        // where the Cup is: "Bob/hand_l" in a palm, "Limbo", or the name of its surface position
        static string Cup()
        {
            // An item held in a hand sits under a palm, then the hand bone, then the character.
            var parent = Game.Find("Cup").transform.parent;
            // For a held Cup the chain is palm, then hand_l, then Bob, which gives "Bob/hand_l".
            // Otherwise the parent's own name is returned, such as "Limbo" or "Top".
            return parent.name == "palm" ? parent.parent.parent.name + "/" + parent.parent.name : parent.name;
        }

        [Fact]
        public void Take_PutsTheItemInTheLeftHand()
        {
            World();
            Game.Succeed("Take(Bob, Cup)");
            Assert.Equal("Bob/hand_l", Cup());
        }

        [Fact]
        public void Put_PutsTheItemOnTheSurfaceOrInAnotherCharactersHand_OrWithoutATargetInLimbo()
        {
            World();
            Game.Succeed("Take(Bob, Cup)", "Put(Bob, Cup, Inn.Table)");
            // "Top" is the name of the table's surface position.
            Assert.Equal("Top", Cup());
            Game.Succeed("Take(Bob, Cup)", "Put(Bob, Cup, Ann)");
            Assert.Equal("Ann/hand_l", Cup());
            // Put without a target sends the item to Limbo.
            Game.Succeed("Put(Ann, Cup)");
            Assert.Equal("Limbo", Cup());
        }

        [Fact]
        public void PutDownAndPickup_TakeTheItemOutOfTheHandAndBack()
        {
            World();
            Game.Succeed("Take(Bob, Cup)", "PutDown(Bob, Cup)");
            Assert.Equal("Limbo", Cup());
            Game.Succeed("Pickup(Bob, Cup)");
            Assert.Equal("Bob/hand_l", Cup());
        }

        [Fact]
        public void PocketAndUnpocket_PutTheItemInLimboAndBackInTheHand()
        {
            World();
            Game.Succeed("Take(Bob, Cup)", "Pocket(Bob, Cup)");
            Assert.Equal("Limbo", Cup());
            Game.Succeed("Unpocket(Bob, Cup)");
            Assert.Equal("Bob/hand_l", Cup());
        }

        [Fact]
        public void Give_MovesTheItemToTheOthersHand()
        {
            World();
            Game.Succeed("Take(Bob, Cup)", "Give(Bob, Cup, Ann)");
            Assert.Equal("Ann/hand_l", Cup());
        }

        [Fact]
        public void DrawAndSheathe_PutTheItemInTheRightHandAndBanishIt()
        {
            World();
            Game.Succeed("Draw(Bob, Cup)");
            // Draw takes the item from anywhere straight into the right hand, and Sheathe sends it
            // to Limbo.
            Assert.Equal("Bob/hand_r", Cup());
            Game.Succeed("Sheathe(Bob, Cup)");
            Assert.Equal("Limbo", Cup());
        }

        [Fact]
        public void ItemActions_AnswerWhyTheyCannotBeDone()
        {
            World();
            // Cid stands in another place, and the Mug is drawn so that Bob's hands are busy while
            // the Cup stays on the table.
            Game.Succeed("CreatePlace(Hall, Tavern)", "CreateCharacter(Cid, C)", "SetPosition(Cid, Hall)", "CreateItem(Mug, Cup)", "Draw(Bob, Mug)");
            // This and the next case answer failed, while giving an item to oneself answers error.
            Assert.Equal("failed Take(Cid, Cup) \"Target must be in the same place as the character\"", Game.Run("Take(Cid, Cup)"));
            Assert.Equal("failed Put(Bob, Mug, Inn.Table) \"The surface is already occupied by another entity\"", Game.Run("Put(Bob, Mug, Inn.Table)"));
            Assert.Equal("error Give(Bob, Cup, Bob) \"Target must not be the same entity\"", Game.Run("Give(Bob, Cup, Bob)"));
        }
    }
}
