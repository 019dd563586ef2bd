/*
 * Creates places, characters and items through text commands and inspects the resulting GameObject
 * hierarchy with Game.Find. Furniture and positions of a place are found by dotted names that
 * begin with the place's name. A character's body type shows as a child object, and a new item
 * sits under the limbo place. A failed creation answers an error line, which Game.Run returns for
 * exact comparison.
 */
using Renlavex.Entities;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 3, world building: CreatePlace, CreateCharacter and CreateItem.
    /// </summary>
    public class WorldTests
    {
        [Fact]
        public void CreatePlace_NamesItsFurnitureAndPositionsAfterIt()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)");
            Assert.NotNull(Game.Find("Inn.Chair").GetComponent<Seat>());
            // The chair is both named after the place and parented to the Inn object.
            Assert.Equal("Inn", Game.Find("Inn.Chair").transform.parent.name);
            Assert.NotNull(Game.Find("Inn.Bar").GetComponent<Position>());
            Assert.NotNull(Game.Find("Inn.Door.In").GetComponent<Position>());
            // The surface position lives on a child of the table, hence GetComponentInChildren.
            Assert.NotNull(Game.Find("Inn.Table").GetComponentInChildren<SurfacePosition>());
        }

        [Fact]
        public void CreateCharacterAndItem_GiveTheBodyTypeAndPutTheItemInLimbo()
        {
            Game.Start();
            Game.Succeed("CreateCharacter(Ann, A)", "CreateCharacter(Bob, B)", "CreateItem(Mug, Cup)");
            // Body type A gives a Female child, which type B must not have.
            Assert.NotNull(Game.Find("Ann").transform.Find("Female"));
            Assert.Null(Game.Find("Bob").transform.Find("Female"));
            // A new item has no place yet, so its parent is the limbo place.
            Assert.Equal(Place.LimboString, Game.Find("Mug").transform.parent.name);
        }

        [Fact]
        public void Create_ATakenNameOrAnUnknownType_AnswersItsError()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "CreateItem(Mug, Cup)");
            // The reply is "error", the command as sent, then the quoted message; names are unique
            // across kinds, as a place cannot reuse a character's name.
            Assert.Equal("error CreatePlace(Bob, Tavern) \"An entity with the same name already exists\"", Game.Run("CreatePlace(Bob, Tavern)"));
            Assert.Equal("error CreateCharacter(Mug, A) \"An entity with the same name already exists\"", Game.Run("CreateCharacter(Mug, A)"));
            Assert.Equal("error CreateItem(Inn, Cup) \"An entity with the same name already exists\"", Game.Run("CreateItem(Inn, Cup)"));
            // Unknown types answer with a message worded differently for each kind.
            Assert.Equal("error CreatePlace(Hall, Cave) \"Specified place type does not exist\"", Game.Run("CreatePlace(Hall, Cave)"));
            Assert.Equal("error CreateCharacter(Cid, Z) \"The specified body type does not exist\"", Game.Run("CreateCharacter(Cid, Z)"));
            Assert.Equal("error CreateItem(Jug, Pot) \"Specified item type does not exist\"", Game.Run("CreateItem(Jug, Pot)"));
        }
    }
}
