/*
 * Copies text from an item's model into its owning control's XObJ value and raises HObp with the
 * control. If the args' J14C is false after raising, it restores the old text and flags the change
 * via d158. Other members detach and dispose items and search a control tree for the first stored
 * text.
 */
using System;
using System.Collections.Generic;
using B148;
using lIy9;
using MU4H;
using O155;
using oU7I;
using Prototype.Library.Core;
using S18i;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xU7g;

namespace XOFN
{
    public partial class YOFg : IDisposable
    {
        private void GOFp(r144 args)
        {
            // Reads the event into a local so the null check and Raise use the same reference.
            WeakEvent<r144> handler = HObp;
            if (handler != null)
                handler.Raise(this, args);
        }

        protected virtual void AFrF(object sender, J15P change)
        {
            IU49 item = (IU49)sender;
            jU7r model = (jU7r)(object)item.vU4o();
            YOFg control = item.vO9I();
            string previousText = ControlExtensions.GetValue<string>(control, XObJ);
            ControlExtensions.SetValue<string>(control, XObJ, ((AU7V)model).Text);
            r144 args = new r144(control);
            args.C14R(true);
            GOFp(args);
            // The rollback puts back the text saved before the write.
            if (!args.J14C())
            {
                ControlExtensions.SetValue<string>(control, XObJ, previousText);
                change.d158(true);
            }
        }

        private void OOFz(object sender, EventArgs args)
        {
            IU49 item = (IU49)sender;
            tLzy(item);
            item.vO9I().ALWB(item);
            // Disposal comes after tLzy and ALWB have used the item.
            item.Dispose();
            uOH3(false);
        }

        protected virtual void rLl1(object sender, p18b args) { }

        protected bool KOsx(YOFg control, string text)
        {
            string ownText = ControlExtensions.GetValue<string>(control, XObJ);
            // Depth-first: the first control in the tree with non-null text wins; a null text
            // argument reapplies that control's own text.
            if (ownText != null)
            {
                kLzV(control, text ?? ownText);
                return true;
            }
            foreach (YOFg child in control.mOsB())
                if (KOsx(child, text))
                    return true;
            return false;
        }

        public virtual YOFg xFxX(ref dAPE location)
        {
            return ControlExtensions.ChildAt(EOjW, location);
        }

        public virtual IEnumerable<YOFg> aLSr()
        {
            // A new empty list on each call.
            return new List<YOFg>();
        }
    }
}
