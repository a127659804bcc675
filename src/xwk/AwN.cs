using System;
using Quaratia.Platform.Storage.RevisionTracking;

namespace xwk
{
    /// <summary>
    /// Lock held on a repository item: who holds it and whether it is this client's. Build C's
    /// copy of the readable Quaratia.Repository.Serialization.Locker.
    /// </summary>
    public class AwN
    {
        private string username;
        private string email;
        private Guid teamProjectId;
        private RepositoryLockType type;
        private bool myUser;
        private bool myLock;

        public string dsYM()
        {
            return username;
        }

        public void CsYK(string value)
        {
            username = value;
        }

        public string lsY1()
        {
            return email;
        }

        public void nsYy(string value)
        {
            email = value;
        }

        public Guid KsYG()
        {
            return teamProjectId;
        }

        public void rsYE(Guid value)
        {
            teamProjectId = value;
        }

        public RepositoryLockType RsYJ()
        {
            return type;
        }

        public void osYu(RepositoryLockType value)
        {
            type = value;
        }

        /// <summary>Set separately from vsYa, so the two can differ.</summary>
        public bool wsYP()
        {
            return myUser;
        }

        public void osYk(bool value)
        {
            myUser = value;
        }

        public bool vsYa()
        {
            return myLock;
        }

        public void lsYi(bool value)
        {
            myLock = value;
        }

        /// <summary>These depend only on the type; a lock of any other type makes both false.</summary>
        public bool JsY4()
        {
            return type == RepositoryLockType.Local;
        }

        public bool vsYR()
        {
            return type == RepositoryLockType.External;
        }
    }
}
