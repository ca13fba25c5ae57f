namespace Telbeno.Lmo.EventsManager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Hands a message to the handlers registered for it.
    /// </summary>
    public class Mediator
    {
        /// <summary>
        /// The handlers of each message.
        /// </summary>
        private readonly Dictionary<string, List<Action<object[]>>> handlers = new Dictionary<string, List<Action<object[]>>>();

        /// <summary>
        /// Gets the mediator of the add-in.
        /// </summary>
        public static Mediator Current { get; } = new Mediator();

        /// <summary>
        /// Registers a handler for a message.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="handler">handler, given the arguments of the message</param>
        public void Register(string message, Action<object[]> handler)
        {
            lock (this.handlers)
            {
                if (!this.handlers.ContainsKey(message))
                {
                    this.handlers[message] = new List<Action<object[]>>();
                }

                this.handlers[message].Add(handler);
            }
        }

        /// <summary>
        /// Calls the handlers registered for a message.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="args">arguments of the message</param>
        public void Broadcast(string message, params object[] args)
        {
            List<Action<object[]>> registered;
            lock (this.handlers)
            {
                if (!this.handlers.TryGetValue(message, out registered))
                {
                    return;
                }

                registered = new List<Action<object[]>>(registered);
            }

            foreach (Action<object[]> handler in registered)
            {
                handler(args);
            }
        }
    }
}
