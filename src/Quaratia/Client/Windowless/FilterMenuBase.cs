/*
 * Base for filter menus. A subclass stages check boxes with AddCheckBox, which wires each box's
 * Pressed event to the abstract OnItemPressed. It then calls ApplyItems once to size the menu and
 * hand over the controls. Subclasses report a changed selection through RaiseFilterChanged, which
 * invokes the handlers held in a WeakEventContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.NutMessages;
using Quaratia.Client.WindowlessControls;
using Quaratia.Client.WindowlessControls.Python.ControlsNoUI;

namespace Quaratia.Client.Windowless
{
    public abstract class FilterMenuBase : AxMenuBase
    {
        /// <summary>
        /// Controls collected by AddItem until ApplyItems publishes them.
        /// </summary>
        private readonly List<AxCtrlBase> pendingItems;

        protected abstract void OnItemPressed(object p0, ButtonPressedEventArgs p1);

        protected void AddItem(AxCtrlBase a)
        {
            this.pendingItems.Add(a);
        }

        protected void ApplyItems()
        {
            // Menu width is that of the widest staged control; LINQ Max throws on an empty
            // sequence, so at least one item must be added before this call.
            double c = this.pendingItems.Max((AxCtrlBase control) => control.Width);
            this.Width = c;
            this.Elements = this.pendingItems;
            this.pendingItems.Clear();
        }

        protected CheckBoxControl AddCheckBox(string a, bool b, SelectedType c = SelectedType.CheckBox, string d = null)
        {
            CheckBoxControl e = new CheckBoxControl(a, b, this.NotifierCode, c, d);
            // Every box added here routes its presses to the subclass's OnItemPressed.
            e.Pressed += this.OnItemPressed;
            this.AddItem(e);
            return e;
        }

        public event EventHandler FilterChanged
        {
            add
            {
                this.changedHandlers.Add(value, true);
            }
            remove
            {
                this.changedHandlers.Remove(value);
            }
        }

        protected void RaiseFilterChanged()
        {
            this.changedHandlers.InvokeAll(this, EventArgs.Empty);
        }

        protected FilterMenuBase() : base(true, 0d, true, null)
        {
            this.pendingItems = new List<AxCtrlBase>();
            this.changedHandlers = new WeakEventContainer<EventArgs>();
        }

        private readonly WeakEventContainer<EventArgs> changedHandlers;
    }
}
