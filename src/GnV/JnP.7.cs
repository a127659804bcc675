using System;

namespace GnV
{
    /// <summary>
    /// Child removal as containers override it, the background colour name, and the auto-size and
    /// keyboard-focus state.
    /// </summary>
    public partial class JnP : IDisposable
    {
        private bool autoSize;

        /// <summary>
        /// Removes a child; overridden by containers that keep their own bookkeeping per child.
        /// </summary>
        public virtual void cC2p(JnP control)
        {
            RemoveControl(control);
        }

        /// <summary>
        /// Sets the theme colour name (or colour text) the background is painted with; callers
        /// give rows alternating backgrounds through it and read it back with rC29.
        /// </summary>
        public virtual void tCsB(string colorName)
        {
            YsFW = colorName;
        }

        /// <summary>
        /// True while the host's keyboard focus is on this element.
        /// </summary>
        public bool gs8e()
        {
            if (Host == null)
            {
                return false;
            }
            return ReferenceEquals(Host.Js2G(), this);
        }

        /// <summary>
        /// Whether the element sizes itself to its content (and grows to take in added children).
        /// </summary>
        public bool vs8y()
        {
            return autoSize;
        }

        /// <summary>
        /// Switches sizing to content on or off; LCle runs on every call.
        /// </summary>
        public void Qs8T(bool value)
        {
            autoSize = value;
            LCle(EventArgs.Empty);
        }

        /// <summary>
        /// Called after the auto-size setting changed; subclasses resize to their content here.
        /// </summary>
        protected virtual void LCle(EventArgs e)
        {
        }
    }
}
