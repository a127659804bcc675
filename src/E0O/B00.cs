namespace E0O
{
    /// <summary>
    /// A native control kind that the desktop platform services do not provide (tClf&lt;B00&gt;
    /// reports it as not implemented).
    /// </summary>
    public interface B00 : VOA.JOH
    {
        // The month calendar that J0x.m0s (the date picker) shows in its popup; build A's twin
        // is lUam.JUad (ELzM/aLzq, uLzL, jLz1/kLzU, GLzO/sLzA), build B's PCO.dC7. No build C
        // file names these members, so they carry readable names.

        /// <summary>The date the calendar shows.</summary>
        System.DateTime Date { get; set; }

        /// <summary>The size the calendar needs.</summary>
        global::Quaratia.SizeD PreferredSize { get; }

        /// <summary>Raised when a date is selected in the calendar.</summary>
        event System.EventHandler<QvH.DateRangeEventArgs> DateSelected;

        /// <summary>Raised when a date is chosen (confirmed) in the calendar.</summary>
        event System.EventHandler<QvH.DateRangeEventArgs> DateChosen;
    }
}
