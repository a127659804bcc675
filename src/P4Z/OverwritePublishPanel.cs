/*
 * Lays out an overwrite-publish grid: a title, a bordered row with the prototype URL and a copy
 * button, then a note label and a text box whose text PublishNote returns. Assigning PrototypeUrl
 * fits the URL into the row's width, swaps the label's font and cursor, and raises
 * PrototypeUrlChanged. Hover and click on the label do nothing until aUs.Y2qf accepts that URL.
 * Copy-button clicks are forwarded to CopyClicked subscribers, and both events are held in
 * WeakEvent instances. WorkspaceName, PrototypeName and PrototypeId are plain stored values for
 * callers.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using B7o;
using DfF;
using EventHelpers;
using eCr;
using f4J;
using fraD;
using GridSizing;
using hOX;
using hUM;
using HWo;
using k4L;
using lrbk;
using mCA;
using mEc;
using N7s;
using NrVy;
using P57;
using Qw3;
using sO9;
using srkn;
using sWC;
using ShapeGeometry;
using GridDefinitions;
using XrKJ;
using y41;
using zrxP;

namespace P4Z
{
    public class OverwritePublishPanel : GridDefinitions.GridDefinition, U4t, R4c
    {
        private MWO _copyButton;
        private MCy _urlLabel;
        private MCy _titleLabel;
        private UIBase _urlContainer;
        private jCg _noteTextBox;
        private string _workspaceName;
        private string _prototypeUrl;
        /// <summary>
        /// Created on the first subscription, so it stays null, and raising does nothing, until a
        /// handler is added.
        /// </summary>
        private WeakEvent _prototypeUrlChanged;
        private string _prototypeName;
        private string _prototypeId;
        /// <summary>
        /// Unlike _prototypeUrlChanged, this is created in the constructor and is readonly, so the
        /// accessors and CopyButton_Click need no null check.
        /// </summary>
        private readonly WeakEvent _copyClicked;
        internal static OverwritePublishPanel _instance;

        public OverwritePublishPanel()
        {
            // Created before InitializeUI, which wires the copy button to CopyButton_Click.
            _copyClicked = new WeakEvent();
            this.PYL2(hEL.s7Ns);
            this.InitializeUI();
        }

        public PublishType PublishType
        {
            get
            {
                return PublishType.Overwrite;
            }
        }

        private void InitializeUI()
        {
            // Four entries for the four children added below, in order (title, URL grid, note
            // label, note box), so the Star entry goes to the note box; the single Star entry on
            // the other call gives one track on the other axis.
            this.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            this.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });

            MCy titleLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.HorizontalAlignment = AxStringAlignment.Center;
            titleLabel.Text = nf1.i2JE(xraI.qESJ(147482));
            this._titleLabel = titleLabel;
            this.lYUx(this._titleLabel, true);

            GridDefinitions.GridDefinition urlGrid = new GridDefinitions.GridDefinition();
            urlGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(36.0, double.MinValue) });
            // Two entries matching the URL container and the copy button in the order LYU6 adds
            // them; the container takes what remains after the fixed 31.0.
            urlGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(31.0, double.MinValue) });

            this._urlContainer = new UIBase(LayoutAlignment.Center, LayoutAlignment.Fill, default(prKz));

            MCy urlLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // Placeholder text shown until the first assignment to PrototypeUrl replaces it.
            urlLabel.Text = nf1.i2JE(xraI.qESJ(147600));
            this._urlLabel = urlLabel;
            this._urlContainer.Content = this._urlLabel;
            this._urlLabel.jYoy(new EventHandler(this.UrlLabel_HoverChanged));
            this._urlLabel.eYmH(new EventHandler<H55>(this.UrlLabel_Click));

            this._copyButton = new DW8();
            this._copyButton.PYL2(new prKz(0.0, 5.0, 5.0, 5.0));
            this._copyButton.eYmH(new EventHandler<H55>(this.CopyButton_Click));

            urlGrid.LYU6(new kwG[] { this._urlContainer, this._copyButton });
            urlGrid.PYL2(new prKz(0.0, 15.0, 0.0, 44.0));
            urlGrid.SYhT(new EventHandler<v7P>(this.UrlGrid_Paint));
            this.lYUx(urlGrid, true);

            MCy noteLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            noteLabel.Text = nf1.i2JE(xraI.qESJ(146920));
            noteLabel.PYL2(new prKz(0.0, 0.0, 0.0, 5.0));

            jCg noteTextBox = new jCg();
            noteTextBox.KqNN(false);
            noteTextBox.Font = TOf.Current.EqHg();
            noteTextBox.uYL4(106.0);
            noteTextBox.iYQg(BorderStyle.FixedSingle);
            noteTextBox.PYL2(new prKz(0.0, 0.0, 0.0, 5.0));
            this._noteTextBox = noteTextBox;

            this.LYU6(new kwG[] { noteLabel, this._noteTextBox });
        }

        public string WorkspaceName
        {
            get
            {
                return this._workspaceName;
            }
            set
            {
                this._workspaceName = value;
            }
        }

        public string PrototypeUrl
        {
            get
            {
                return this._prototypeUrl;
            }
            set
            {
                // Order matters: the padding is set before it is read back for the width, and the
                // font before it is passed to l4o.NG7l, so the text is fitted to
                // _urlContainer.Width less padding.Width in the new font.
                this._urlContainer.Padding = new prKz(8.0, 3.0, 6.0, 3.0);
                this._prototypeUrl = value;
                this._urlLabel.Font = TOf.Current.uqHr().UnWP();
                prKz padding = this._urlContainer.Padding;
                this._urlLabel.Text = l4o.NG7l(value, this._urlContainer.Width - padding.Width, this._urlLabel.Font);
                this._urlLabel.Cursor = frkx.Oc9I();
                // Raised on every assignment, even when the value is unchanged; WYUT(false, false)
                // is then called on the container.
                this.OnPrototypeUrlChanged(EventArgs.Empty);
                this._urlContainer.WYUT(false, false);
            }
        }

        public event EventHandler PrototypeUrlChanged
        {
            add
            {
                if (this._prototypeUrlChanged == null)
                    this._prototypeUrlChanged = new WeakEvent();
                this._prototypeUrlChanged.Add(value, true);
            }
            remove
            {
                // Removing before any subscription finds a null field and does nothing.
                WeakEvent handlers = this._prototypeUrlChanged;
                if (handlers != null)
                    handlers.Remove(value);
            }
        }

        private void OnPrototypeUrlChanged(EventArgs e)
        {
            // Reads the field once into a local and raises the event with this panel as sender.
            WeakEvent handlers = this._prototypeUrlChanged;
            if (handlers != null)
                handlers.Raise(this, e);
        }

        public string PublishNote
        {
            get
            {
                // Read live from the text box on each call; nothing is cached.
                return this._noteTextBox.Text;
            }
        }

        private void UrlLabel_HoverChanged(object sender, EventArgs e)
        {
            // Does nothing unless aUs.Y2qf accepts _prototypeUrl.
            if (!aUs.Y2qf(this._prototypeUrl))
                return;
            MCy label = (MCy) sender;
            bool hovered = label.FYQh();
            // The font is set to NnWM() whether or not FYQh() reports true; only the FF7y argument
            // depends on it.
            label.Font = label.Font.NnWM();
            label.FF7y(hovered ? xraI.qESJ(146986) : xraI.qESJ(53154));
        }

        private void UrlLabel_Click(object sender, H55 e)
        {
            // Checks the value through the PrototypeUrl getter and opens the backing field, which
            // hold the same value.
            if (aUs.Y2qf(this.PrototypeUrl))
                O78.jq5V().HF7B(this._prototypeUrl);
        }

        public string PrototypeName
        {
            get
            {
                return this._prototypeName;
            }
            set
            {
                this._prototypeName = value;
            }
        }

        public string PrototypeId
        {
            get
            {
                return this._prototypeId;
            }
            set
            {
                this._prototypeId = value;
            }
        }

        public event EventHandler CopyClicked
        {
            add
            {
                this._copyClicked.Add(value, true);
            }
            remove
            {
                this._copyClicked.Remove(value);
            }
        }

        private void CopyButton_Click(object sender, H55 e)
        {
            // Forwards the button as sender, not this panel, unlike PrototypeUrlChanged.
            this._copyClicked.Raise(sender, e);
        }

        private void UrlGrid_Paint(object sender, v7P e)
        {
            GridDefinitions.GridDefinition grid = (GridDefinitions.GridDefinition) sender;
            FrbA graphics = e.OqSN();
            ShapeGeometry.ShapePath border = new ShapeGeometry.ShapePath(1.0, BoxModel.BorderBox);
            // Same outline as the share panel's URL box: a 1.0 border-box rounded rectangle around
            // grid.CYQ8() in PrimaryBorderColor.
            border.RoundedRectangle((Erx4) grid.CYQ8(), 2.0, Position.All);
            WrKo borderColor = TOf.Uqam().PrimaryBorderColor;
            graphics.yF5q(borderColor.cnQc(1.0), border);
        }

        internal static bool HasNoInstance()
        {
            // True while the internal field _instance is null; GetInstance returns the same field.
            return OverwritePublishPanel._instance == null;
        }

        internal static OverwritePublishPanel GetInstance()
        {
            return OverwritePublishPanel._instance;
        }
    }
}
