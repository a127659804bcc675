using System;

namespace zCf
{
    /// <summary>
    /// A column header of a build B grid (iCD.KCI is the one the tree holds): the grid tells it
    /// whether its column sorts and whether it can be resized, and listens for the end of a
    /// resize drag.
    /// </summary>
    public interface kCd
    {
        /// <summary>Whether the column this header belongs to sorts.</summary>
        void hFSp(bool value);

        /// <summary>Whether the header can be dragged to resize its column.</summary>
        void xFSC(bool value);

        /// <summary>Adds a handler raised when a resize drag ends.</summary>
        void GFSg(EventHandler handler);

        /// <summary>Removes a handler added with GFSg.</summary>
        void GFSM(EventHandler handler);
    }
}
