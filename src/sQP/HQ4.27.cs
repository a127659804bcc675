/*
 * Sends the objects that pass a filter to the editor, then optionally tells the editor about the
 * whole batch; also holds an event-args type with an edit flag and an equality comparer for
 * dln.ulx values.
 */
namespace sQP
{
    using System;
    using System.Collections.Generic;

    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        private partial class X8P : HQ4.n84
        {
            private void ProcessObjects(IEnumerable<FRF.sR1> objects, bool notify = true)
            {
                Editor.FGDn(true);
                // The result of I2eH replaces objects, so the filter loop and the later DGV9 call
                // both work on it.
                objects = FHt.jHD.I2eH<FRF.sR1>(objects);
                foreach (FRF.sR1 obj in FHt.jHD.G2Em<FRF.sR1>(objects, new kHp.VHP<FRF.sR1, bool>(this.IsProcessable)))
                {
                    Editor.XGvE(obj, false);
                }

                if (notify)
                {
                    // The full batch is passed here, including objects the filter skipped.
                    Editor.DGV9(objects, null);
                }
            }

            private bool IsProcessable(FRF.sR1 obj)
            {
                // IgjO is only evaluated when KGDP returns true.
                return Editor.KGDP(obj, false, false) && !obj.IgjO();
            }
        }

        public class v8M : EventArgs
        {
            private bool edit;

            public bool Edit
            {
                get
                {
                    return this.edit;
                }
                set
                {
                    this.edit = value;
                }
            }
        }

        public class k8p : IEqualityComparer<dln.ulx>
        {
            public bool Equals(dln.ulx x, dln.ulx y)
            {
                // Two items whose Id both equal JYNA count as equal without calling ong5.
                if (x.Id == dln.ulx.JYNA && y.Id == dln.ulx.JYNA)
                {
                    return true;
                }

                return x.ong5(y);
            }

            public int GetHashCode(dln.ulx obj)
            {
                return obj.Id.GetHashCode();
            }
        }
    }
}
