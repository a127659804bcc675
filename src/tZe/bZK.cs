/*
 * Builds a publish panel laid out as a grid: a centered title, a row with a URL label and an
 * action button, then a note label above a bordered text box whose text PublishNote returns.
 * Setting PrototypeUrl restyles the label, sets its text from the URL, the free width and the
 * font, then notifies handlers added through oMhG. Clicking the label hands the stored URL to
 * AppHost.Services, and clicking the button forwards the click to handlers added through dMhl.
 * WorkspaceName, PrototypeName and PrototypeId are plain stored values.
 */
namespace tZe
{
    using Quaratia.Platform;
    using Quaratia.Platform.WindowlessControls;
    using C20;
    using global::MelsaVan.Models.Grid;
    using Eff;
    using GnV;
    using hVv;
    using norratra;
    using AppRuntime;
    using QfU;
    using QZc;
    using QZE;
    using rvy;
    using rVz;
    using System;
    using System.Runtime.CompilerServices;
    using Tto;
    using V0H;
    using W0C;

    public class bZK : GridTrackSizeList, OZB, XZh
    {
        private wfO actionButton;
        private TextLabel urlLabel;
        private TextLabel titleLabel;
        private JnPProvider urlContainer;
        private d0T noteTextBox;
        private string workspaceName;
        private string prototypeUrl;
        /// <summary>
        /// Created lazily by the first oMhG call, so it stays null until a handler is added, and
        /// every reader checks for null first.
        /// </summary>
        private qVm prototypeUrlChangedHandlers;
        private string prototypeName;
        private string prototypeId;
        /// <summary>
        /// Created up front, unlike prototypeUrlChangedHandlers, so dMhl, EMhZ and
        /// ActionButton_Click need no null check.
        /// </summary>
        private readonly qVm actionClickHandlers = new qVm();

        public bZK()
        {
            // The margin is set before any child control is built and added.
            Margin = H4h.k4c.ehXM;
            this.InitializeControls();
        }

        [SpecialName]
        public PublishType hCsS()
        {
            // Always Overwrite; no field or input changes the result.
            return PublishType.Overwrite;
        }

        private void InitializeControls()
        {
            // Four tracks match the four children added below in order (title, URL row, note
            // label, note box); the last takes the remaining space, so only the note box grows
            // with the panel.
            this.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            this.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            this.titleLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.titleLabel.HorizontalAlignment = AxStringAlignment.Center;
            this.titleLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(147832));
            AddControl(this.titleLabel, true);
            GridTrackSizeList urlPanel = new GridTrackSizeList();
            urlPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(36.0, double.MinValue) });
            // Two tracks beside the single fixed 36 track: the URL container gets the proportional
            // share and the action button a fixed 31.
            urlPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(31.0, double.MinValue) });
            this.urlContainer = new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Near, new global::Quaratia.RectD());
            this.urlLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.urlLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(147950));
            this.urlContainer.Content = this.urlLabel;
            // Hover and click on the URL label both act only when a URL is stored.
            this.urlLabel.vsdj(new EventHandler(this.UrlLabel_Hovered));
            this.urlLabel.osDP(new EventHandler<a2t>(this.UrlLabel_Click));
            this.actionButton = new efX();
            this.actionButton.Margin = new global::Quaratia.RectD(0.0, 5.0, 5.0, 5.0);
            this.actionButton.osDP(new EventHandler<a2t>(this.ActionButton_Click));
            urlPanel.AddControls(new JnP[] { this.urlContainer, this.actionButton });
            urlPanel.Margin = new global::Quaratia.RectD(0.0, 15.0, 0.0, 44.0);
            // Attaches UrlPanel_Paint, which strokes the rounded border around this row.
            urlPanel.KeyPress += new EventHandler<pvb>(this.UrlPanel_Paint);
            AddControl(urlPanel, true);
            TextLabel noteLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            noteLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(147270));
            noteLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
            this.noteTextBox = new d0T();
            this.noteTextBox.SvAJ(false);
            this.noteTextBox.Font = HtN.Current.yvN3();
            // Keeps the note box at least 106 high even when its grid track has less room.
            this.noteTextBox.MinimumHeight = 106.0;
            this.noteTextBox.hs7F(BorderStyle.FixedSingle);
            this.noteTextBox.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
            this.AddControls(new JnP[] { noteLabel, this.noteTextBox });
        }

        public string WorkspaceName
        {
            get
            {
                return this.workspaceName;
            }
            set
            {
                this.workspaceName = value;
            }
        }

        public string PrototypeUrl
        {
            get
            {
                return this.prototypeUrl;
            }
            set
            {
                // Padding is reassigned on every set before its width is read below, so the text
                // width always excludes it.
                this.urlContainer.Padding = new global::Quaratia.RectD(8.0, 3.0, 6.0, 3.0);
                this.prototypeUrl = value;
                this.urlLabel.Font = HtN.Current.BvNx().Pm5K();
                // The available width is read once, when the setter runs; for example, a container
                // 300 wide whose padding Width is 14 leaves 286 for the URL text.
                this.urlLabel.Text = qZX.IZp.eMhn(value, this.urlContainer.Width - this.urlContainer.Padding.Width, this.urlLabel.Font);
                this.urlLabel.Cursor = bxT8.rxTa.OWCp();
                // Handlers run after the label text is updated but before the container is
                // invalidated, so they already see the new URL and text.
                if (this.prototypeUrlChangedHandlers != null)
                {
                    this.prototypeUrlChangedHandlers.Raise(this, EventArgs.Empty);
                }
                this.urlContainer.Invalidate(false, false);
            }
        }

        [SpecialName]
        public void oMhG(EventHandler handler)
        {
            // Adding the first handler creates the list; later adds reuse it.
            if (this.prototypeUrlChangedHandlers == null)
            {
                this.prototypeUrlChangedHandlers = new qVm();
            }
            this.prototypeUrlChangedHandlers.Add(handler, true);
        }

        [SpecialName]
        public void zMhE(EventHandler handler)
        {
            qVm handlers = this.prototypeUrlChangedHandlers;
            // Removing before any handler was added does nothing instead of throwing.
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        private void OnPrototypeUrlChanged(EventArgs e)
        {
            // Reads the field into a local once, so the null check and the raise use the same
            // list.
            qVm handlers = this.prototypeUrlChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public string PublishNote
        {
            get
            {
                // Reads the text box live, so it reflects whatever the user has typed at the
                // moment of the call.
                return this.noteTextBox.Text;
            }
        }

        private void UrlLabel_Hovered(object sender, EventArgs e)
        {
            // With no URL stored, hovering leaves the label's font and style as they are.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(this.prototypeUrl))
            {
                TextLabel label = (TextLabel) sender;
                // The flag read from the label picks which of two style names is applied; the font
                // is replaced through rm5E in either case.
                bool flag = label.RsoB();
                label.Font = label.Font.rm5E();
                label.SetStyleName(flag ? wxDc.FxDB.bJku(147336) : wxDc.FxDB.bJku(53518));
            }
        }

        private void UrlLabel_Click(object sender, a2t e)
        {
            // The check reads the property and the call passes the field; both hold the same
            // value.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(this.PrototypeUrl))
            {
                AppHost.Services.dClV(this.prototypeUrl);
            }
        }

        public string PrototypeName
        {
            get
            {
                return this.prototypeName;
            }
            set
            {
                this.prototypeName = value;
            }
        }

        public string PrototypeId
        {
            get
            {
                return this.prototypeId;
            }
            set
            {
                this.prototypeId = value;
            }
        }

        [SpecialName]
        public void dMhl(EventHandler handler)
        {
            this.actionClickHandlers.Add(handler, true);
        }

        [SpecialName]
        public void EMhZ(EventHandler handler)
        {
            this.actionClickHandlers.Remove(handler);
        }

        private void ActionButton_Click(object sender, a2t e)
        {
            // Raised with the button as sender rather than this panel, and with the click
            // arguments passed on unchanged.
            this.actionClickHandlers.Raise(sender, e);
        }

        private void UrlPanel_Paint(object sender, pvb e)
        {
            GridTrackSizeList panel = (GridTrackSizeList) sender;
            Ix7j.jx7C graphics = e.uvkq();
            rxAc.PathData border = new rxAc.PathData(1.0, BoxModel.BorderBox);
            // A path of width 1.0 with corner radius 2 on all four corners, fitted to the row's
            // client rectangle.
            border.AddRoundedRectangle(panel.ClientRectangle, 2.0, Position.All);
            nxAg.NxAU primaryBorderColor = HtN.avcn().PrimaryBorderColor;
            // The border uses the current primary border color, so it follows the active color
            // set.
            graphics.tCyd(primaryBorderColor.lm7n(1.0), border);
        }
    }
}
