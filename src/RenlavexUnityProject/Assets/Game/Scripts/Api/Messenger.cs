namespace Renlavex.Api
{
    /// <summary>
    /// Passes the world's messages (player input, arrivals, walking) to those who listen: the experience manager
    /// through ActionManager, and the actions that wait for them.
    /// </summary>
    public static class Messenger
    {
        /// <summary>
        /// Raised with each message.
        /// </summary>
        public static event Send Listen;

        /// <summary>
        /// Sends a message to the listeners.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="send">Whether it goes to the experience manager.</param>
        /// <param name="log">Whether it goes into the game's log.</param>
        public static void Upload(string message, bool send = true, bool log = true)
        {
            Listen?.Invoke(message, send, log);
        }

        /// <summary>
        /// Removes the listeners of this object (an action that ended).
        /// </summary>
        internal static void Unlisten(object listener)
        {
            if (Listen != null)
            {
                foreach (Send send in Listen.GetInvocationList())
                {
                    if (send.Target == listener)
                    {
                        Listen -= send;
                    }
                }
            }
        }
    }
}
