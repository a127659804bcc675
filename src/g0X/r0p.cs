using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace g0X
{
    /// <summary>
    /// A message popup: a bold title and a description in a panel, with an optional arrow on one
    /// side, shown through the popup service at a screen point (the readable twin is
    /// MelsaVan.ComponentPopup).
    /// </summary>
    public class r0p : Tto.JnPProvider
    {
        /// <summary>
        /// The popup's container info: owner, placement, auto-hide and close-on-click-outside.
        /// </summary>
        public readonly nfA.afH IstK;

        protected PopupShape Hst4;

        private readonly global::MelsaVan.Models.Grid.GridTrackSizeList popupPanel;

        private nxAg.NxAU background;

        private bool roundedCorners;

        private bool boldTitle;

        private V0H.TextLabel titleLabel;

        public r0p()
            : this(PopupShape.Normal, 300.0)
        {
        }

        public r0p(string title, string description, double width = 300.0, PopupShape shape = PopupShape.Normal)
            : this(shape, width)
        {
            SetTitle(title);
            SetDescription(description);
        }

        private r0p(PopupShape shape, double width)
        {
            VxDz.txDm.oWct5B();
            IstK = new nfA.afH(true);
            IstK.fsxn(this);
            Hst4 = shape;
            Width = width;
            // One filling column; row 0 holds the title and row 1 the description.
            popupPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList(
                new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit },
                new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            Content = popupPanel;
            UpdatePadding();
        }

        /// <summary>
        /// Background colour of the body and arrow for the arrow shapes.
        /// </summary>
        public void rswC(nxAg.NxAU value)
        {
            background = value;
        }

        /// <summary>
        /// Rounds the body corners of the arrow shapes.
        /// </summary>
        public void rsw2(bool value)
        {
            roundedCorners = value;
        }

        /// <summary>
        /// Shadow around the popup window (opacity 0.3 when on).
        /// </summary>
        public void osw5(bool value)
        {
            IstK.Hsik = value ? 0.3 : 0.0;
        }

        /// <summary>
        /// Dims what lies behind the popup (opacity 0.5 when on).
        /// </summary>
        public void Aswc(bool value)
        {
            IstK.Wsi3 = value ? 0.5 : 0.0;
        }

        /// <summary>
        /// Whether a mouse click outside the popup closes it.
        /// </summary>
        public void kswS(bool value)
        {
            IstK.zsx4(value);
        }

        /// <summary>
        /// Hides the popup the given number of seconds after it is shown; zero or less keeps it.
        /// </summary>
        public void EswD(int seconds)
        {
            IstK.Hsam(seconds);
        }

        /// <summary>
        /// Shows the title in bold; applies to the title already set as well.
        /// </summary>
        public void NswY(bool value)
        {
            if (boldTitle == value)
            {
                return;
            }
            boldTitle = value;
            if (titleLabel != null)
            {
                titleLabel.Font = CreateFont(boldTitle);
            }
        }

        /// <summary>
        /// A null title adds no row.
        /// </summary>
        private void SetTitle(string title)
        {
            if (title == null)
            {
                return;
            }
            titleLabel = new V0H.TextLabel(title, CreateFont(boldTitle), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            AddRow(0, titleLabel);
        }

        private void SetDescription(string description)
        {
            if (description == null)
            {
                return;
            }
            V0H.TextLabel descriptionLabel = new V0H.TextLabel(description, CreateFont(false), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // Ten units keep the description clear of the title.
            descriptionLabel.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
            AddRow(1, descriptionLabel);
        }

        private void AddRow(int row, GnV.JnP control)
        {
            fnN.xn3.TsF3<int>(control, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, row);
            popupPanel.AddControl(control, true);
        }

        private static pxAF.gxAJ CreateFont(bool bold)
        {
            pxAF.gxAJ font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 13);
            return bold ? font.Pm5K() : font;
        }

        /// <summary>
        /// The side arrows take a 10-unit strip, so the content gets a 20-unit margin on that side.
        /// </summary>
        private void UpdatePadding()
        {
            switch (Hst4)
            {
                case PopupShape.ArrowLeft:
                    popupPanel.Margin = new global::Quaratia.RectD(20.0, 0.0, 10.0, 10.0);
                    break;
                case PopupShape.ArrowRight:
                    popupPanel.Margin = new global::Quaratia.RectD(10.0, 0.0, 20.0, 10.0);
                    break;
                case PopupShape.Normal:
                    popupPanel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
                    break;
            }
        }

        /// <summary>
        /// The arrow shapes draw the body and a 10-unit triangle in the background colour; the
        /// plain shape uses the base painting.
        /// </summary>
        public override void OnPaint(rvy.pvb e)
        {
            Ix7j.jx7C surface = e.uvkq();
            double radius = roundedCorners ? CornerRadius : 0.0;
            bxAi.MxAy brush = new bxAi.MxAy(background);
            switch (Hst4)
            {
                case PopupShape.ArrowLeft:
                    surface.gCy3(brush, rxAc.PathData.FromRoundedCorners(new gxqi.Qxqy(10.0, 0.0, Width - 20.0, Height), radius, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.All));
                    surface.gCy3(brush, rxAc.PathData.FromPoints(new global::Geometry.Vector2D(0.0, Height / 2.0), new global::Geometry.Vector2D(10.0, Height / 2.0 - 5.0), new global::Geometry.Vector2D(10.0, Height / 2.0 + 5.0)));
                    break;
                case PopupShape.ArrowRight:
                case PopupShape.ArrowUp:
                    surface.gCy3(brush, rxAc.PathData.FromRoundedCorners(new gxqi.Qxqy(0.0, 0.0, Width - 10.0, Height), radius, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.All));
                    surface.gCy3(brush, rxAc.PathData.FromPoints(new global::Geometry.Vector2D(Width, Height / 2.0), new global::Geometry.Vector2D(Width - 10.0, Height / 2.0 - 5.0), new global::Geometry.Vector2D(Width - 10.0, Height / 2.0 + 5.0)));
                    break;
                case PopupShape.ArrowDown:
                    surface.gCy3(brush, rxAc.PathData.FromRoundedCorners(new gxqi.Qxqy(0.0, 0.0, Width, Height - 10.0), radius, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.All));
                    surface.gCy3(brush, rxAc.PathData.FromPoints(new global::Geometry.Vector2D(Width / 2.0, Height), new global::Geometry.Vector2D(Width / 2.0 - 5.0, Height - 10.0), new global::Geometry.Vector2D(Width / 2.0 + 5.0, Height - 10.0)));
                    break;
                case PopupShape.Normal:
                    base.OnPaint(e);
                    break;
            }
        }

        /// <summary>
        /// Nothing is shown while the container refuses, that is shortly after it was last shown or
        /// hidden.
        /// </summary>
        public virtual void Show(global::Geometry.Vector2D location)
        {
            if (!IstK.Isx0())
            {
                return;
            }
            AppRuntime.AppHost.Services.xCti(IstK, location, null);
        }

        /// <summary>
        /// Shows a popup with a bold title and the description at the location; the title and
        /// description must be strings or null (a null adds no row).
        /// </summary>
        public static void VswQ(object title, object description, global::Geometry.Vector2D location, bool autoHide = true)
        {
            r0p popup = new r0p((string)title, (string)description, 300.0, PopupShape.Normal);
            popup.NswY(true);
            popup.kswS(autoHide);
            popup.CornerRadius = 3.0;
            popup.Show(location);
        }

        public virtual void Hide()
        {
            IstK.Hide();
            Visible = false;
        }
    }
}
