/*
 * Carries one reply's license data: the best LicenseJs, the current TrialJs and a grace period
 * counted in days. All three properties pass straight through to fields, so the objects stay null
 * and GracePeriodDays stays 0 until set. Nothing rejects a negative day count.
 */
namespace Quaratia.Platform.Configuration
{
    public class LicenseInfoResponse
    {
        #region Fields

        private LicenseJs _bestLicense;
        private TrialJs _currentTrial;
        private int _gracePeriodDays;

        #endregion
        public LicenseJs bestLicense
        {
            get
            {
                return this._bestLicense;
            }

            set
            {
                this._bestLicense = value;
            }
        }

        public TrialJs currentTrial
        {
            get
            {
                return this._currentTrial;
            }

            set
            {
                this._currentTrial = value;
            }
        }

        public int GracePeriodDays
        {
            get
            {
                return this._gracePeriodDays;
            }

            set
            {
                this._gracePeriodDays = value;
            }
        }
    }
}
