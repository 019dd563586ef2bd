using System.IO;
using System.Linq;

namespace Renlavex.Api
{
    /// <summary>
    /// Replays a game's log (see <see cref="Log"/>): each of its "started &lt;command&gt;" lines is sent again
    /// as "start &lt;command&gt;", one after another, as <see cref="Test"/> runs a script.
    /// </summary>
    public class Replay : Test
    {
        /// <summary>
        /// Replays a log.
        /// </summary>
        /// <param name="argument">The path of the log.</param>
        public Replay(string argument) : base(argument, File.ReadAllLines(argument)
            .Where(z => z.StartsWith("started "))
            .Select(z => "start " + z.Substring("started ".Length)))
        {
        }
    }
}
