using System;

namespace GnV
{
    /// <summary>
    /// The names build C's callers use for the child-list operations this element has under
    /// readable names (adding one child, adding several, swapping one child for another).
    /// </summary>
    public partial class JnP : IDisposable
    {
        /// <summary>
        /// Adds a child at the end of the child list (detaching it from any other parent first);
        /// invalidateHost repaints the host.
        /// </summary>
        public void Es7T(JnP control, bool invalidateHost = true)
        {
            AddControl(control, invalidateHost);
        }

        /// <summary>
        /// Adds the children in order, in one update batch.
        /// </summary>
        public void ks7M(JnP[] controls)
        {
            AddControls(controls);
        }

        /// <summary>
        /// Puts newControl in oldControl's place in the child list.
        /// </summary>
        public void is7B(JnP oldControl, JnP newControl)
        {
            ReplaceControl(oldControl, newControl);
        }
    }
}
