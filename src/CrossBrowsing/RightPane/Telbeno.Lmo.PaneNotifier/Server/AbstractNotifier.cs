namespace Telbeno.Lmo.Server
{
    using System;
    using System.IO.Pipes;
    using System.Runtime.Serialization.Formatters.Binary;

    using Telbeno.Lmo.CommunicationModel;

    /// <summary>
    /// The end of a pane that sends commands to the other pane over a named pipe.
    /// </summary>
    public abstract class AbstractNotifier
    {
        /// <summary>
        /// Milliseconds to wait for the other pane's pipe.
        /// </summary>
        private const int ConnectTimeout = 2000;

        /// <summary>
        /// Gets or sets the id of the application.
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// Gets or sets what the left pane found in the document.
        /// </summary>
        public Context Context { get; set; }

        /// <summary>
        /// Gets or sets the handle of the custom task pane.
        /// </summary>
        public IntPtr CustomPaneHandle { get; set; }

        /// <summary>
        /// Gets or sets the handle of the WPF host.
        /// </summary>
        public IntPtr WpfHandle { get; set; }

        /// <summary>
        /// Gets or sets the name of the pipe of the other pane.
        /// </summary>
        public string PipeName { get; set; }

        /// <summary>
        /// Sends a command and its arguments to the other pane and waits for its answer.
        /// </summary>
        /// <param name="handle">handle of the pane</param>
        /// <param name="command">command</param>
        /// <param name="answerHandler">receives the other pane's answer, when given</param>
        /// <param name="args">arguments of the command</param>
        protected void Execute(IntPtr handle, string command, Action<object> answerHandler, params object[] args)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", this.PipeName, PipeDirection.InOut))
            {
                pipe.Connect(ConnectTimeout);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(pipe, new object[] { handle, command, args });
                object answer = formatter.Deserialize(pipe);
                if (answerHandler != null)
                {
                    answerHandler(answer);
                }
            }
        }
    }
}
