namespace Telbeno.Lmo.Server
{
    using System;
    using System.IO.Pipes;
    using System.Reflection;
    using System.Runtime.Serialization;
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
                BinaryFormatter formatter = new BinaryFormatter { Binder = new MessageBinder() };
                formatter.Serialize(pipe, new object[] { handle, command, args });
                object answer = formatter.Deserialize(pipe);
                if (answerHandler != null)
                {
                    answerHandler(answer);
                }
            }
        }

        /// <summary>
        /// Lets the other pane's answer hold only the types that the panes' messages carry:
        /// primitives, strings, objects, their arrays and the types of this library.
        /// </summary>
        private sealed class MessageBinder : SerializationBinder
        {
            /// <summary>
            /// Gets the type of a serialized object, when a message may carry it.
            /// </summary>
            /// <param name="assemblyName">name of the type's assembly</param>
            /// <param name="typeName">name of the type</param>
            /// <returns>type</returns>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Assembly library = typeof(AbstractNotifier).Assembly;
                Type type = new AssemblyName(assemblyName).Name == library.GetName().Name ? library.GetType(typeName) : typeof(object).Assembly.GetType(typeName);
                Type element = type != null && type.IsArray ? type.GetElementType() : type;
                if (element == null || !(element.IsPrimitive || element == typeof(string) || element == typeof(object) || element.Assembly == library))
                {
                    throw new SerializationException("A message between the panes can't carry the type " + typeName + ".");
                }

                return type;
            }
        }
    }
}
