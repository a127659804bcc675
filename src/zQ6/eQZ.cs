/*
 * A tile control that shows an icon above a centered text label of at most 28 pixels height, with
 * a small hint button in its top-right corner. Changes to the text, the icon or the size re-run
 * ResizeText, which places the label and stores iconBounds for OnPaint to draw a rounded backdrop
 * and the icon. Clicking the hint button either passes Link to a host service or builds a popup
 * once, showing Text and a description looked up by DescriptionId. The icon is loaded only when
 * FetchIconImage is called after HostMaster and ImageId are set.
 */
using System;
using System.Linq;

namespace zQ6
{
    public class eQZ : Gnl.Unr
    {
        #region Public Properties

        private readonly N0L.s0j textLabel;
        private readonly HintButton hintButton;
        private string link;
        /// <summary>
        /// Built on the first hint click that has no Link and reused afterwards, so later changes
        /// to Text, LinkValues or DescriptionId do not reach it.
        /// </summary>
        private nfA.afH hintHost;

        public override string Text
        {
        	get
        	{
                return textLabel.Text;
            }
            set
            {
                textLabel.Text = value;
                // The label's size and position depend on its text, so the layout is recomputed on
                // every change.
                ResizeText();
            }
        }

        public QtC.DtT HostPage
        {
        	get;
        	set;
        }

        public Pwu.ewq HostMaster
        {
        	get;
        	set;
        }

        public atK.ltS LinkValues
        {
        	get;
        	set;
        }

        public Guid ImageId
        {
            get;
            set;
        }

        public Guid DefaultStyleId
        {
            get;
            set;
        }

        public Guid DescriptionId
        {
            get;
            set;
        }

        public string Link
        {
            get
            {
                return link;
            }
            set
            {
                link = value;

                // A non-empty link gives the hint button the cursor from OWCp; otherwise it gets
                // the default cursor.
                hintButton.Cursor = global::MelsaVan.StringExtensions.IsNotEmpty(link) ? bxT8.rxTa.OWCp() : bxT8.rxTa.Default;
            }
        }

        #endregion

        private ox7b.IImage icon;
        public ox7b.IImage Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
                // iconBounds is derived from the icon, so it must be recomputed whenever the icon
                // changes.
                ResizeText();
            }
        }

        protected override void OnResize(Uvp.DvW e)
        {
            // Layout is recomputed before the base handler runs, so it sees the new label and
            // button positions.
            ResizeText();
            base.OnResize(e);
        }

        /// <summary>
        /// Set only by ResizeText and read by OnPaint for both the backdrop and the icon.
        /// </summary>
        gxqi.Qxqy iconBounds;

        bool isNewButton;
        public bool IsNewButton
        {
        	get
        	{
        		return isNewButton;
        	}
        	set
        	{
        		isNewButton = value;
        	}
        }

        private void ResizeText()
        {
            int left;
            int top;

            // The label sits 32 pixels above the bottom, and its height is capped at 28, which
            // leaves a margin of at least 4 pixels below it.
            top = (int)(Height - 32);
            var textSize = textLabel.fvAV();

            // Example: with Width 100, text measuring 120 gets left 1 and size 96x28, while text
            // measuring 60 gets left 20 and width 60.
            if (textSize.Width > Width - 4)
            {
                left = 1;
                textLabel.Size = new global::Quaratia.SizeD(Width - 4, 28);
            }
            else
            {
                left = (int)((Width - textSize.Width) / 2);
                textLabel.Size = new global::Quaratia.SizeD(textLabel.fvAV().Width, Math.Min(textLabel.fvAV().Height, 28));
            }

            textLabel.Location = new global::Geometry.Vector2D(left, top);
            // Right-aligned with a one-pixel gap at the top edge.
            hintButton.Location = new global::Geometry.Vector2D(Width - 1 - hintButton.Width, 0);

            // The icon square uses the smaller of the space above the label and the width.
            // Example: Height 100 and Width 100 give label Y 68, available 64, max 96 and size 64,
            // with location x (100-2-64)/2 = 17 and y 2.
            var availableHeight = (int)(textLabel.Y - 4);
            var maxWidth = (int)(Width - 4);
            var iconSize = availableHeight < maxWidth ? availableHeight : maxWidth;
            var iconLocation = new global::Geometry.Vector2D((int)((Width - 2 - availableHeight) / 2), 2);

            // The result of qmrg for the icon and the square is shifted by iconLocation into
            // control coordinates.
            iconBounds = exQj.dxQC.qmrg(icon, new global::Quaratia.SizeD(iconSize, iconSize)) + iconLocation;
        }

        readonly int id;
        public int ID
        {
            get
            {
                return id;
            }
        }


        public eQZ(int id)
        {
            this.id = id;

            var text = new N0L.s0j();
            text.pvAe(true);
            text.Font = AppRuntime.AppHost.Assets.yvN3();
            text.Location = new global::Geometry.Vector2D(5, 25);
            text.Qs8T(false);
            text.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            text.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            textLabel = text;

            var button = new HintButton();
            // Hidden until mC2Q shows it for tiles with IsNewButton set.
            button.Visible = false;
            button.Size = new global::Quaratia.SizeD(14, 14);
            hintButton = button;

            hintButton.osDP(new EventHandler<C20.a2t>(OnHintButtonClicked));

            AddControls(new GnV.JnP[] { textLabel, hintButton });
        }

        private void OnHintButtonClicked(object sender, C20.a2t e)
        {
            // A non-empty Link takes precedence, so the popup is never built in that case.
            if (!string.IsNullOrEmpty(Link))
            {
                AppRuntime.AppHost.Services.dClV(Link);
                return;
            }

            if (hintHost == null)
            {
                var label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                // LinkValues must already be set here, because the description is looked up by
                // DescriptionId.
                label.Xvrd(hVv.VV2.DT1g(LinkValues.yC6E(DescriptionId)));

                var panel = new VnM.jni(true, 20, true, new GnV.JnP[] { new V0H.TextLabel(Text, AppRuntime.AppHost.Assets.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), label });
                panel.Margin = new global::Quaratia.RectD(10);

                // Wide content is clamped. Example: 1000 becomes 400, 600 becomes 300, and 450 or
                // less stays as it is.
                var width = panel.MinimumWidth + panel.Margin.Width;
                if (width > 900)
                {
                    width = 400;
                }
                else if (width > 450)
                {
                    width = 300;
                }

                var border = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new global::Quaratia.RectD());
                border.hs7F(Quaratia.Platform.BorderStyle.FixedSingle);
                border.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                border.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
                // The height is 0 because vertical Fit sizes the border to the panel.
                border.Size = new global::Quaratia.SizeD(width, 0);
                border.Content = panel;

                var host = new nfA.afH(true);
                host.fsxn(border);
                host.qsxc(this);
                // The popup is anchored at this tile's right edge, level with its top.
                host.ssxQ(new global::Geometry.Vector2D((int)Width, 0));

                hintHost = host;
            }

            // The popup is handed to Host only when Isx0() reports true.
            if (hintHost.Isx0())
            {
                Host.vsF2(hintHost);
            }
        }


        protected override void BC23(EventArgs e)
        {
            // The label needs the same Host as this tile, so it is assigned before the base
            // handler runs.
            textLabel.Host = Host;
            base.BC23(e);
        }

        protected override void UCMD(C20.a2t e)
        {
            Parent.Focus();
            base.UCMD(e);

        }

        /// <summary>
        /// Empty when PvAN() is false; otherwise the full text.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                if (!textLabel.PvAN())
                {
                    return "";
                }

                return Text;
            }
        }

        /// <summary>
        /// When PvAN() is false, Host.qCEv() runs; the event is always marked through evkM(true)
        /// before the base handler.
        /// </summary>
        public override void QCMc(QvZ.Sv4 e)
        {
            if (!textLabel.PvAN())
            {
                Host.qCEv();
            }

            e.evkM(true);
            base.QCMc(e);
        }

        protected override void mC2Q(EventArgs e)
        {
            // The label gets the RsoB() state, and the hint button follows it only for tiles with
            // IsNewButton set.
            textLabel.fvAY(RsoB()); 

            hintButton.Visible = IsNewButton ? RsoB() : false;

            Invalidate(false, false);

            if (Host != null)
            {
                // GsFf is called on Host unless this tile is the one returned by csVA().
                if (Host.csVA() != this)
                {
                    Host.GsFf();
                }
            }

            base.mC2Q(e);
        }

        public override void OnPaint(rvy.pvb e)
        {
            Ix7j.jx7C parent = e.uvkq();

            if (RsoB())
            {
                // When RsoB() is true, the whole client area is filled with the highlight color,
                // using corners of radius 3.
                parent.gCy3(norratra.HtN.avcn().HighlightColor.Pm7S(), rxAc.PathData.FromRoundedCorners(ClientRectangle, 3, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All));
            }

            // The backdrop extends 3 pixels past iconBounds on every side and is drawn even when
            // there is no icon.
            var button = iconBounds + new gxqi.Qxqy(-3, -3, 6, 6);
            parent.gCy3(norratra.HtN.avcn().ICi1().Pm7S(), rxAc.PathData.FromRoundedCorners(button, 5, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All));

            if (icon != null)
            {
                parent.yCxI(Icon, iconBounds);
            }

            base.OnPaint(e);
        }
        /// <summary>
        /// Does nothing without HostMaster. An empty ImageId clears the icon, and the Icon setter
        /// then re-runs the layout.
        /// </summary>
        public void FetchIconImage()
        {
            if (HostMaster == null)
            {
                return;
            }

            if (ImageId == Guid.Empty)
            {
                Icon = null;
            }
            else
            {
                Icon = HostMaster.dC6l(ImageId, false);
            }

            Invalidate(false, false);
        }

        /// <summary>
        /// Without a HostPage the base drag data is used; otherwise the page supplies data for
        /// DefaultStyleId.
        /// </summary>
        protected override I2Z.b24 GetDragData()
        {
            if (HostPage == null)
            {
                return base.GetDragData();
            }

            return HostPage.fC6y(DefaultStyleId);        	
        }

        public override string ToString()
        {
            return Text;
        }

        #region Mouse over behavior

        /// <summary>
        /// Tracks the hover state and repaints only when that state changes.
        /// </summary>
        private class HintButton : Gnl.Unr
        {
            bool mouseOver;
            bool MouseOver
            {
                get
                {
                    return mouseOver;
                }
                set
                {
                    if (MouseOver != value)
                    {
                        mouseOver = value;
                        Invalidate(false, false);
                    }
                }
            }
            
            /// <summary>
            /// The base handler is not called here, so this button handles the event alone.
            /// </summary>
            public override void QCMc(QvZ.Sv4 e)
            {
                MouseOver = true;
                e.evkM(true);
            }
            public override void jCMY(EventArgs e)
            {
                MouseOver = false;
            }

            public override void OnPaint(rvy.pvb e)
            {
                Ix7j.jx7C parent = e.uvkq();

                var text = ClientRectangle;
                var format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;

                var color = MouseOver ? norratra.HtN.avcn().PrimaryTextColor : norratra.HtN.avcn().MediumTextColor;
                // The text rectangle is one pixel wider and taller than the client area, drawn in
                // bold at size 8 with a color that changes on hover.
                parent.fCxL(wxDc.FxDB.bJku(22952), new pxAF.gxAJ(wxDc.FxDB.bJku(80116), 8) { Bold = true }, new bxAi.MxAy(color), new gxqi.Qxqy(text.X, text.Y, text.Width + 1, text.Height + 1), format);
            }
        }

        #endregion
    }
}
