using System;

namespace Q0N
{
    /// <summary>
    /// A resizable cell of a grid header (build C): the grid turns resizing on or off and listens for
    /// the end of a resize.
    /// </summary>
    public interface D03
    {
        /// <summary>Turns resizing on or off.</summary>
        void DC1N(bool resizable);

        /// <summary>Turns sorting by this cell on or off.</summary>
        void TClz(bool sortable);

        /// <summary>Adds a handler called when a resize completes.</summary>
        void TC1Z(EventHandler handler);

        /// <summary>Removes a resize-completed handler.</summary>
        void rC1u(EventHandler handler);
    }
}
