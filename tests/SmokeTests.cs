using Xunit;

namespace Renlavex.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void WorldBuilding()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "SetPosition(Bob, Inn)");
            Assert.Equal("Inn", Game.Find("Bob").transform.parent.name);
        }
    }
}
