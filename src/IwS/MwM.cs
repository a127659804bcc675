using System;

namespace IwS
{
    /// <summary>
    /// A message from the revision provider (AwX.Lwp) to its Message handlers (build C); the
    /// message is fixed at construction.
    /// </summary>
    public class MwM : EventArgs
    {
        private readonly Dwr.ProviderMessage message;

        public MwM(Dwr.ProviderMessage message)
        {
            this.message = message;
        }

        public Dwr.ProviderMessage Message
        {
            get { return message; }
        }
    }
}
