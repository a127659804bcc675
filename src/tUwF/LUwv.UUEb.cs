/*
 * While running, paints an arc of pen width 2 around the center of its bounds and animates it from
 * a timer. Each tick calls COF6 and advances angle by AngleStep modulo 360. Whenever the wrapped
 * angle is exactly 0, the arc toggles between a growing and a shrinking phase, and each completed
 * shrinking phase moves to the next of the first three Colors entries. fUws and Stop set running
 * and start or stop the timer together, and Dispose stops, unhooks and releases the timer.
 */
using System;
using System.Collections.Generic;
using AxShape;
using oAJZ;
using pA5n = global::Geometry.Rect;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using B12G;
using AAfl;
using KABK;
using f1JK;
using Size2D = global::Geometry.Size2D;
using zUR5;
using Quaratia.Platform;



namespace tUwF {
    /// <summary>
    /// Busy indicator drawing a rotating arc.
    /// </summary>
    public class dUwL : YOFg {
        bool running;
        double angle;
        int colorIndex;
        bool shrinking;
        xURP timer;
        static readonly double AngleStep;
        static readonly List<fABu> Colors;

        /// <summary>
        /// Create indicator with arcs. 
        /// </summary>
        public dUwL() {
            timer = C123.h12m(5, true, OnTick, lLQ0.ELQe.ULf1(401056), false);
        }
        /// <summary>
        /// Shape's Size determines radius.
        /// </summary>
        public double Radius {
            // Radius is half the Height minus 1, and the setter makes a square with sides of (r +
            // 1) × 2: a radius of 24 gives 50 by 50, which reads back as 24.
            get { return Height / 2 - 1; }
            set { Size = new Size2D((value + 1) * 2, (value + 1) * 2); }
        }

        /// <summary>
        /// Start zooming arcs.
        /// </summary>
        public void fUws() {
            running = true;
            timer.Start();
        }

        /// <summary>
        /// Stop zooming arcs.
        /// </summary>
        public void Stop() {
            running = false;
            timer.Stop();
        }

        void OnTick(object sender, EventArgs e) {
            COF6(false, false);
            angle = (angle + AngleStep) % 360;
            if (angle != 0) return;
            // The color moves on only at the end of a shrinking phase, because shrinking is tested
            // before it is flipped; colorIndex cycles through 0, 1 and 2.
            if (shrinking) colorIndex = (colorIndex + 1) % 3;
            shrinking = !shrinking;
        }

        /// <inheritdoc/>
        public override void OnPaint(i1Ju e) {
            base.OnPaint(e);
            // A stopped indicator draws only what the base paints.
            if (!running) return;
            Draw(e.a1Jl());
        }

        void Draw(PAk1 canvas) {
            var bounds = wO9U();
            var center = bounds.Center;
            // start moves at twice the rate of end, and both are offset by 270 degrees: at angle
            // 45, start is at 360 and end at 315.
            var start = PointOnCircle(center, Radius, angle * 2 + 270);
            var end = PointOnCircle(center, Radius, angle + 270);
            // At angle 0 in the shrinking phase, start and end would both sit at 270, so end is
            // moved to 269.
            if (shrinking && angle == 0) {
                end = PointOnCircle(center, Radius, angle + 269);
            }

            var path = new ShapePath(2, BoxModel.BorderBox);
            path.AddCurve(new dAJX(start, end, center, Radius, !shrinking));
            // At angle 0 in the growing phase, the path is built but not drawn.
            if (!shrinking && angle == 0) return;
            canvas.nFgu(new AxShape.AxLinePen(Colors[colorIndex], 2), path);
        }

        static dAPE PointOnCircle(dAPE center, double radius, double degrees) {
            var radians = degrees * (Math.PI / 180.0);
            return (dAPE)(center.X + radius * Math.Cos(radians), center.Y + radius * Math.Sin(radians));
        }

        /// <inheritdoc/>
        public override void Dispose() {
            // The null check and the reset make a second Dispose skip the timer, and OnTick is
            // unhooked before the timer is disposed.
            if (timer != null) {
                timer.Stop();
                timer.JFxL(OnTick);
                timer.Dispose();
                timer = null;
            }
            base.Dispose();
        }
    }
}
