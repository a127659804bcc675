/*
 * Holds the fields of one license: expiration state, licensee, key, license date, version bytes,
 * edition and term. Some are reached through get/set method pairs and some through properties.
 * Every accessor stores or returns its value as given, with no checks or conversion.
 */
namespace Licensing
{
    using System;
    using Quaratia.Platform;
    using Quaratia.Platform.Configuration;

    public class LicenseInfo
    {

        private LicenseExpirationState expirationState;
        private string licensee;
        private string key;
        private DateTime licenseDate;
        private byte[] version;
        private RpEdition edition;
        private Quaratia.Platform.Configuration.Term term;

        /// <summary>
        /// Starts with expiration state None, license date DateTime.MinValue and no version.
        /// Licensee and key begin null, and edition and term keep their default values.
        /// </summary>
        public LicenseInfo()
        {
            this.SetExpirationState(LicenseExpirationState.None);
            this.SetLicenseDate(DateTime.MinValue);
            this.Version = null;
        }

        public LicenseExpirationState GetExpirationState()
        {
            return this.expirationState;
        }

        public void SetExpirationState(LicenseExpirationState state)
        {
            this.expirationState = state;
        }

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

        public DateTime GetLicenseDate()
        {
            return this.licenseDate;
        }

        /// <summary>
        /// The parameter named DateTime hides the type name inside this method, so the assignment
        /// uses the parameter's value.
        /// </summary>
        public void SetLicenseDate(DateTime DateTime)
        {
            this.licenseDate = DateTime;
        }

        public byte[] Version
        {
            get
            {
                return this.version;
            }
            // Stores the array reference itself, so later changes by the caller to that array show
            // through the getter.
            set
            {
                this.version = value;
            }
        }

        public RpEdition GetEdition()
        {
            return this.edition;
        }

        public void SetEdition(RpEdition edition)
        {
            this.edition = edition;
        }

        public Term GetTerm()
        {
            return this.term;
        }

        public void SetTerm(Term term)
        {
            this.term = term;
        }
    }

}
