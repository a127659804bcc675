namespace lUam
{
    /// <summary>
    /// A month calendar placed in a host window (made through ALpy; the platform has no
    /// implementation yet): the date it shows, the size it wants, and the events raised when a
    /// date is selected or chosen.
    /// </summary>
    public interface JUad : XUkp.FUk2
    {
        /// <summary>The date the calendar shows.</summary>
        System.DateTime ELzM();

        void aLzq(System.DateTime date);

        /// <summary>The size the calendar needs.</summary>
        global::Geometry.Size2D uLzL();

        /// <summary>Adds a handler for a date selected in the calendar.</summary>
        void jLz1(System.EventHandler<v142.Q14J> handler);

        void kLzU(System.EventHandler<v142.Q14J> handler);

        /// <summary>Adds a handler for a date chosen (confirmed) in the calendar.</summary>
        void GLzO(System.EventHandler<v142.Q14J> handler);

        void sLzA(System.EventHandler<v142.Q14J> handler);
    }
}
