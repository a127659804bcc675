/*
 * Wraps one DateTime in a settable Timestamp property, which reads DateTime.MinValue until
 * assigned because the constructor leaves it unset.
 */
using System;

namespace LicenseData
{
    public class TimestampRecord
    {
        public DateTime Timestamp
        {
            get
            {
                return this.timestamp;
            }
            set
            {
                this.timestamp = value;
            }
        }

        public TimestampRecord()
        {
            dLvA.DLvO.MTTr();
        }

        private DateTime timestamp;
    }
}
