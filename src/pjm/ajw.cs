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

        /// <summary>
        /// Paints as the base header does, except that while the column is dragged the grid's full
        /// highlight colour takes precedence over the header's own background (A's hga3.KgaY and
        /// B's Qvl.Uvj paint their column headers so).
        /// </summary>
        public override void OnPaint(rvy.pvb a)
        {
            Ix7j.jx7C graphics = a.uvkq();
            Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
            if (csoO() && Cursor != Psv6)
            {
                state = state | Quaratia.Platform.ControlState.Captured;
            }
            if (RsoB() && fsG9() && Cursor != Psv6)
            {
                state = state | Quaratia.Platform.ControlState.MouseOver;
            }
            if (!IsEffectivelyActive())
            {
                state = state | Quaratia.Platform.ControlState.Disabled;
            }
            WvJ.yvk options = new WvJ.yvk();
            options.KvZt(ClientRectangle.MWMV(0));
            options.pvl6(Quaratia.Platform.ControlContext.Form);
            options.evlX(Quaratia.Platform.ControlSize.Regular);
            options.MvlN(Quaratia.Platform.ControlType.GridHeader);
            options.MvZB(false);
            options.State = state;
            options.Text = Text;
            options.WvlL(Font.Om5e());
            options.vvZy(nhbx() ? norratra.HtN.avcn().DataGridFullHighlightColor.Pm7S() : BackgroundColor != nxAg.NxAU.Lmoe() ? Background : null);
            norratra.HtN.SvcO(graphics, options, false, false, gC1I() > 0, Nsvc());
            lssw.Raise(this, a);
            fnN.xn3.OsFb(rs7e(), a.uvkq(), a.HvkO());
        }
    }
}
