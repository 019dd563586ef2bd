using Renlavex.Entities;

namespace Renlavex.Actions
{
    /// <summary>
    /// The reasons that actions give when they fail.
    /// </summary>
    public static class ErrorMessages
    {
        /// <summary>
        /// A sound to stop was not playing.
        /// </summary>
        public static string soundNotPlaying(SFX.Sounds sound)
        {
            return string.Format("The sound {0} is not playing", sound);
        }
    }
}
