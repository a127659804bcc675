using System;

namespace X7B
{
    /// <summary>
    /// Arguments of a view's Scrolled event: the scroll location before and after the change.
    /// </summary>
    public class M70 : EventArgs
    {
        public M70(irxv.srxh oldLocation, irxv.srxh location)
        {
            OldLocation = oldLocation;
            Location = location;
        }

        public irxv.srxh OldLocation { get; }

        public irxv.srxh Location { get; }
    }
}
