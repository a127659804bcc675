/*
 * Holds three plain settings, a percent flag, a list of strings and a file name, and lets
 * listeners follow progress through the ProgressChanged event.
 */
using System;
using System.Collections.Generic;

namespace Wrhm
{
    public class Brhp : RrhP.Nrh4
    {
        /// <summary>
        /// The backing fields have no validation, so null or empty values are stored exactly as
        /// given.
        /// </summary>
        private bool amountIsPercent;
        private IEnumerable<string> checkList;
        private string fileName;

        public bool amount_is_percent
        {
            get => amountIsPercent;
            set => amountIsPercent = value;
        }

        public IEnumerable<string> check_list
        {
            get => checkList;
            set => checkList = value;
        }

        public string FileName
        {
            get => fileName;
            set => fileName = value;
        }

        private readonly WeakEvents.WeakEvent<f5i.F5X> progressChanged = new WeakEvents.WeakEvent<f5i.F5X>();

        public event EventHandler<f5i.F5X> ProgressChanged
        {
            // Subscribers are kept in a WeakEvent list rather than a plain delegate; the true flag is
            // passed on every add.
            add => progressChanged.Add(value, true);
            remove => progressChanged.Remove(value);
        }

        /// <summary>
        /// Sends e to the current subscribers with this object as the sender; callers decide when
        /// progress is reported.
        /// </summary>
        public void OnProgressChanged(f5i.F5X e)
        {
            progressChanged.Raise(this, e);
        }
    }
}
