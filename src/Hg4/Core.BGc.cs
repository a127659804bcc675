/*
 * Runs a fixed loop of 100 steps and raises Start before the first step and Stop after the last.
 * Each step reports a formatted message with the step index, passes that index to DjDl, calls
 * B7o.O78.Bq5s and then sleeps for the configured interval.
 */
using System;
using System.Drawing.Drawing2D;

namespace Hg4
{
    public class JgE : Dgq.Cgu
    {
        int CjH3;

        readonly EventHelpers.WeakEvent HjHF;
        readonly EventHelpers.WeakEvent UjHS;

        public JgE()
        {
            Lraj.eraw.uYtZJ6();
            this.HjHF = new EventHelpers.WeakEvent();
            this.UjHS = new EventHelpers.WeakEvent();
            // With the default pause of 100 ms per step, a full run sleeps about 10 seconds in
            // total.
            CjH3 = 100;
        }

        public JgE(int waitInterval)
        {
            Lraj.eraw.uYtZJ6();
            this.HjHF = new EventHelpers.WeakEvent();
            this.UjHS = new EventHelpers.WeakEvent();
            CjH3 = waitInterval;
        }

        public event EventHandler Start
        {
            add { HjHF.Add(value, true); }
            remove { HjHF.Remove(value); }
        }

        public event EventHandler Stop
        {
            add { UjHS.Add(value, true); }
            remove { UjHS.Remove(value); }
        }

        protected override void bFIV()
        {
            HjHF.Raise(this, EventArgs.Empty);
            for(int i = 0; i < 100; i ++)
            {
                qjDR(string.Format(fraD.xraI.qESJ(74712), i));

                DjDl(i);

                B7o.O78.Bq5s();

                System.Threading.Thread.Sleep(CjH3);
            }

            // This line is reached only when every step finishes without throwing, so an exception
            // inside the loop means Stop is never raised.
            UjHS.Raise(this, EventArgs.Empty);
        }
    }
}
