using System;

namespace Ooe
{
    /// <summary>
    /// A team message passed to the team's message handlers (build C); the message is fixed at
    /// construction.
    /// </summary>
    public class aoK : EventArgs
    {
        private readonly string message;

        public aoK(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get { return message; }
        }
    }
}
