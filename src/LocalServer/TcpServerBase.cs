/*
 * Opens a TCP listener on the first free port from 32767 upward and accepts clients
 * asynchronously, passing each accepted client with this server to a cr5T.vr5H object. Subclasses
 * supply HandleClient and ReleaseClient. The bound port is kept in ActivePorts, shared by all
 * instances, from Start until Stop.
 */
namespace LocalServer {
    public abstract class TcpServerBase {
        protected int port ;
        private System.Net.Sockets.TcpListener listener ;
        /// <summary>
        /// Static and shared by every instance; Start adds the bound port and Stop removes it.
        /// </summary>
        protected static readonly zVPW.PVPe<int> ActivePorts ;
        private bool stopped ;
        public abstract void HandleClient ( cr5T.vr5H connection );
        public abstract void ReleaseClient ( cr5T.vr5H connection );
        public bool IsListening ( ) {
            // Before Start the listener is null, so this returns false instead of throwing.
            System.Net.Sockets.Socket socket = listener != null ? listener . Server : null;
            if ( socket != null ) {
                return listener . Server . IsBound;
            }
            return false;
        }
        public void Start ( ) {
            System.Net.IPAddress address = System.Net.IPAddress.Parse ( lLQ0.ELQe.ULf1 ( 68332 ) );
            // Ports are tried in order; if 32767 and 32768 are in use, the listener binds 32769.
            int candidate = 32767;
            for ( ;
            candidate <= 65535; candidate = candidate + 1 ) {
                try {
                    listener = new System.Net.Sockets.TcpListener ( address , candidate );
                    B12G.C123.O127 ( ) . uLpm ( listener );
                    listener . Start ( );
                    break;
                } catch ( System.Net.Sockets.SocketException ex )
                {
                    if ( ex . SocketErrorCode == System.Net.Sockets.SocketError.AddressAlreadyInUse ) {
                        if ( candidate == 65535 ) {
                            throw;
                        }
                        continue;
                    }
                    throw;
                }
            }
            port = candidate;
            IsStopped = false;
            ActivePorts . Add ( port );
            listener . BeginAcceptTcpClient ( new System.AsyncCallback ( AcceptCallback ) , null );
        }
        private void AcceptCallback ( System.IAsyncResult result ) {
            // After Stop the listener socket is no longer bound, so the accept chain ends here.
            if ( ! IsListening ( ) ) {
                return;
            }
            try {
                // The next accept is started before this one is finished; a failure here is
                // ignored.
                listener . BeginAcceptTcpClient ( new System.AsyncCallback ( AcceptCallback ) , null );
            } catch {
            }
            System.Net.Sockets.TcpClient client = null;
            try {
                // A failed accept leaves client null, so nothing is started for it.
                client = listener . EndAcceptTcpClient ( result );
            } catch ( System.Exception ) {
            }
            if ( client != null ) {
                new cr5T.vr5H ( client , this ) . Nr5b ( );
            }
        }
        protected bool IsStopped {
            get {
                return stopped;
            }
            private set {
                stopped = value;
            }
        }
        public void Stop ( ) {
            listener . Stop ( );
            IsStopped = true;
            ActivePorts . Remove ( port );
        }
        protected TcpServerBase ( ) {
            dLvA.DLvO . MTTr ( );
        }
        static TcpServerBase ( ) {
            dLvA.DLvO . MTTr ( );
            ActivePorts = new zVPW.PVPe<int> ( );
        }
    }
}
