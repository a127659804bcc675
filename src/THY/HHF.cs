using System;
using Quaratia.Constants;

namespace THY
{
    /// <summary>
    /// Popup form of a property editor: holds a value and an indeterminate flag, and raises
    /// value-changed notifications to registered handlers. Build B holds it as
    /// CNI.PopupPropertyEditor.
    /// </summary>
    public abstract class HHF : nfA.afH, eHJ.OHk
    {
        private object value;

        private bool indeterminate;

        private readonly PName name;

        public GnV.JnP ebo;

        /// <summary>
        /// Set while the editor loads a value into its controls, so their change events are not
        /// taken as user edits.
        /// </summary>
        protected bool vb8;

        protected readonly rVz.qVm Vbd;

        private readonly rVz.qVm hiddenHandlers;

        public abstract void pCMd(dxd7.PropertyValue a);

        public abstract object nCMH();

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool Indeterminate
        {
            get { return indeterminate; }
            set { indeterminate = value; }
        }

        public PName dCMG()
        {
            return name;
        }

        /// <summary>
        /// The handler list is created before anything can register or raise.
        /// </summary>
        protected HHF(PName a)
            : base(true)
        {
            Vbd = new rVz.qVm();
            hiddenHandlers = new rVz.qVm();
            name = a;
            WsxL(true);
        }

        public void pCME(EventHandler a)
        {
            Vbd.Add(a, true);
        }

        public event EventHandler Hidden
        {
            add { hiddenHandlers.Add(value, true); }
            remove { hiddenHandlers.Remove(value); }
        }

        protected void kbK(object a, Cvq.gv7 b)
        {
            AxKeys key = b.ivPu();
            // Enter and Escape both clear the indeterminate state and hide the popup, and the key
            // is marked handled so it does not reach other controls.
            if (key == AxKeys.Enter || key == AxKeys.Escape)
            {
                Indeterminate = false;
                Visible = false;
                b.RvPa(true);
            }
            else if (key == (AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.Control))
            {
                b.RvPa(true);
            }
        }

        /// <summary>
        /// Subclasses decide the value through nCMH; this only copies it into Value and raises
        /// nothing itself.
        /// </summary>
        protected void VbQ(object a, EventArgs b)
        {
            Value = nCMH();
        }

        /// <summary>
        /// Hidden handlers fire only on the change to not visible, not when the popup is shown.
        /// </summary>
        protected void HbG(object a, EventArgs b)
        {
            if (Visible)
            {
                return;
            }
            hiddenHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// A click on the owning button (not a toggle) opens the popup when it is closed and closes
        /// it when it is open, as build A's twin jv7.avk does.
        /// </summary>
        public void Pb1(C20.a2t a)
        {
            if (Visible)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }
}
