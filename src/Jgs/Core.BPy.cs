/*
 * Works through a project's entries on a thread-pool thread and advances a running value by an
 * equal share of 100 for each entry. uFI7 calls KjD3(true) and then queues DjHJ, which runs bFIV.
 * bFIV holds a GCLevel.Normal scope for the whole run, stores any exception so that jjH4 can
 * return it, and always finishes by calling wFIH.
 */
using Quaratia.GarbageCollection;
using MzC;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace Jgs
{
    public class vgP : Dgq.Cgu
    {
        readonly gD8.eDa gjHA;

        double CjH6;

        System.Exception jjHs;

        public vgP(gD8.eDa project)
        {
            Lraj.eraw.uYtZJ6();
            this.gjHA = project;
        }

        void HjH5()
        {
            // Each call adds one step to the current value from njDk, so the value rises by CjH6
            // for each entry processed.
            DjDl(njDk() + CjH6);
        }

        public override void uFI7()
        {
            KjD3(true);
            System.Threading.ThreadPool.QueueUserWorkItem(DjHJ);
        }

        public Exception jjH4() => jjHs;
        void pjHd(Exception value) => jjHs = value;

        protected override void bFIV()
        {
            using var d = B7o.O78.jq5V().uF7Y(GCLevel.Normal);
            try
            {
                // Do work on project
                sjHy();
            }
            catch (Exception ex)
            {
                pjHd(ex);
            }
            finally
            {
                wFIH(EventArgs.Empty);
            }
        }

        void sjHy()
        {
            // Gen Data
            var items = FHt.jHD.c2ed<xzO>(gjHA.agK7().qnOK());

            // This is double division, so 4 items give a step of 25.
            CjH6 = 100.0 / items.Count;

            var widgets = gD8.eDa.Bgoq(items, new List<Guid>());

            foreach (var info in widgets)
            {
                // kjDJ is checked before each entry, so when it returns true the run stops without
                // advancing or processing any more entries.
                if (kjDJ())
                    break;

                HjH5();

                qjDR(DfF.nf1.K2JI(fraD.xraI.qESJ(74752), info.jnjj()));

                B7o.O78.jq5V().NFIW();

                gD8.eDa.agoY(gjHA, info);
            }
        }

        void DjHJ(object state)
        {
            bFIV();
        }
    }
}
