using System;

namespace mEc
{
    /// <summary>
    /// The button layout of hEL (see hEL.cs): T7NY and the separator line it adds. Kept apart
    /// because it needs the grid container's and the buttons' own types and members (zCu.CC6, LYU6,
    /// eYmH, and the readable OkButton and CancelButton with AutoWidth), which are not in the build yet.
    /// </summary>
    public partial class hEL
    {
        /// <summary>
        /// Wraps the current content in a layout: the content, then (unless hidden) a one-unit
        /// separator row, then a button row with the leading control, OK and cancel. The OK button is
        /// wired to the handler Enter uses and cancel to the one Escape uses, so clicks and keys end
        /// the dialog the same way. Content must be set before this is called.
        /// </summary>
        public void T7NY()
        {
            Qw3.kwG originalContent = Content;
            // The content is detached first, because it is placed again as the first row of the new
            // layout.
            Content = null;

            QuaratiaRPHelper.RPComponents.Views.OkButton ok = new QuaratiaRPHelper.RPComponents.Views.OkButton();
            ok.AutoWidth = true;
            S7Nu(ok);
            QuaratiaRPHelper.RPComponents.Views.CancelButton cancel = new QuaratiaRPHelper.RPComponents.Views.CancelButton();
            cancel.AutoWidth = true;
            U7Ni(cancel);
            // The model is prepared before the buttons are wired and their captions read, as build
            // A's twin lNUB.UNUE does (UpdateTitleBar/UpdateButtonBar there).
            D7NI().UpdateHelpButton();
            D7NI().UpdateTitleBar();
            g7N1().eYmH(new EventHandler<P57.H55>(v7Nq));
            A7NR().eYmH(new EventHandler<P57.H55>(C7Ng));
            g7N1().Text = D7NI().Identifier;
            A7NR().Text = D7NI().Description;

            GridDefinitions.GridDefinition buttonRow = new GridDefinitions.GridDefinition();
            buttonRow.eYjO(10d);
            buttonRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            buttonRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            // When the dialog already has right padding, the button row gets no margin, so its edge
            // is not padded twice.
            if (dYLO().Right != 0d)
            {
                buttonRow.PYL2(NrVy.prKz.Enpm());
            }
            else
            {
                buttonRow.PYL2(M7Nm);
            }

            Qw3.kwG leading = leadingContent;
            // An empty placeholder keeps the leading slot filled, so the two buttons always sit in
            // the second and third columns of the button row.
            if (leading == null)
            {
                leading = new Qw3.kwG();
            }
            // On Mac the cancel button comes before OK; on other systems OK comes first.
            if (B7o.O78.Information.MFAA() != Quaratia.Platform.OS.Mac)
            {
                buttonRow.LYU6(new Qw3.kwG[] { leading, g7N1(), A7NR() });
            }
            else
            {
                buttonRow.LYU6(new Qw3.kwG[] { leading, A7NR(), g7N1() });
            }

            GridDefinitions.GridDefinition layout = new GridDefinitions.GridDefinition();
            layout.eYjO(15d);
            layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // The separator row is only created when it is not hidden; OnPaint draws the line only
            // if it exists.
            if (!hideSeparator)
            {
                separator = new Qw3.kwG();
                layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(1d, double.MinValue), GridSizing.GridSize.Fit });
                layout.LYU6(new Qw3.kwG[] { originalContent, separator, buttonRow });
            }
            else
            {
                layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
                layout.LYU6(new Qw3.kwG[] { originalContent, buttonRow });
            }
            Content = layout;
        }

        /// <summary>
        /// The separator line is drawn across the full dialog width at the top edge of the
        /// separator's bounds, one unit thick, in the theme's primary border colour.
        /// </summary>
        public override void OnPaint(N7s.v7P args)
        {
            base.OnPaint(args);
            if (separator != null)
            {
                double y = separator.xYLk().Top;
                lrbk.FrbA graphics = args.OqSN();
                graphics.dF52(hOX.TOf.Uqam().PrimaryBorderColor.cnQc(1d), new irxv.srxh(0d, y), new irxv.srxh(Width, y));
            }
        }
    }
}
