using System;

namespace mEc
{
    /// <summary>
    /// Base of this build's dialog contents: a control shown inside a dialog model
    /// (KEF.BlazorUCDialog, read through D7NI), which is created with the content unless the caller
    /// passes one in, so subclasses can set the model's title, size and events from their
    /// constructors. T7NY wraps the content in a layout with a separator line and an OK / cancel
    /// button row; Enter accepts and Escape cancels. Ported from build A's twin CNUY.lNUB and build
    /// C's H4h.k4c, with only the members this build's callers use.
    /// </summary>
    public class hEL : Qw3.kwG
    {
        /// <summary>
        /// Padding of a dialog's outer layout: left, top, right and bottom are 15, 20, 15 and 10.
        /// </summary>
        public static NrVy.prKz s7Ns;
        /// <summary>
        /// Spacing between the rows and items of a dialog's panels.
        /// </summary>
        public static double L7Nx;
        /// <summary>
        /// Gap above a group that follows another one in a dialog.
        /// </summary>
        public static double j7N9;
        /// <summary>
        /// Margin of an inner settings block; build A's twin leaves its matching field unset, so it
        /// is empty on all sides.
        /// </summary>
        public readonly NrVy.prKz J7N6;

        private readonly KEF.BlazorUCDialog dialog;
        private Qw3.kwG content;
        private sWC.MWO okButton;
        private sWC.MWO cancelButton;
        private Qw3.kwG leadingContent;
        private Qw3.kwG separator;
        private bool hideSeparator;

        public hEL() : this(new KEF.BlazorUCDialog())
        {
        }

        public hEL(KEF.BlazorUCDialog dialog)
        {
            Lraj.eraw.uYtZJ6();
            this.dialog = dialog ?? new KEF.BlazorUCDialog();
        }

        /// <summary>
        /// The dialog model that shows this content and holds its result.
        /// </summary>
        public KEF.BlazorUCDialog D7NI()
        {
            return dialog;
        }

        /// <summary>
        /// Shows the dialog modally and returns how it was closed.
        /// </summary>
        public Quaratia.Platform.AxDialogResult J7Nn()
        {
            return D7NI().ShowDialog();
        }

        /// <summary>
        /// The single control the content shows; assigning another one replaces it, assigning the
        /// same one again does nothing.
        /// </summary>
        public Qw3.kwG Content
        {
            get { return content; }
            set
            {
                if (content == value)
                {
                    return;
                }
                if (content != null)
                {
                    RemoveControl(content);
                }
                content = value;
                if (content != null)
                {
                    AddControl(content, true);
                }
            }
        }

        public sWC.MWO g7N1()
        {
            return okButton;
        }

        public void S7Nu(sWC.MWO value)
        {
            okButton = value;
        }

        public sWC.MWO A7NR()
        {
            return cancelButton;
        }

        public void U7Ni(sWC.MWO value)
        {
            cancelButton = value;
        }

        /// <summary>
        /// The control placed before the buttons in the button row (a check box, for example).
        /// </summary>
        public void g7NS(Qw3.kwG value)
        {
            leadingContent = value;
        }

        /// <summary>
        /// When set before T7NY, no separator line is put between the content and the buttons.
        /// </summary>
        public void O7NJ(bool value)
        {
            hideSeparator = value;
        }

        protected void C7Ng(object sender, P57.H55 e)
        {
            D7NI().Cancel();
        }

        protected void v7Nq(object sender, P57.H55 e)
        {
            D7NI().Ok();
        }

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

            sWC.MWO ok = new sWC.MWO();
            S7Nu(ok);
            sWC.MWO cancel = new sWC.MWO();
            U7Ni(cancel);
            g7N1().eYmH(new EventHandler<P57.H55>(v7Nq));
            A7NR().eYmH(new EventHandler<P57.H55>(C7Ng));
            g7N1().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(92580));
            A7NR().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));

            GridDefinitions.GridDefinition buttonRow = new GridDefinitions.GridDefinition();
            buttonRow.eYjO(10d);
            buttonRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            buttonRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });

            Qw3.kwG leading = leadingContent;
            // An empty placeholder keeps the leading slot filled, so the two buttons always sit in
            // the second and third columns of the button row.
            if (leading == null)
            {
                leading = new Qw3.kwG();
            }
            // On Mac the cancel button comes before OK; on other systems OK comes first.
            if (Environment.OSVersion.Platform != PlatformID.MacOSX)
            {
                buttonRow.AddControls(leading, g7N1(), A7NR());
            }
            else
            {
                buttonRow.AddControls(leading, A7NR(), g7N1());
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
                layout.AddControls(originalContent, separator, buttonRow);
            }
            else
            {
                layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
                layout.AddControls(originalContent, buttonRow);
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

        /// <summary>
        /// Enter confirms and Escape cancels only if the key event is not already marked handled;
        /// the mark is then set so the key acts once. The base handler still runs for every key.
        /// </summary>
        protected internal override void YFvo(P7V.y7K a)
        {
            Quaratia.Constants.AxKeys key = a.sqFb();
            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                if (!a.sqFt())
                {
                    D7NI().Ok();
                    a.CqFz(true);
                }
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                if (!a.sqFt())
                {
                    D7NI().Cancel();
                    a.CqFz(true);
                }
            }
            base.YFvo(a);
        }

        static hEL()
        {
            Lraj.eraw.uYtZJ6();
            s7Ns = new NrVy.prKz(15d, 20d, 15d, 10d);
            L7Nx = 10d;
            j7N9 = 10d;
        }
    }
}
