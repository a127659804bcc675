/*
 * A tabbed panel built on an owner dialog, holding two titled tabs with two pages. Each
 * construction takes the next number from a static counter and appends one entry to a static list.
 */
using Quaratia;
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace qNIh
{
    public class hNIm : CNUY.lNUB
    {
        private static int instanceCount;
        private static readonly List<bool> liveInstances;
        private readonly int instanceIndex;

        public hNIm(TNOc.DialogControl owner) : base(owner)
        {
            dLvA.DLvO.MTTr();
            // The counter and the list each grow once per construction, so the third instance gets
            // index 2, which is also the position of its list entry.
            this.instanceIndex = instanceCount++;
            liveInstances.Add(true);
            owner.Shown += new EventHandler(this.OnOwnerChanged);
            hOq9.YOqs tabs = new hOq9.YOqs(double.MinValue, true, LayoutAlignment.Center);
            tabs.YOqZ(ControlSize.Small);
            tabs.hOq7(new string[] {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36778)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(140410))
            });
            // Both pages are built from the same ULf1(140438) value.
            tabs.Pages = new YUp2.JUpJ[] {
                new YUp2.JUpJ(lLQ0.ELQe.ULf1(140438), true, false, null),
                new YUp2.JUpJ(lLQ0.ELQe.ULf1(140438), true, false, null)
            };
            base.vOFS(tabs, true);
        }

        private void OnOwnerChanged(object sender, EventArgs e)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        static hNIm()
        {
            dLvA.DLvO.MTTr();
            // The static constructor creates the list before any instance can append to it.
            liveInstances = new List<bool>();
        }
    }
}
