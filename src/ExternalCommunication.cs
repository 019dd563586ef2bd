using System.Collections.Concurrent;
using System.Diagnostics;

namespace Renlavex.Api
{
    /// <summary>
    /// The experience manager as a child process: the world writes to its standard input and reads its standard output,
    /// line by line. Its lines are read in the background, so <see cref="Read"/> never waits.
    /// The execution id is given to it in the environment variable EXECUTION_ID.
    /// </summary>
    public class ExternalCommunication : Communication
    {
        private readonly Process process;
        private readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();

        /// <summary>
        /// Starts the experience manager.
        /// </summary>
        /// <param name="executable">The program to run (em_path).</param>
        /// <param name="arguments">Its command line arguments (experience_manager_arguments).</param>
        /// <param name="executionId">The id of this execution, given in EXECUTION_ID.</param>
        public ExternalCommunication(string executable, string arguments, string executionId) : base(arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(executable, arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            info.Environment["EXECUTION_ID"] = executionId;

            process = new Process { StartInfo = info };
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null)
                {
                    lines.Enqueue(e.Data);
                }
            };
            process.Start();
            process.BeginOutputReadLine();
        }

        public override string Read()
        {
            string line;
            return lines.TryDequeue(out line) ? line : null;
        }

        public override void Write(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Closes the experience manager's standard input and waits a second for it to end; then ends it.
        /// </summary>
        public override void Close()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(1000))
            {
                process.Kill();
            }
            process.Dispose();
        }
    }
}
