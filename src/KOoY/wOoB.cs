using Quaratia.Platform.Storage.RevisionTracking;

namespace KOoY
{
    /// <summary>
    /// The lock on a team repository item: who holds it and whether it is this client's lock
    /// (Local), another user's (External) or none. The readable twin is
    /// Quaratia.Repository.Serialization.Locker.
    /// </summary>
    public class wOoB
    {
        private string userEmail;
        private string userName;
        private System.Guid userId;
        private RepositoryLockType lockType;
        // Set when this client holds a lock whose token does not match the server's lock.
        private bool tokenMismatch;
        // Set when this client holds a lock token but the server has no lock for the item.
        private bool missingServerLock;

        public void uOok(string value)
        {
            userEmail = value;
        }

        public void QOoG(string value)
        {
            userName = value;
        }

        public System.Guid rOoD()
        {
            return userId;
        }

        public void vOoC(System.Guid value)
        {
            userId = value;
        }

        public RepositoryLockType eOoQ()
        {
            return lockType;
        }

        public void dOof(RepositoryLockType value)
        {
            lockType = value;
        }

        public void KOoK(bool value)
        {
            tokenMismatch = value;
        }

        public void jOoZ(bool value)
        {
            missingServerLock = value;
        }
    }
}
