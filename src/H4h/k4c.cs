using System;

namespace H4h
{
    /// <summary>
    /// The content of a dialog: a control shown inside its own dialog host (h49.O4E), which is
    /// created with the content, so subclasses can set the host's title, size and events from
    /// their constructors. Only the members that this build's callers use are written here.
    /// </summary>
    public class k4c : GnV.JnP
    {
        /// <summary>
        /// Padding of a dialog's outer layout: left, top, right and bottom are 15, 20, 15 and 10
        /// (as in build A's twin CNUY.lNUB).
        /// </summary>
        public static global::Quaratia.RectD ehXM = new global::Quaratia.RectD(15d, 20d, 15d, 10d);
        /// <summary>
        /// Spacing between the rows and items of a dialog's panels.
        /// </summary>
        public static double thXy = 10d;
        /// <summary>
        /// Gap above a group that follows another one in a dialog.
        /// </summary>
        public static double lhXT = 10d;
        /// <summary>
        /// Margin of an inner settings block; build A's twin (lNUB.tNUC) leaves it unset, so it is
        /// empty on all sides.
        /// </summary>
        public readonly global::Quaratia.RectD ChXh;
        /// <summary>
        /// Margin of a content's own button row when the dialog has no right padding; build A's
        /// twin (lNUB.iNU5) leaves it unset too, so it is empty on all sides.
        /// </summary>
        public readonly global::Quaratia.RectD chX0;

        private readonly h49.O4E host;
        private GnV.JnP content;
        private Gfl.ffr okButton;
        private Eff.wfO cancelButton;
        private GnV.JnP leadingContent;
        private bool hideSeparator;

        public k4c() : this(new h49.O4E())
        {
        }

        /// <summary>
        /// A content shown in a dialog host the caller made (as build A's lNUB(DialogControl)):
        /// the host's content is this one.
        /// </summary>
        public k4c(h49.O4E host)
        {
            VxDz.txDm.oWct5B();
            this.host = host;
            host.Content = this;
        }

        /// <summary>
        /// The dialog host that shows this content.
        /// </summary>
        public h49.O4E qhp5()
        {
            return host;
        }

        /// <summary>
        /// Shows the content in its host as a modal dialog and returns how it was closed.
        /// </summary>
        public Quaratia.Platform.AxDialogResult Khp2()
        {
            return qhp5().ShowDialog();
        }

        /// <summary>
        /// The single control the content shows; assigning another one replaces it, assigning the
        /// same one again does nothing.
        /// </summary>
        public GnV.JnP Content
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

        /// <summary>
        /// The OK button, once the button row is built (HhpV) or a content sets its own.
        /// </summary>
        public Gfl.ffr xhpN()
        {
            return okButton;
        }

        public void BhpS(Gfl.ffr value)
        {
            okButton = value;
        }

        /// <summary>
        /// The cancel button, once the button row is built.
        /// </summary>
        public Eff.wfO phpU()
        {
            return cancelButton;
        }

        /// <summary>
        /// Sets the cancel button, for a content that builds its own (as build B's twin
        /// mEc.hEL.U7Ni).
        /// </summary>
        public void khpY(Eff.wfO value)
        {
            cancelButton = value;
        }

        /// <summary>
        /// The control placed before the buttons in the button row (a check box, for example), as
        /// in build B's twin mEc.hEL.g7NS; it is put there when HhpV builds the row.
        /// </summary>
        public GnV.JnP LeadingContent
        {
            get { return leadingContent; }
            set { leadingContent = value; }
        }

        /// <summary>
        /// Puts the content in the top row of a new grid, above a row with the OK and cancel
        /// buttons at its right; OK accepts the dialog and cancel cancels it, with the host's
        /// button texts. The host calls it before showing a content that has no OK button.
        /// </summary>
        public void HhpV()
        {
            GnV.JnP original = Content;
            BhpS(new Gfl.ffr());
            cancelButton = new Eff.wfO();
            // The host is prepared before the buttons are wired and their texts read, as build A's
            // twin lNUB.UNUE does (UpdateTitleBar/UpdateButtonBar there).
            qhp5().UpdateHeader();
            qhp5().UpdateButtons();
            xhpN().osDP(new EventHandler<C20.a2t>(xhpF));
            phpU().osDP(new EventHandler<C20.a2t>(lhpH));
            xhpN().Text = qhp5().OkText;
            phpU().Text = qhp5().CancelText;

            global::MelsaVan.Models.Grid.GridTrackSizeList buttonRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            buttonRow.eshP(10d);
            buttonRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            buttonRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The leading control (or an empty element) fills the first column, so the buttons sit
            // at the right. On Mac the cancel button comes before OK (build A's twin lNUB.UNUE).
            if (AppRuntime.AppHost.Options.wCns() != Quaratia.Platform.OS.Mac)
            {
                buttonRow.AddControls(new GnV.JnP[] { leadingContent ?? new GnV.JnP(), xhpN(), phpU() });
            }
            else
            {
                buttonRow.AddControls(new GnV.JnP[] { leadingContent ?? new GnV.JnP(), phpU(), xhpN() });
            }

            global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.eshP(15d);
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The old content leaves this content before the grid takes it.
            Content = null;
            layout.AddControls(new GnV.JnP[] { original, buttonRow });
            Content = layout;
        }

        /// <summary>
        /// Accepts the dialog; contents that build their own OK button attach it too.
        /// </summary>
        protected void xhpF(object sender, C20.a2t e)
        {
            qhp5().Accept();
        }

        /// <summary>
        /// Cancels the dialog; contents that build their own cancel button attach it too.
        /// </summary>
        protected void lhpH(object sender, C20.a2t e)
        {
            qhp5().Cancel();
        }

        /// <summary>
        /// Marks that no separator line goes between the content and the buttons (build B's twin
        /// keeps the same flag; HhpV draws no separator either way).
        /// </summary>
        public void Fhpj(bool value)
        {
            hideSeparator = value;
        }

        /// <summary>
        /// Takes the content out of the control host it was shown in, once its dialog has closed.
        /// </summary>
        public void Whpf()
        {
            Host = null;
        }

        /// <summary>
        /// The name the host stores the dialog's window bounds under, so every dialog with this
        /// content type shares them.
        /// </summary>
        public virtual string TypeName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// The space kept between the dialog's edge and its content (build A's twin lNUB takes it
        /// from its single-child host dUED.iUEk); contents read it to size their window.
        /// </summary>
        public global::Quaratia.RectD Padding { get; set; }

        /// <summary>
        /// Enter accepts and Escape cancels unless the key is already marked handled; the mark is
        /// then set, so the key acts once (as build A's twin lNUB.OL0r).
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            Quaratia.Constants.AxKeys key = e.ivPu();
            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                if (!e.rvPx())
                {
                    qhp5().Accept();
                    e.RvPa(true);
                }
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                if (!e.rvPx())
                {
                    qhp5().Cancel();
                    e.RvPa(true);
                }
            }
            base.OnKeyStroke(e);
        }

        /// <summary>
        /// The text the host shows as its title.
        /// </summary>
        public virtual string Caption
        {
            get { return qhp5().Title; }
            set { qhp5().Title = value; }
        }
    }
}
