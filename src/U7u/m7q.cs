using System;
using System.Collections.Generic;

namespace U7u
{
    /// <summary>
    /// Colour picker of the fill editor t78.U7a (build A's uJX.MJW): the colour value fields Vrb
    /// above a section that shows either the palette or the hue/brightness picker, and the opacity
    /// editor under them. The colour it gives is Vrb's colour with the opacity editor's alpha.
    /// </summary>
    public class m7q : VnM.jni
    {
        private readonly t78.U7a host;

        internal U7j.q7C Vrb;

        private iQO.BQ0 colorGrid;

        private OpacityEditors.OpacityEditor alphaEditor;

        private r7A.ColorSwatchGrid.DefaultPaletteGrid palette;

        private yHa.oHu section;

        private kQn.TQf gridToggle;

        private bool updating;

        private readonly rVz.qVm changeHandlers;

        public m7q(t78.U7a host)
            : base(true, 0.0, true, (IEnumerable<GnV.JnP>)null)
        {
            VxDz.txDm.oWct5B();
            changeHandlers = new rVz.qVm();
            this.host = host;
            Size = new global::Quaratia.SizeD(236.0, 320.0);
            InitializeComponents();
            this.host.MouseDown += new EventHandler<QvZ.Sv4>(OnHostMouseDown);
        }

        private void OnHostMouseDown(object sender, QvZ.Sv4 e)
        {
            GnV.JnP marker = colorGrid.vYK.s6t;
            // Clicks outside the picker area, extended by half the marker size, are ignored.
            gxqi.Qxqy area = colorGrid.vYK.Bounds + new global::Quaratia.RectD(Math.Ceiling(marker.Width / 2.0), Math.Ceiling(marker.Height / 2.0));
            if (!area.Contains(e.Location))
            {
                return;
            }
            // Focus moves to the marker only when the click lands on the marker itself.
            area = marker.Bounds;
            if (area.Contains(e.Location))
            {
                marker.Focus();
            }
        }

        /// <summary>
        /// Shows or hides the opacity editor. With it hidden the user cannot change transparency,
        /// so alpha is forced to 255 and WrQ always gives an opaque colour.
        /// </summary>
        public void brP(bool value)
        {
            alphaEditor.Visible = value;
            if (!value)
            {
                Vr1(255);
            }
        }

        public int Qr3()
        {
            return alphaEditor.Alpha;
        }

        public void Vr1(int value)
        {
            alphaEditor.Alpha = value;
        }

        /// <summary>
        /// The colour of the value fields with the opacity editor's alpha; for example, field alpha
        /// 255 and opacity 128 give alpha 128.
        /// </summary>
        public nxAg.NxAU WrQ()
        {
            return Vrb.tCPc().WithAlpha(Qr3());
        }

        /// <summary>
        /// Puts a colour into every part; their change handlers return early while updating is set,
        /// and listeners are told once, after all parts hold the new colour.
        /// </summary>
        public void wrG(nxAg.NxAU value)
        {
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), false))
            {
                colorGrid.OCPa(value);
                alphaEditor.Color = value;
                Vrb.OCPa(value);
                Vr1(value.A);
            }
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Shows a colour sampled from the screen in the value fields only.
        /// </summary>
        public void or0(nxAg.NxAU value)
        {
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), false))
            {
                Vrb.OCPa(value);
                OnChanged(EventArgs.Empty);
            }
        }

        public void wrI(EventHandler handler)
        {
            changeHandlers.Add(handler, true);
        }

        private void OnChanged(EventArgs e)
        {
            changeHandlers.Raise(this, e);
        }

        private void SetUpdating(bool value)
        {
            updating = value;
        }

        private void OnAlphaChanged(object sender, EventArgs e)
        {
            // Changes made while this panel pushes values into its own parts are ignored.
            if (updating)
            {
                return;
            }
            Vrb.OCPa(WrQ());
            OnChanged(EventArgs.Empty);
        }

        private void OnValueFieldsChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), false))
            {
                // The value fields are the source here, so only the picker and the opacity editor
                // follow them.
                nxAg.NxAU color = Vrb.tCPc();
                colorGrid.OCPa(color);
                alphaEditor.Color = color;
                OnChanged(EventArgs.Empty);
            }
        }

        private void OnGridColorChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), false))
            {
                ApplyColor(colorGrid.tCPc());
                OnChanged(EventArgs.Empty);
            }
        }

        private void ApplyColor(nxAg.NxAU color)
        {
            // An opacity of 0 would make the picked colour fully transparent, so unless the host is
            // editing gradient stops, opacity goes back to 255 before the colour is applied.
            if (Qr3() == 0 && !host.vpN())
            {
                Vr1(255);
            }
            // The value fields keep the editor's alpha, not the alpha of the colour passed in.
            Vrb.OCPa(color.WithAlpha(Qr3()));
            alphaEditor.Color = color;
        }

        private void OnPaletteColorChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), false))
            {
                ApplyColor(palette.SelectedFill.Color);
                colorGrid.OCPa(WrQ());
                gridToggle.Invalidate(false, false);
                OnChanged(EventArgs.Empty);
            }
        }

        private void InitializeComponents()
        {
            zsCZ(6.0);
            palette = new r7A.ColorSwatchGrid.DefaultPaletteGrid(host);
            // The palette and the picker start in opposite visibility states, which OnGridToggled
            // relies on.
            palette.Visible = !pdN.Yd3.Yu0;
            palette.Margin = new global::Quaratia.RectD(0.0, 1.0, 0.0, 2.0);
            palette.SelectedFillChanged += new EventHandler(OnPaletteColorChanged);
            Vrb = new U7j.q7C(this);
            colorGrid = new iQO.BQ0(this);
            colorGrid.Visible = pdN.Yd3.Yu0;
            colorGrid.Margin = new global::Quaratia.RectD(0.0, 2.0, 0.0, 4.0);
            gridToggle = new kQn.TQf(colorGrid);
            gridToggle.NYZ(pdN.Yd3.Yu0);
            gridToggle.VYb(new EventHandler(OnGridToggled));
            alphaEditor = new OpacityEditors.OpacityEditor(this);
            alphaEditor.MinimumSize = new global::Quaratia.SizeD(236.0, 16.0);
            alphaEditor.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 3.0);
            colorGrid.LYP(new EventHandler(OnGridColorChanged));
            Vrb.Ojw(new EventHandler(OnValueFieldsChanged));
            alphaEditor.Changed += new EventHandler(OnAlphaChanged);
            VnM.jni content = new VnM.jni(true, 6.0, true, (IEnumerable<GnV.JnP>)null);
            content.Margin = new global::Quaratia.RectD(0.0, 12.0, 0.0, 0.0);
            content.AddControls(new GnV.JnP[] { colorGrid, palette, alphaEditor });
            // The title and the setting key (A's 33264, 33290) are hidden strings whose build C ids
            // are not known, so the title is empty and the collapsed state is not stored.
            section = new yHa.oHu(string.Empty, null, true, false);
            section.PEC(content);
            section.nEI(gridToggle);
            section.ShowSeparator = false;
            section.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
            section.TEL(new EventHandler(OnSectionResized));
            // The value fields are added before the section, so they are laid out above it.
            AddControl(Vrb, true);
            AddControl(section, true);
        }

        private void OnSectionResized(object sender, EventArgs e)
        {
            Height = MinimumHeight;
        }

        private void OnGridToggled(object sender, EventArgs e)
        {
            // The toggle is already on and the picker is showing, so there is nothing to swap.
            if (gridToggle.oYl() && colorGrid.Visible)
            {
                return;
            }
            if (palette.Visible)
            {
                palette.Visible = false;
                colorGrid.Visible = true;
                // Syncing the newly shown picker to the current colour must not fire
                // OnGridColorChanged.
                using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), false))
                {
                    colorGrid.OCPa(WrQ());
                }
            }
            else
            {
                palette.Visible = true;
                colorGrid.Visible = false;
            }
            // The choice is saved so the next picker opens in the same mode.
            pdN.Yd3.Yu0 = colorGrid.Visible;
        }

        public void Close()
        {
            host.Close();
        }
    }
}
