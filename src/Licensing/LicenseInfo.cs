namespace Licensing
{
    using System;
    using Quaratia.Platform;
    using Quaratia.Platform.Configuration;

    /// <summary>
    /// License information.
    /// </summary>
    public class LicenseInfo
    {
        private LicenseExpirationState expirationState;
        private string licensee;
        private string key;
        private DateTime maintenanceExpiration;
        private byte[] version;
        private RpEdition edition;
        private Term term;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInfo"/> class.
        /// </summary>
        public LicenseInfo()
        {
            this.SetExpirationState(LicenseExpirationState.None);
            this.SetMaintenanceExpirationDate(DateTime.MinValue);
            this.Version = null;
        }

        /// <summary>
        /// Gets the license expiration state.
        /// </summary>
        /// <returns>LicenseExpirationState enum.</returns>
        public LicenseExpirationState GetExpirationState()
        {
            return this.expirationState;
        }

        /// <summary>
        /// Sets the license expiration state.
        /// </summary>
        /// <param name="value">LicenseExpirationState enum.</param>
        public void SetExpirationState(LicenseExpirationState value)
        {
            this.expirationState = value;
        }

        /// <summary>
        /// Gets or sets the licensee name.
        /// </summary>
        public string Licensee
        {
            get
            {
                return this.licensee;
            }

            set
            {
                this.licensee = value;
            }
        }

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        public string Key
        {
            get
            {
                return this.key;
            }

            set
            {
                this.key = value;
            }
        }

        /// <summary>
        /// Gets the electronic token's maintenance expiration date.
        /// </summary>
        /// <returns>Maintenance expiration date.</returns>
        public DateTime GetMaintenanceExpirationDate()
        {
            return this.maintenanceExpiration;
        }

        /// <summary>
        /// Sets the electronic token's maintenance expiration date.
        /// </summary>
        /// <param name="value">The new maintenance expiration date.</param>
        public void SetMaintenanceExpirationDate(DateTime value)
        {
            this.maintenanceExpiration = value;
        }

        /// <summary>
        /// Gets or sets the RpVersionNumber to validate agains.
        /// </summary>
        public byte[] Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.version = value;
            }
        }

        /// <summary>
        /// Gets the Edition of the license.
        /// </summary>
        /// <returns>RpEdition.</returns>
        public RpEdition GetEdition()
        {
            return this.edition;
        }

        /// <summary>
        /// Sets the Edition of the license.
        /// </summary>
        /// <param name="value">The new RpEdition.</param>
        public void SetEdition(RpEdition value)
        {
            this.edition = value;
        }

        /// <summary>
        /// Gets the Term (Paid or Trial) of this license.
        /// </summary>
        /// <returns>Term: Paid or Trial.</returns>
        public Term GetTerm()
        {
            return this.term;
        }

        /// <summary>
        /// Sets the Term (Paid or Trial) of this license.
        /// </summary>
        /// <param name="value">Term: Paid or Trial.</param>
        public void SetTerm(Term value)
        {
            this.term = value;
        }
    }
}
