using System;
using System.Collections.Generic;

namespace GnV
{
    /// <summary>
    /// The names build C's callers use for members this element already has under readable names
    /// (parent, minimum size, capture, child removal, background colour name, update batches), and the
    /// auto-size and keyboard-focus state.
    /// </summary>
    public partial class JnP : IDisposable
    {
        private bool autoSize;

        /// <summary>
        /// The element that holds this one in its child list; null for a root.
        /// </summary>
        public JnP LsoI()
        {
            return Parent;
        }

        /// <summary>
        /// Sets the smallest size layout may give this element.
        /// </summary>
        public void oso8(global::Quaratia.SizeD size)
        {
            MinimumSize = size;
        }

        /// <summary>
        /// Sets only the minimum width; the minimum height is kept.
        /// </summary>
        public void ksoA(double width)
        {
            MinimumWidth = width;
        }

        /// <summary>
        /// Sets only the minimum height; the minimum width is kept.
        /// </summary>
        public void Gsoz(double height)
        {
            MinimumHeight = height;
        }

        /// <summary>
        /// Takes (true) or releases (false) the host's mouse capture for this element; callers take
        /// it on button down and release it on button up.
        /// </summary>
        public void bsoR(bool value)
        {
            SetFocused(value);
        }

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
            if (YsFW == colorName)
            {
                return;
            }
            YsFW = colorName;
            Invalidate(false, false);
        }

        /// <summary>
        /// Starts an update batch; disposing the result ends it (and repaints when invalidate is
        /// set).
        /// </summary>
        public IDisposable PsDj(bool invalidate)
        {
            return BeginUpdateScope(invalidate);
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
        /// Switches sizing to content on or off; LCle runs only on a real change.
        /// </summary>
        public void Qs8T(bool value)
        {
            if (autoSize == value)
            {
                return;
            }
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
