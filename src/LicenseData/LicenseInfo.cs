/*
 * Holds the details of one license: licensee, key, expiration state and date, edition, term,
 * version bytes and a description. Each property is a plain get/set over a private field with no
 * checks, so callers may assign any value, null included. The constructor sets explicit defaults
 * only for the expiration fields and the version; the other fields keep their type defaults until
 * assigned.
 */
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using System;

namespace LicenseData
{
    public class LicenseInfo
    {
        public LicenseInfo()
        {
            // This call runs before any of the defaults below are assigned.
            dLvA.DLvO.MTTr();
            this.ExpirationState = LicenseExpirationState.None;
            // DateTime.MinValue means no expiration date has been set, which matches the None
            // state assigned above.
            this.ExpirationDate = DateTime.MinValue;
            // Version starts as null rather than an empty array, so readers must check for null.
            this.Version = null;
        }

        public LicenseExpirationState ExpirationState
        {
            get
            {
                return this.expirationState;
            }
            set
            {
                this.expirationState = value;
            }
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

        public DateTime ExpirationDate
        {
            get
            {
                return this.expirationDate;
            }
            set
            {
                this.expirationDate = value;
            }
        }

        /// <summary>
        /// The setter stores the caller's array reference, so later changes to that array show
        /// through this property.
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

        public RpEdition Edition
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

        public Term Term
        {
            get
            {
                return this.term;
            }
            set
            {
                this.term = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        private LicenseExpirationState expirationState;

        private string licensee;

        private string key;

        private DateTime expirationDate;

        private byte[] version;

        private RpEdition edition;

        private Term term;

        private string description;
    }
}
