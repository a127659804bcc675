using System;
using System.Collections.Generic;

using Quaratia;
using Quaratia.Collections;
using Quaratia.Constants;
using Quaratia.Localization;
using Quaratia.Managers.Lifecycle;
using Quaratia.Managers;
using Quaratia.Managers.Rendering;
using Quaratia.Platform;
using Quaratia.Platform.MouseGestures;
using Quaratia.Platform.Shapes;
using Quaratia.Platform.SimpleOperations;
using Quaratia.Platform.Widgets;
using Quaratia.Resources;
using Quaratia.Util;

using AxMath;
using FPMath;

using Quaratia.Platform.RichTextServices;

namespace Wrappers.Inputs
{
	/// <summary>
	/// Same value, indeterminate flag, name and change/commit events as ToggleWidget, but based on
	/// InputField and without a Hidden event.
	/// </summary>
	public abstract class ToggleInput : InputField, IWrapper
	{
        #region Fields.

        // internal state
        private object value;
        private bool fIndeterminate;
		private PName name;

        // internal configuration
        protected bool fDynamicName = false;

        // private events
        protected readonly MulticastEvent onChange;
        protected readonly MulticastEvent onCommit;
        #endregion

        /// <summary>
        /// Overrides the color of the label.
        /// </summary>
        public abstract void SetLabelOverrideColor(RGBA color);

        #region Value, Indeterminate.
        /// <summary>
        /// The value of the input.
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Indicates whether the input is in an indeterminate state.
        /// </summary>
        public bool Indeterminate
        {
            get { return this.fIndeterminate; }
            set { this.fIndeterminate = value; }
        }
        #endregion

        #region Name.
        /// <summary>
        /// Name of the input.
        /// </summary>
        public PName Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion


        /// <summary>
        /// Unlike ToggleWidget, no style is applied and FitContent is left as the base sets it.
        /// </summary>
        protected ToggleInput(PName name)
        {
            onChange = new MulticastEvent();
            onCommit = new MulticastEvent();
            Name = name;
        }

        #region OnChanged.
        /// <summary>
        /// Registers handler for Changed event.
        /// </summary>
        public event EventHandler OnChanged
        {
            // Registration mirrors ToggleWidget; firing change events is left to subclasses
            // through the protected onChange list.
            add { onChange.Add(value, true); }
            remove { onChange.Remove(value); }
        }
        #endregion

        #region OnCommitted.
        /// <summary>
        /// Registers handler for Committed event.
        /// </summary>
        public event EventHandler OnCommitted
        {
            add { onCommit.Add(value, true); }
            remove { onCommit.Remove(value); }
        }
        /// <summary>
        /// Fires the Committed event.
        /// </summary>
        public void FireCommitted(EventArgs args)
        {
            onCommit.Fire(this, args);
        }
        #endregion

        /// <summary>
        /// Updates <see cref="Value"/> from the UI.
        /// </summary>
        protected void GetNewValue(object sw, EventArgs e)
        {
            // Overwrites Value with whatever GetValue reads; no change event is fired from here.
            Value = GetValue();
        }

        /// <summary>
        /// Reads the current value from the UI.
        /// </summary>
        public abstract object GetValue();

        #region ToString implementation.
        /// <summary>
        /// Returns <see cref="ToggleInput"/> as a string.
        /// </summary>
        /// <returns>The <see cref="ToggleInput"/> as a string.</returns>
        public override string ToString() { return string.Format("{0} '{1}'", base.ToString(), Name); }
        #endregion
    }
}
