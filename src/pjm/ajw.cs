namespace pjm
{
    /// <summary>
    /// Column header of build C's repeater data grid (KLs.Ojz; build B's Qvl.Uvj): the grid's
    /// header button with a flag the grid sets while the column is being dragged to a new place.
    /// </summary>
    public class ajw : E0c.G0B
    {
        private bool dragging;

        /// <summary>True while the grid drags this column.</summary>
        public bool nhbx()
        {
            return dragging;
        }

        /// <summary>Sets the dragged state and repaints the header.</summary>
        public void Chba(bool value)
        {
            dragging = value;
            Invalidate(false, false);
        }
    }
}
