namespace vLj
{
    /// <summary>
    /// The floating getting-started panel that the client windows share (tHQ.iHA.PGc; build A's
    /// twin tgPu.ngPS, a panel on A's floating-panel base, which is build C's nfA.afH). A window
    /// that closes hides it when the panel belongs to that window. Only the members this build's
    /// callers use are written here: the client it belongs to and, from the panel base, Hide.
    /// </summary>
    public class KLC : nfA.afH
    {
        private readonly hdw.Xdn client;

        /// <summary>
        /// A panel for the given client window (as build A's ngPS(client)).
        /// </summary>
        public KLC(hdw.Xdn client)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
        }

        /// <summary>
        /// The client window the panel was opened for.
        /// </summary>
        public hdw.Xdn Client
        {
            get { return client; }
        }
    }
}
