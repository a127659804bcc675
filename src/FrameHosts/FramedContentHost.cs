/*
 * Wraps a dUkK source in a control that shows the source's frame panel with its center control
 * placed in the middle. The host takes its size from FramePanel.XUkU() and gives the frame that
 * same size. Clicking the frame switches between two states depending on whether FramePanel.jUks()
 * has a value. Each click then passes an area taken from the frame to uOFP.
 */
using BUaS;
using dLvA;
using FUkl;
using Size2D = global::Geometry.Size2D;
using oOIL;
using pA5n = global::Geometry.Rect;
using SOWk;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using Quaratia.Platform;
using System;

namespace FrameHosts
{
    public class FramedContentHost : YOFg
    {
        public dUkK SourcePanel;
        public PUaZ FramePanel;
        public zOIq CenterControl;

        public FramedContentHost(FUkl.dUkK source /* Panel */) : base()
        {
            DLvO.MTTr();
            SourcePanel = source;
            FramePanel = source.PUk7;
            CenterControl = source.xUkD;
            Size = FramePanel.XUkU();
            FramePanel.Size = Size;
            // Centers the control in the host; a 100 by 60 host with a 20 by 10 control gives
            // location 40, 25.
            CenterControl.Location = new dAPE(Width / 2d - CenterControl.Width / 2d, Height / 2d - CenterControl.Height / 2d);
            // Starts in the same state the click handler sets when jUks() has no value, except
            // that the dash style is not set here.
            FramePanel.tUaD(false);
            FramePanel.MUa6(16.0);
            FramePanel.kUa4(new pA5n(3.5, 3.5, 8.0, 8.0));
            WOFX(new YOFg[] { FramePanel, CenterControl });
            FramePanel.iUkB(new EventHandler(OnFrameClicked));
        }

        private void OnFrameClicked(object sender, EventArgs e)
        {
            CacheableImageSource state = FramePanel.jUks();
            // With a value, the frame is drawn solid and the center control is hidden; without
            // one, it goes back to dashed with the control shown.
            if (state.HasValue())
            {
                FramePanel.oUkx(AxDashStyle.Solid);
                FramePanel.tUaD(true);
                CenterControl.Visible = false;
            }
            else
            {
                FramePanel.oUkx(AxDashStyle.Dash);
                FramePanel.tUaD(false);
                CenterControl.Visible = true;
            }
            // The sender is cast to PUaZ, which holds here because only FramePanel registers this
            // handler; its wO9U() value is offset by -1,-1 and given an extra 2-by-2 size before
            // being passed to uOFP.
            uOFP(((PUaZ)sender).wO9U() - new dAPE(1, 1) + new Size2D(2, 2));
        }
    }
}
