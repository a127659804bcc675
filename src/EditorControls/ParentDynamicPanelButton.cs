/*
 * Provides a fixed 20 by 20 button that owns a popup holding a DynamicPanelTabStrip. The button's
 * ClickedDynamicPanel event forwards subscriptions to the strip, and the button also listens to
 * the strip itself so that any panel click hides the popup. SetDynamicPanels fills the strip, UCMD
 * shows the popup above the button when popup.Isx0() returns true, and OnPaint draws two tinted
 * icons and a small mark.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia.Custom;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using EditorControls.TabStrips;
using DynamicPanel = Quaratia.DocumentModel.Objects.DynamicPanel;
using Repeater = Quaratia.DocumentModel.Objects.Repeater;
namespace EditorControls
{
    public class ParentDynamicPanelButton : Gnl.Unr
    {
        private readonly nfA.afH popup;
        private readonly DynamicPanelTabStrip tabStrip;
        private readonly PM6.RMZ context;

        public ParentDynamicPanelButton(PM6.RMZ pivotsContext)
        {
            VxDz.txDm.oWct5B();
            context = pivotsContext;
            global::Quaratia.SizeD size = new global::Quaratia.SizeD(20d, 20d);
            MinimumSize = size;
            Size = size;
            DynamicPanelTabStrip strip = new DynamicPanelTabStrip();
            strip.hs7F(Quaratia.Platform.BorderStyle.None);
            tabStrip = strip;
            // The strip must exist before this point because it is handed to the popup through
            // fsxn.
            nfA.afH dropDown = new nfA.afH(true);
            dropDown.WsxL(true);
            dropDown.qsxc(this);
            dropDown.fsxn(tabStrip);
            popup = dropDown;
            // The button subscribes here so that every panel click closes the popup, in addition
            // to any handlers attached from outside.
            tabStrip.ClickedDynamicPanel += OnClickedDynamicPanel;
        }

        /// <summary>
        /// Handlers are stored in the tab strip, not in this button, so the sender they receive is
        /// the strip.
        /// </summary>
        public event EventHandler<S2p.ValueEventArgs<DynamicPanel>> ClickedDynamicPanel
        {
            add
            {
                tabStrip.ClickedDynamicPanel += value;
            }
            remove
            {
                tabStrip.ClickedDynamicPanel -= value;
            }
        }

        public void HidePopup()
        {
            popup.Hide();
        }

        private void OnClickedDynamicPanel(object sender, S2p.ValueEventArgs<DynamicPanel> e)
        {
            popup.Hide();
        }

        public void SetDynamicPanels(IEnumerable<DynamicPanel> panels)
        {
            tabStrip.SetDynamicPanels(panels);
        }

        protected override void UCMD(C20.a2t e)
        {
            base.UCMD(e);
            if (popup.Isx0())
            {
                // The popup is placed so its right edge lines up with the button's right edge. For
                // example, a 20-wide button with a 190-wide popup gives left -170. The y offset of
                // minus the popup height puts the popup above the button.
                double left = Width - popup.isxD().Width;
                popup.ssxQ(new global::Geometry.Vector2D(left, -popup.isxD().Height));
                popup.Show();
            }
        }

        public override void OnPaint(rvy.pvb e)
        {
            nxAg.NxAU iconColor = RsoB() ? norratra.HtN.avcn().GvEz() : norratra.HtN.avcn().wvIt();
            Ix7j.jx7C graphics = e.uvkq();
            gxqi.Qxqy bounds = ClientRectangle;

            PxAo.FxAY turnUpIcon = (PxAo.FxAY)(object)uvO.Hv0.turn_up;
            // The icon's current filter is saved and then swapped for one that returns the tint.
            // It is restored after drawing so the tint does not stay on the shared resource.
            Func<yxAb.GxAR, yxAb.GxAR> turnUpFilter = turnUpIcon.kmeA();
            turnUpIcon.tmej(new Func<yxAb.GxAR, yxAb.GxAR>(_ => iconColor.Pm7S()));
            gxqi.Qxqy turnUpBounds = new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0d, 6d), uvO.Hv0.turn_up.Size);
            graphics.yCxI((ox7b.IImage)turnUpIcon, turnUpBounds);
            turnUpIcon.tmej(turnUpFilter);

            PxAo.FxAY panelIcon = (PxAo.FxAY)(object)uvO.Hv0.dynamic_panel_icon;
            Func<yxAb.GxAR, yxAb.GxAR> panelFilter = panelIcon.kmeA();
            panelIcon.tmej(new Func<yxAb.GxAR, yxAb.GxAR>(_ => iconColor.Pm7S()));
            // The panel icon starts 1 unit left of the arrow icon's right edge and 2 units higher,
            // so the two icons overlap slightly.
            gxqi.Qxqy panelBounds = new gxqi.Qxqy(turnUpBounds.Right - 1d, turnUpBounds.Y - 2d, uvO.Hv0.dynamic_panel_icon.Size);
            graphics.yCxI(uvO.Hv0.dynamic_panel_icon, panelBounds);
            panelIcon.tmej(panelFilter);

            nxAg.NxAU arrowColor = norratra.HtN.avcn().evEr();
            // Draws a 4x4 mark centred in an 11-wide column that starts just right of the panel
            // icon and spans the button's height.
            graphics.uCyb(arrowColor.Pm7S(), exQj.dxQC.Center(new global::Quaratia.SizeD(4d, 4d), new gxqi.Qxqy(panelBounds.Right + 1d, bounds.Y - 1d, 11d, bounds.Height)));
        }
    }
}
