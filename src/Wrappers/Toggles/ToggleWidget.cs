using System;
using System.Collections.Generic;

using Quaratia;
using Quaratia.Collections;
using Quaratia.Constants;
using Quaratia.Managers;
using Quaratia.Platform;
using Quaratia.Platform.Widgets;
using Quaratia.Util;

namespace Wrappers.Toggles
{
	public abstract class ToggleWidget : PanelWidget, IWrapper
	{
        #region Fields.

        // internal state
        private object value;
        private bool fIndeterminate;
		private PName name;

        // style applied on construction
        public WidgetStyle Style;

        // internal configuration
        protected bool fDynamicName;

        // private events
        protected readonly MulticastEvent onChange;
        protected readonly MulticastEvent onCommit;
        protected readonly MulticastEvent onHide;
        #endregion

        /// <summary>
        /// Overrides the color of the label.
        /// </summary>
        public abstract void SetLabelOverrideColor(RGBA color);

        /// <summary>
        /// Reads the current value from the UI.
        /// </summary>
        public abstract object GetValue();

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
        /// Creates the three event lists before any subscriber can register, then applies Style,
        /// which is still unset unless a field initializer in a subclass sets it.
        /// </summary>
        protected ToggleWidget(PName name)
            : base(true)
        {
            onChange = new MulticastEvent();
            onCommit = new MulticastEvent();
            onHide = new MulticastEvent();
            Name = name;
			this.FitContent = true;
            // Style is a public field, so at this point it holds whatever the field has before any
            // caller can assign it.
            ApplyStyle(Style);
        }

        #region OnChanged.
        /// <summary>
        /// Registers handler for Changed event.
        /// </summary>
        public event EventHandler OnChanged
        {
            // Handlers are added with a true flag through MulticastEvent; removing an unregistered
            // handler is left to MulticastEvent.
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

        #region OnHidden.
        /// <summary>
        /// Registers handler for Hidden event.
        /// </summary>
        public event EventHandler Hidden
        {
            add { onHide.Add(value, true); }
            remove { onHide.Remove(value); }
        }
        #endregion

        /// <summary>
        /// Closes the input on Enter or Escape and swallows Ctrl+U.
        /// </summary>
        protected void ConvertKeyPressToStateChange(object sw, KeyArgs args)
        {
            switch (args.Key)
            {
                case AxKeys.Enter:
                    // leave the indeterminate state
                    Indeterminate = false;

                    // close the input
                    Visible = false;
                    args.Handled = true;
                    break;
                case AxKeys.Escape:
                    // leave the indeterminate state
                    Indeterminate = false;

                    // close the input
                    Visible = false;
                    args.Handled = true;
                    break;
                // The case label is one combined flag value, so it matches only a key code equal
                // to all four OR-ed together, not Ctrl+U alone.
                case AxKeys.Control | AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U:
                    args.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Updates <see cref="Value"/> from the UI.
        /// </summary>
        protected void GetNewValue(object sw, EventArgs e)
        {
            // Overwrites Value with whatever GetValue reads; no change event is fired from here.
            Value = GetValue();
        }

        /// <summary>
        /// Fires when widget is Hidden.
        /// </summary>
        protected void OnHiddenHandler(object sw, EventArgs e)
        {
            if (Visible) return;
            onHide.Fire(this, EventArgs.Empty);
        }

        #region ToString implementation.
        /// <summary>
        /// Returns <see cref="ToggleWidget"/> as a string.
        /// </summary>
        /// <returns>The <see cref="ToggleWidget"/> as a string.</returns>
        public override string ToString() { return string.Format("{0} '{1}'", base.ToString(), Name); }
        #endregion
	}
}
