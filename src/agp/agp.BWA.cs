/*
 * Filters LjHU's items to those whose fnrt() equals either of two qESJ values, adds an equal share
 * of 100 to the njDk() value per item, and collects each opened tab's style keys into ejHL.
 */
using MzC;
using System;

namespace agp
{
    public class HgM : Dgq.Cgu
    {
        readonly gD8.eDa LjHU;
        double JjHQ;

        readonly BGc.IGt<Guid> ejHL;

        public HgM(gD8.eDa value)
        {
            Lraj.eraw.uYtZJ6();
            this.LjHU = value;
            this.ejHL = new BGc.IGt<Guid>();
        }

        void djHx()
        {
            DjDl(njDk() + JjHQ);
        }

        protected override void bFIV()
        {
            var widgets = FHt.jHD.c2ed<xzO>(FHt.jHD.G2Em<xzO>(LjHU.agK7().qnOK(), info => info.fnrt() == fraD.xraI.qESJ(2338) || info.fnrt() == fraD.xraI.qESJ(13500)));

            // With 4 matching items each step adds 25; with none, the loop never runs.
            JjHQ = 100d / widgets.Count;

            // Cleared first so keys from an earlier run don't carry over.
            xjH9().Clear();

            foreach (var info in widgets)
            {
                djHx();

                qjDR(DfF.nf1.K2JI(fraD.xraI.qESJ(74792), info.jnjj()));

                B7o.O78.jq5V().NFIW();

                // Results that aren't E92.f9C add no keys.
                if (LjHU.OpenDocument(info.PackageId, info.fnrt()) is E92.f9C tab)
                {
                    using (tab)
                        // Track what we have looked over.
                        xjH9().Add(tab.StyleCache.Props.Keys);
                }
            }
        }

        public BGc.IGt<Guid> xjH9() => ejHL;
    }
}
