using System;
using gxqi;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Client.DiagramEditing;

namespace nSe
{
    /// <summary>
    /// Strip shown over the stage: direction buttons in slice mode, crop, cut and copy otherwise,
    /// and a close button in both (readable twin: Quaratia.Client.DiagramEditing.SliceToolBar).
    /// </summary>
    public class qSK : GnV.JnP
    {
        /// <summary>
        /// Zone that hosts the strip in the editor; the slice tool registers it as a hot zone.
        /// </summary>
        public readonly sSn.EmbeddedZone pyxD;

        public readonly Eff.wfO eyxo;

        public readonly Eff.wfO Uyx8;

        public readonly Eff.wfO uyxd;

        public readonly Eff.wfO oyx9;

        public readonly Eff.wfO kyxF;

        public readonly Eff.wfO FyxH;

        public readonly Eff.wfO nyxV;

        private SliceType sliceType;

        public qSK(PM6.RMZ editor)
        {
            VxDz.txDm.oWct5B();
            this.pyxD = new sSn.EmbeddedZone(editor, this);
            Name = wxDc.FxDB.bJku(197026);
            // The three direction buttons stay checkable; Update sets their state from the slice
            // type.
            this.eyxo = CreateDirectionButton(CustomDrawType.SliceBoth);
            this.Uyx8 = CreateDirectionButton(CustomDrawType.SliceHorizontal);
            this.uyxd = CreateDirectionButton(CustomDrawType.SliceVertical);
            this.eyxo.ToolTip = wxDc.FxDB.bJku(197064);
            this.Uyx8.ToolTip = wxDc.FxDB.bJku(197126);
            this.uyxd.ToolTip = wxDc.FxDB.bJku(197162);
            this.oyx9 = CreateActionButton(wxDc.FxDB.bJku(197194), true);
            this.kyxF = CreateActionButton(wxDc.FxDB.bJku(20982), true);
            this.FyxH = CreateActionButton(wxDc.FxDB.bJku(20972), true);
            this.nyxV = CreateActionButton(wxDc.FxDB.bJku(57200), false);
            AddControls(this.eyxo, this.Uyx8, this.uyxd, this.oyx9, this.kyxF, this.FyxH, this.nyxV);
        }

        private static Eff.wfO CreateDirectionButton(CustomDrawType drawType)
        {
            Eff.wfO button = new Eff.wfO();
            button.WsGT(ControlSize.Micro);
            button.Toggle = true;
            button.EsQz(drawType);
            return button;
        }

        private static Eff.wfO CreateActionButton(string text, bool drawFrame)
        {
            return new Eff.wfO(hVv.VV2.DT1g(text), ControlSize.Small, drawFrame, true, ControlContext.PanelExt);
        }

        public void Update(SliceType type, Qxqy scrollViewRect)
        {
            // The old area is invalidated before the change and the new one after it, so both get
            // repainted.
            Invalidate(false, false);
            // The type is stored even when hidden, so a later call sees the latest value.
            this.sliceType = type;
            if (!Visible)
                return;
            // Bar height is fixed at 24; the width follows the scroll view.
            Qxqy bar = new Qxqy(scrollViewRect.Location, scrollViewRect.Width, 24d);
            this.pyxD.Place(bar);
            bool isSlice = SliceTypeExtensions.Slice(this.sliceType);
            this.eyxo.Visible = this.Uyx8.Visible = this.uyxd.Visible = isSlice;
            // Slice and crop controls are mutually exclusive; the close button stays visible in
            // both modes.
            this.oyx9.Visible = this.kyxF.Visible = this.FyxH.Visible = !isSlice;
            if (isSlice)
            {
                this.eyxo.KsEv(SliceTypeExtensions.SliceBoth(this.sliceType));
                // With BothSlices only the both button is checked, since the single-direction
                // checks use equality rather than bit tests.
                this.Uyx8.KsEv(this.sliceType == SliceType.Horizontal);
                this.uyxd.KsEv(this.sliceType == SliceType.Vertical);
            }
            // The buttons are placed from the right edge leftwards, 2 units down inside the
            // 24-high strip, each in a 20-high row with 5 units between them.
            double x = bar.Width;
            foreach (Eff.wfO button in new[] { this.nyxV, this.FyxH, this.kyxF, this.oyx9, this.uyxd, this.Uyx8, this.eyxo })
            {
                if (!button.Visible)
                    continue;
                x -= button.Width + 5d;
                button.Bounds = new Qxqy(x, 2d, button.Width, 20d);
            }
            Invalidate(false, false);
        }
    }
}
