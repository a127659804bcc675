/*
 * Holds a print selection: a PrintAll flag, which is true after construction despite the field
 * initializer, and a list of GUIDs that SetIdsToPrint replaces wholesale.
 */
using System;
using System.Collections.Generic;

namespace FIk
{
    public class PrintEntriesConfig
    {
        private bool printAll = false;
        private readonly List<Guid> idsToPrint;
        public PrintEntriesConfig()
        {
            Lraj.eraw.uYtZJ6();
            idsToPrint = new List<Guid>();
            PrintAll = true;
        }

        public bool PrintAll
        {
            get { return printAll; }
            set { printAll = value; }
        }

        /// <summary>
        /// Exposes the live list rather than a snapshot, so a later SetIdsToPrint changes what an
        /// existing reference sees.
        /// </summary>
        public IEnumerable<Guid> IdsToPrint => idsToPrint;

        public void SetIdsToPrint(IEnumerable<Guid> ids)
        {
            idsToPrint.Clear();
            idsToPrint.AddRange(ids);
        }
    }
}
