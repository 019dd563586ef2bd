using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Renlavex.Tests
{
    public class ScratchT2a
    {
        readonly ITestOutputHelper o;
        public ScratchT2a(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Scratch()
        {
            Em em = Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "SetPosition(Bob, Inn)");
            GameObject bob = Game.Find("Bob");
            Transform chair = Game.Find("Inn.Chair").transform;
            em.Commands.Enqueue("start Face(Bob, Inn.Chair)");
            for (int i = 0; i < 30; i++) { Game.Frames(1); o.WriteLine("bob " + bob.transform.forward + " " + bob.transform.rotation + " to " + (chair.position - bob.transform.position).normalized + " " + bob.Character().Standing); }
            foreach (var l in em.Lines) o.WriteLine(l);
        }
    }
}
