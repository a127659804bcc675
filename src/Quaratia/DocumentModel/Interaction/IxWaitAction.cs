/*
 * Models a wait step in an interaction: it stores a delay in milliseconds, builds the editor and
 * display strings from it, and raises OnActionChanged when the delay changes.
 */
using System;
using Quaratia.Types;
using AIVB;
using dLvA;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxWaitAction : IxAction
    {
        /// <summary>
        /// Delay in milliseconds; it stays 1000 until WaitTime is set.
        /// </summary>
        private int waitTime = 1000;

        public IxWaitAction(gzw.qzn a) : base(a)
        {
        }

        public IxWaitAction(gzw.qzn a, Guid b) : base(a, b)
        {
        }
        
        public int WaitTime
        {
            get => waitTime;
            set
            {
				// Setting the same value returns early, so OnActionChanged runs only on a real change.
				if (WaitTime == value)
                    return;
                waitTime = value;
                OnActionChanged();
            }
        }

        public string WaitTimeText => sIVi.CIVm("{0} Millisecond(s)", WaitTime);

        public override string EditorText => Y2a.I2u.nv4v(sIVi.UIVh("Wait"), WaitTimeText);

        public override string TypeName => "Wait";

        /// <summary>
        /// The second tuple item is always empty and the third comes from Description.
        /// </summary>
        public override (string, string, string) GetDisplayInfo(Guid a)
        {
			return ("Wait " + WaitTimeText + " millisecond(s)", "", Description);
        }
    }
}
