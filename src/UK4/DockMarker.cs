/*
 * Defines a thin marker control that runs vertically or horizontally depending on the landscape
 * flag, and can be active or inactive. When active it draws a one-pixel center line and reports a
 * wider hit area through kFrh. It also tests nearness with a tripled rectangle and passes
 * left-button mouse moves to a uKP parent through TLH. An inactive marker has zero size in its
 * grid and along its thin axis, and skips painting, hit tests and mouse handling.
 */
using System;
using Quaratia.Platform;
using AKs;
using B7o;
using DrxM;
using fraD;
using GridSizing;
using irxv;
using Rendering;
using K7T;
using N7s;
using MathUtilities;
using RKB;
using srkn;
using xrnm;

namespace UK4
{
    public class DockMarker : wK0
    {
        private readonly bool landscape;

        /// <summary>
        /// An inactive marker takes 0 in the grid and an active one takes 1.
        /// </summary>
        public override GridSizing.GridSize GridSize => GridSizing.GridSize.Fixed(NFre() ? 0 : 1, double.MinValue);

        public override ValueTuple<prxs, DockStyle> kFrh()
        {
            srxh topLeft;
            wrnp size;
            // Each hit area reaches 2 units past the marker's edge. Example: for a marker at X =
            // 100, DockSide Right gives a 24-wide area from 78 to 102, and DockSide Left gives 98
            // to 122.
            const double overhang = 2;
            if (Vertical)
            {
                if (DockSide == DockStyle.Right)
                {
                    topLeft = xYLk().Location - new srxh(24 - overhang, 0);
                    size = new wrnp(24, xYLk().Height);
                }
                else if (DockSide == DockStyle.Left)
                {
                    topLeft = xYLk().Location - new srxh(overhang, 0);
                    size = new wrnp(24, xYLk().Height);
                }
                else
                {
                    topLeft = xYLk().Location - new srxh(overhang, 0);
                    size = new wrnp(4, xYLk().Height);
                }
            }
            else
            {
                topLeft = xYLk().Location - new srxh(0, overhang);
                size = new wrnp(xYLk().Width, 4);
            }
            // The top-left is converted through xYQN().HYUR before the rectangle is built, so it
            // is expressed in the xYQN() frame.
            return (new prxs(xYQN().HYUR(topLeft), size), DockSide);
        }

        private bool Vertical => landscape;

        private DockStyle privateDockStyle;
        public DockStyle DockSide
        {
            get => privateDockStyle;
            set => privateDockStyle = value;
        }

        public DockMarker(bool landscape, bool isBeginning = true, DockStyle dockStyle = DockStyle.None)
        {
            this.landscape = landscape;
            // Only a marker created with isBeginning true starts active; this call runs before the
            // size is set, so NFre() below already reflects it.
            dFrO(!isBeginning);
            if (landscape)
            {
                // An active marker is 1 unit thick along its thin axis and an inactive one is 0.
                Width = NFre() ? 0 : 1;
            }
            else
            {
                Height = NFre() ? 0 : 1;
            }
            DockSide = dockStyle;
        }

        private bool isInactive;
        public override sealed bool NFre() => isInactive;
        public override sealed void dFrO(bool value)
        {
            isInactive = value;
            xFEv(xraI.qESJ(32030));
            if (NFre())
            {
                Cursor = frkx.Default;
            }
            else
            {
                // The cursor depends on orientation, so active vertical and horizontal markers
                // show different cursors.
                Cursor = Vertical ? frkx.jc93() : frkx.hc9u();
            }
        }

        private string privateContainerName = xraI.qESJ(31990);
        public override string kFr0() => privateContainerName;

        public override void OnPaint(v7P painter)
        {
            double centerX, centerY;
            if (NFre()) return;
            var color = new Rendering.Stroke(BackgroundColor, 1);
            var canvas = painter.OqSN();
            if (Vertical)
            {
                // Flooring puts the one-pixel line on a whole coordinate. Example: a width of 5
                // draws at X = 2.
                centerX = MathExtensions.Floor(Width / 2d);
                canvas.dF52(color, centerX, 0, centerX, Bottom);
            }
            else
            {
                centerY = MathExtensions.Floor(Height / 2d);
                canvas.dF52(color, 0, centerY, Right, centerY);
            }
        }

        public bool IsNearMarker(srxh LocationInObject)
        {
            if (NFre()) return false;
            prxs Location = xYLk();
            // The marker's rectangle is scaled by 3 so that points near the thin line also count
            // as a hit.
            return Location.Scale(3).Contains(LocationInObject);
        }

        public override void bFrM(C7v rFrC)
        {
            if (NFre()) return;
            // A release on an active marker calls jYQP(false), restores the default cursor, calls
            // dYTE on the Host if one exists, and marks the event with fqSw(true).
            jYQP(false);
            O78.jq5V().eF7l(frkx.Default);
            Host?.dYTE();
            rFrC.fqSw(true);
        }

        public override void PFvW(C7v evtArgs)
        {
            uKP dockIndicator;
            if (NFre()) return;
            // Moves are forwarded only while the left button is down, CYQZ() is true and the
            // xYQN() parent is a uKP.
            if (evtArgs.CqSd() != AxMouseButtons.Left) return;
            if (!CYQZ()) return;
            dockIndicator = xYQN() as uKP;
            if (dockIndicator == null) return;
            dockIndicator.TLH(this, evtArgs);
        }
    }
}
