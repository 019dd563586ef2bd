namespace Renlavex.Api
{
    /// <summary>
    /// The connection to the experience manager: the lines that it sends, and the lines that the world answers.
    /// </summary>
    public abstract class Communication
    {
        /// <summary>
        /// Connects the experience manager.
        /// </summary>
        /// <param name="argument">The mode's argument (experience_manager_arguments); the builtin mode gives an empty string.</param>
        protected Communication(string argument)
        {
        }

        /// <summary>
        /// The next line from the experience manager, or null while none is waiting.
        /// </summary>
        public abstract string Read();

        /// <summary>
        /// Sends a line to the experience manager.
        /// </summary>
        public abstract void Write(string line);

        /// <summary>
        /// Ends the connection.
        /// </summary>
        public abstract void Close();
    }
}
