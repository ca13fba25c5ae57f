// Stand-in for the left pane: the add-in's task pane inside Word, which can't run here since Word is its host.
// It listens on the named pipe that the right pane's notifier writes to, prints each command with its handle and
// arguments, hands it to whoever listens in this process, and answers with the command's name.
namespace Telbeno.Lmo.StandIns
{
    using System;
    using System.IO.Pipes;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;

    using Telbeno.Lmo.CommunicationModel;

    /// <summary>
    /// The left pane stand-in.
    /// </summary>
    public class LeftPaneStandIn
    {
        /// <summary>
        /// The name of the pipe it listens on.
        /// </summary>
        private readonly string pipeName;

        /// <summary>
        /// Initializes a new instance of the LeftPaneStandIn class.
        /// </summary>
        /// <param name="pipeName">name of the pipe</param>
        public LeftPaneStandIn(string pipeName)
        {
            this.pipeName = pipeName;
        }

        /// <summary>
        /// Raised with the handle, the command and its arguments of each command received.
        /// </summary>
        public event Action<IntPtr, string, object[]> CommandReceived;

        /// <summary>
        /// Starts listening on a background thread.
        /// </summary>
        public void Start()
        {
            new Thread(this.Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Answers one command a connection.
        /// </summary>
        private void Listen()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            NamedPipeServerStream next = this.NewPipe();
            while (true)
            {
                next.WaitForConnection();

                // The next instance listens before this one closes, so that no caller finds the pipe gone.
                using (NamedPipeServerStream pipe = next)
                {
                    next = this.NewPipe();
                    object[] message = (object[])formatter.Deserialize(pipe);
                    IntPtr handle = (IntPtr)message[0];
                    string command = (string)message[1];
                    object[] args = (object[])message[2] ?? new object[0];
                    Console.WriteLine("Left pane: {0} (handle {1}) {2}", command, handle, string.Join(", ", args.Select(Describe)));
                    Action<IntPtr, string, object[]> received = this.CommandReceived;
                    if (received != null)
                    {
                        received(handle, command, args);
                    }

                    formatter.Serialize(pipe, command);
                }
            }
        }

        /// <summary>
        /// Opens an instance of the pipe.
        /// </summary>
        /// <returns>instance of the pipe</returns>
        private NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(this.pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        /// <summary>
        /// Describes an argument: a citation by its text.
        /// </summary>
        /// <param name="argument">argument</param>
        /// <returns>description</returns>
        private static string Describe(object argument)
        {
            ICitation citation = argument as ICitation;
            return citation != null ? "citation " + citation.Display : Convert.ToString(argument);
        }
    }
}
