/*
 * Combines a v0w image area and a wfO overlay, both taken from the q0z it is given, sized to the
 * image area's preferred size with the overlay centered. When the image area reports a state
 * change, an asset with a stream gets a solid border and hides the overlay, while one without a
 * stream gets a dashed border and shows it.
 */
using System;
using Quaratia.Platform;
using BmV;
using dOs;
using Eff;
using GnV;
using vxqL = global::Geometry.Vector2D;
using gxqi;
using UxuM = global::Quaratia.SizeD;
using y0m;
using VxDz;

namespace iOd
{
    public class wOx : JnP
    {
        public q0z Osmp;

        public v0w JsmX;

        public wfO wsmA;

        public wOx(q0z a)
        {
            txDm.oWct5B();
            Osmp = a;
            JsmX = a.Qsmn;
            wsmA = a.OsmU;
            Size = JsmX.tsmu();
            JsmX.Size = Size;
            wsmA.Location = new vxqL(Width / 2.0 - wsmA.Width / 2.0, Height / 2.0 - wsmA.Height / 2.0);
            JsmX.Ass6(a: false);
            JsmX.wssX(16.0);
            JsmX.HssL(new Qxqy(3.5, 3.5, 8.0, 8.0));
            AddControls(new JnP[2] { JsmX, wsmA });
            JsmX.psmQ(OnStateChanged);
        }

        private void OnStateChanged(object a, EventArgs b)
        {
            ImageAsset state = JsmX.tsmi();
            if (state.HasStream())
            {
                JsmX.Wsmy(AxDashStyle.Solid);
                JsmX.Ass6(true);
                wsmA.Visible = false;
            }
            else
            {
                JsmX.Wsmy(AxDashStyle.Dash);
                JsmX.Ass6(false);
                wsmA.Visible = true;
            }
            // Passes the sender's client rectangle offset by (-1, -1) and enlarged by 2 in each
            // dimension, one unit beyond every edge.
            Notify(((v0w)a).ClientRectangle - new vxqL(1.0, 1.0) + new UxuM(2.0, 2.0));
        }
    }
}
