namespace Quaratia.Platform.Configuration
{
    using System;

    /// <summary>
    /// Represents a license.js file.
    /// </summary>
    public class LicenseJs
    {
        /// <summary>
        /// Null until assigned. The constructor sets no field, so a new instance holds only the
        /// default values.
        /// </summary>
        private string registeredName;

        private string licenseKey;

        /// <summary>
        /// Defaults to the RpEdition value that equals zero until it is assigned.
        /// </summary>
        private RpEdition edition;

        /// <summary>
        /// Defaults to the Term value that equals zero. IsSubscription returns false for it unless
        /// that value is Annual or Monthly.
        /// </summary>
        private Term licenseTerm;

        /// <summary>
        /// Nullable, so a record can hold no expiry at all. Readers must handle null and must not
        /// treat it as DateTime.MinValue.
        /// </summary>
        private DateTime? expiration;

        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool renewAutomatically;

        /// <summary>
        /// Gets or sets the registered user's name.
        /// </summary>
        public string regName
        {
            get
            {
                return this.registeredName;
            }

            set
            {
                this.registeredName = value;
            }
        }

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        public string key
        {
            get
            {
                return this.licenseKey;
            }

            set
            {
                this.licenseKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the license type.
        /// </summary>
        public RpEdition licenseType
        {
            get
            {
                return this.edition;
            }

            set
            {
                this.edition = value;
            }
        }

        /// <summary>
        /// Gets or sets the license term.
        /// </summary>
        public Term term
        {
            get
            {
                return this.licenseTerm;
            }

            set
            {
                this.licenseTerm = value;
            }
        }

        /// <summary>
        /// Gets or sets the license expiration date.
        /// </summary>
        public DateTime? expireDate
        {
            get
            {
                return this.expiration;
            }

            // The setter stores any value as given. It does not check the date against term or
            // autoRenew.
            set
            {
                this.expiration = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether subscription license should automatically renew or not.
        /// </summary>
        public bool autoRenew
        {
            get
            {
                return this.renewAutomatically;
            }

            set
            {
                this.renewAutomatically = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseJs"/> class.
        /// </summary>
        public LicenseJs()
        {
        }
    }
}
