using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Renlavex.Api
{
    /// <summary>
    /// An experience manager that runs a script of commands: protocol lines (start ..., stop ...) sent one after another,
    /// each once the previous start was answered (succeeded, failed or error). The world's lines are printed to the console.
    /// With no script, the commands are read from standard input: a console experience manager.
    /// </summary>
    public class Test : Communication
    {
        private readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
        private bool answered = true;

        /// <summary>
        /// Runs a script.
        /// </summary>
        /// <param name="argument">The path of the script, or empty to read the commands from standard input.</param>
        public Test(string argument) : this(argument, string.IsNullOrEmpty(argument) ? null : File.ReadAllLines(argument))
        {
        }

        /// <summary>
        /// Runs the given commands.
        /// </summary>
        /// <param name="argument">The mode's argument.</param>
        /// <param name="commands">The commands, or null to read them from standard input.</param>
        protected Test(string argument, IEnumerable<string> commands) : base(argument)
        {
            if (commands == null)
            {
                new Thread(ReadConsole) { IsBackground = true }.Start();
            }
            else
            {
                foreach (string command in commands)
                {
                    this.commands.Enqueue(command);
                }
            }
        }

        private void ReadConsole()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Enqueue(line);
            }
        }

        public override string Read()
        {
            string command;
            if (!answered || !commands.TryDequeue(out command))
            {
                return null;
            }

            if (command.StartsWith("start"))
            {
                answered = false;
            }
            return command;
        }

        public override void Write(string line)
        {
            Console.WriteLine(line);

            if (line.StartsWith("succeeded ") || line.StartsWith("failed ") || line.StartsWith("error "))
            {
                answered = true;
            }
        }

        public override void Close()
        {
        }
    }
}
