using System;

namespace GnV
{
    /// <summary>
    /// The text colour under the name build C's theme service (norratra) still calls, the
    /// background colour name hook subclasses override, and the focusable-control flag.
    /// </summary>
    public partial class JnP : IDisposable
    {
        /// <summary>
        /// The theme colour name (or colour text) of the background, set through tCsB.
        /// </summary>
        public virtual string rC29()
        {
            return YsFW;
        }

        /// <summary>
        /// Whether the element takes part as a focusable control; labels, links, item rows and
        /// docked panels override it to false. Nothing in this build reads it yet.
        /// </summary>
        public virtual bool QCD6()
        {
            return true;
        }
    }
}
