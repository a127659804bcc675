namespace Quaratia.Platform.Configuration
{
    using System;

    /// <summary>
    /// Represents the trial.js file object.
    /// </summary>
    public class TrialJs
    {
        /// <summary>
        /// Not nullable. If the date is never set, it reads as DateTime.MinValue, which is earlier
        /// than any real date.
        /// </summary>
        private DateTime trialExpireDate;

        private string trialKey;

        /// <summary>
        /// Gets or sets the trial expire date.
        /// </summary>
        public DateTime ExpireDate
        {
            get
            {
                return this.trialExpireDate;
            }

            set
            {
                this.trialExpireDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the trial key.
        /// </summary>
        public string TrialKey
        {
            get
            {
                return this.trialKey;
            }

            // The setter stores the key as given, with no check. Null and empty strings are
            // accepted.
            set
            {
                this.trialKey = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrialJs"/> class.
        /// </summary>
        public TrialJs()
        {
        }
    }
}
