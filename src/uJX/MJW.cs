/*
 * Builds a color picker panel in which the d2U control, a color grid or color spectrum (one shown
 * at a time) and an alpha slider are kept in step. When any of these controls changes, its handler
 * copies the color to the others inside a QVS4 scope that is given a setter for the updating flag.
 * The handlers return early while that flag is set, so copying a color into a control does not
 * start another round of copying. Subscribers added through z2V are told of each change. The
 * choice between grid and spectrum is read from and saved to ClientSettings.ShowColorGrid.
 */
using Quaratia.Client;
using System;
using System.Collections.Generic;

namespace uJX
{
    public class MJW : hOM0.wOMe
    {
        /// <summary>
        /// Supplies mouse-down events and the ApG check used in ApplyColor, and receives Close.
        /// </summary>
        private readonly I2T.D2H host;
        internal trxU.Drx1 d2U;
        private y4Q.B4o colorGrid;
        private P6C.i6D alphaSlider;
        private a87.y8k colorSpectrum;
        private Bdb.Bdj section;
        private h4P.G46 gridToggle;
        private bool alphaVisible;
        /// <summary>
        /// True while one handler is pushing a color into the other controls; every change handler
        /// returns at once while it is set.
        /// </summary>
        private bool updating;
        private readonly pIyO.SimpleWeakEvent changeHandlers;

        public MJW(I2T.D2H host)
            : base(true, 0d, true, (IEnumerable<XOFN.YOFg>)null)
        {
            changeHandlers = new pIyO.SimpleWeakEvent();

            this.host = host;

            Size = new global::Geometry.Size2D(236d, 320d);
            InitializeComponents();
            // Subscribed after InitializeComponents because the handler reads colorGrid.
            this.host.MouseDown += new EventHandler<q1JU.P1J1>(OnHostMouseDown);
        }

        void OnHostMouseDown(object sender, q1JU.P1J1 e)
        {
            var selector = colorGrid.S47;
            var marker = selector.l8w;
            // The hit area is the selector's rectangle plus half the marker's width and height,
            // rounded up; a 9 by 7 marker adds 5 and 4.
            global::Geometry.Rect area = selector.rOs2() + new BAW8.BoundingBox(global::Utilities.Numerics.NumericExtensions.Ceiling(marker.Width / 2d), global::Utilities.Numerics.NumericExtensions.Ceiling(marker.Height / 2d));
            if (!area.Contains(e.Location))
                return;

            // A click inside that area moves focus to the marker only if it also lands on the
            // marker itself.
            area = marker.rOs2();
            if (area.Contains(e.Location))
                marker.Focus();
        }

        public void nJ2(bool value)
        {
            alphaVisible = value;
            alphaSlider.Visible = value;
            // Hiding the slider resets alpha to 255, so V2g returns a fully opaque color.
            if (!value)
                f2x(255);
        }

        public int fJz()
        {
            return alphaSlider.p68();
        }

        public void f2x(int value)
        {
            alphaSlider.f6J(value);
        }

        /// <summary>
        /// The current color is d2U's color with the slider's alpha in place of its own.
        /// </summary>
        public KABK.fABu V2g() => d2U.WLZ6().WithAlpha(fJz());

        /// <summary>
        /// Sets all three controls and the slider value without their handlers reacting, then
        /// notifies subscribers once after the scope ends.
        /// </summary>
        public void H2N(KABK.fABu value)
        {
            using (YVS5.dVSP.QVS4(flag => updating = flag, false))
            {
                colorGrid.XLZP(value);
                alphaSlider.XLZP(value);
                d2U.XLZP(value);
                f2x(value.A);
            }
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Updates only d2U; the grid and slider keep their current colors.
        /// </summary>
        public void zJS(KABK.fABu value)
        {
            using (YVS5.dVSP.QVS4(flag => updating = flag, false))
            {
                d2U.XLZP(value);
                OnChanged(EventArgs.Empty);
            }
        }

        public void z2V(EventHandler handler)
        {
            changeHandlers.Add(handler, true);
        }

        public void b2I(EventHandler handler)
        {
            changeHandlers.Remove(handler);
        }

        void OnChanged(EventArgs e)
        {
            changeHandlers.Raise(this, e);
        }

        /// <summary>
        /// An alpha change rebuilds the color through V2g and writes it back into d2U.
        /// </summary>
        void OnAlphaChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            d2U.XLZP(V2g());
            OnChanged(EventArgs.Empty);
        }

        void OnInputColorChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            using (YVS5.dVSP.QVS4(flag => updating = flag, false))
            {
                var color = d2U.WLZ6();
                colorGrid.XLZP(color);
                alphaSlider.XLZP(color);
                OnChanged(EventArgs.Empty);
            }
        }

        void OnGridColorChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            using (YVS5.dVSP.QVS4(flag => updating = flag, false))
            {
                ApplyColor(colorGrid.WLZ6());
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// If alpha is 0 and ApG returns false, alpha is first raised to 255; with alpha 0 and ApG
        /// false, d2U receives the color with alpha 255.
        /// </summary>
        void ApplyColor(KABK.fABu color)
        {
            if (fJz() == 0 && !host.ApG())
                f2x(255);
            d2U.XLZP(color.WithAlpha(fJz()));
            alphaSlider.XLZP(color);
        }

        void OnSpectrumColorChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            using (YVS5.dVSP.QVS4(flag => updating = flag, false))
            {
                ApplyColor(colorSpectrum.VJr().Color);
                // The grid also receives the spectrum's color, and gridToggle.COF6 is called with
                // false, false.
                colorGrid.XLZP(V2g());
                gridToggle.COF6(false, false);
                OnChanged(EventArgs.Empty);
            }
        }

        void InitializeComponents()
        {
            IOM4(6d);
            colorSpectrum = new a87.y8k.cVr2(host);
            colorSpectrum.Visible = !ClientSettings.ShowColorGrid;
            colorSpectrum.KO99(new BAW8.BoundingBox(0d, 1d, 0d, 2d));
            colorSpectrum.PJs(new EventHandler(OnSpectrumColorChanged));
            d2U = new trxU.Drx1(this);
            colorGrid = new y4Q.B4o(this);
            colorGrid.Visible = ClientSettings.ShowColorGrid;
            colorGrid.KO99(new BAW8.BoundingBox(0d, 2d, 0d, 4d));
            gridToggle = new h4P.G46(colorGrid);
            gridToggle.s48(ClientSettings.ShowColorGrid);
            gridToggle.h42(new EventHandler(OnGridToggled));
            alphaSlider = new P6C.i6D(this);
            alphaSlider.BO9L(new global::Geometry.Size2D(236d, 16d));
            alphaSlider.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 3d));
            colorGrid.v4K(new EventHandler(OnGridColorChanged));
            // Change handlers are attached only after all three controls exist, since each handler
            // touches the others.
            d2U.VrxZ(new EventHandler(OnInputColorChanged));
            alphaSlider.V6p(new EventHandler(OnAlphaChanged));
            var content = new hOM0.wOMe(true, 6d, true, (IEnumerable<XOFN.YOFg>)null);
            content.KO99(new BAW8.BoundingBox(0d, 12d, 0d, 0d));
            content.WOFX(new XOFN.YOFg[] { colorGrid, colorSpectrum, alphaSlider });
            section = new Bdb.Bdj(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33264)).ToUpper(), lLQ0.ELQe.ULf1(33290), true, false);
            section.Xtt(content);
            section.atG(gridToggle);
            section.ite(false);
            section.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 5d));
            section.nt4(new EventHandler(OnSectionResized));
            // d2U is added to the panel before the section that holds the grid, spectrum and
            // slider.
            vOFS(d2U, true);
            vOFS(section, true);
        }

        void OnSectionResized(object sender, EventArgs e)
        {
            // The panel's height follows the section each time it resizes.
            Height = yO9v();
        }

        void OnGridToggled(object sender, EventArgs e)
        {
            // Nothing changes when K44 is true and the grid is already shown.
            if (gridToggle.K44() && colorGrid.Visible)
                return;

            if (colorSpectrum.Visible)
            {
                colorSpectrum.Visible = false;
                colorGrid.Visible = true;
                // The grid is refreshed with the current color while updating is set, so
                // OnGridColorChanged returns at once.
                using (YVS5.dVSP.QVS4(flag => updating = flag, false))
                    colorGrid.XLZP(V2g());
            }
            else
            {
                colorSpectrum.Visible = true;
                colorGrid.Visible = false;
            }

            // The visible choice is saved so later pickers open in the same mode.
            ClientSettings.ShowColorGrid = colorGrid.Visible;
        }

        public void Close()
        {
            host.Close();
        }
    }
}
