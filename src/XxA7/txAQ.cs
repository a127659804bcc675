using System;

namespace XxA7
{
    /// <summary>
    /// A decoded licence key (build C; build A's twin is LicenseData.LicenseInfo): the edition,
    /// the expiration state, the expiration date, the term, the key and its licensee and the
    /// version bytes. It holds what dxAu.IxAq.DecodeLicense read from the key and checks nothing
    /// itself.
    /// </summary>
    public class txAQ
    {
        private Quaratia.Platform.LicenseExpirationState expirationState;
        private string licensee;
        private string key;
        private DateTime expirationDate;
        private byte[] version;
        private Quaratia.Platform.RpEdition edition;
        private Quaratia.Platform.Configuration.Term term;

        /// <summary>
        /// A new instance has no expiration state, the earliest date and no version.
        /// </summary>
        public txAQ()
        {
            VxDz.txDm.oWct5B();
            expirationState = Quaratia.Platform.LicenseExpirationState.None;
            expirationDate = DateTime.MinValue;
            version = null;
        }

        public Quaratia.Platform.LicenseExpirationState HmZE()
        {
            return expirationState;
        }

        public void HmZI(Quaratia.Platform.LicenseExpirationState value)
        {
            expirationState = value;
        }

        public string Licensee
        {
            get { return licensee; }
            set { licensee = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>The date the licence expires (for a perpetual key, the end of its updates).</summary>
        public DateTime BmZ7()
        {
            return expirationDate;
        }

        public void AmZo(DateTime value)
        {
            expirationDate = value;
        }

        public byte[] Version
        {
            get { return version; }
            set { version = value; }
        }

        public Quaratia.Platform.RpEdition omZH()
        {
            return edition;
        }

        public void gmZF(Quaratia.Platform.RpEdition value)
        {
            edition = value;
        }

        public Quaratia.Platform.Configuration.Term FmZ2()
        {
            return term;
        }

        public void jmZf(Quaratia.Platform.Configuration.Term value)
        {
            term = value;
        }
    }
}
