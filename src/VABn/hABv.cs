/*
 * Builds a gradient brush from colour stops, a matrix taken from the shape's KFcM(0), and two
 * handle points. Constructors set stops, then the matrix, then the handles, which are either
 * computed from alpha or copied from given points. Color reports the first stop's colour, and
 * CreateWithAlpha copies the matrix and points while rebuilding each stop's colour.
 */
using AAl4;
using KABK;
using NA5v;
using PAB3;
using System.Collections.Generic;
using uABq;
using VABn;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace VABn {
    public class hABv : ShapeBrush {
        public hABv() {
        }
        /// <summary>
        /// Replaces Points with two entries: CAZe derives two points from the current matrix and
        /// alpha, and both are mapped through bVKh of the matrix's VFcL.
        /// </summary>
        private void ComputeHandles(double alpha) {
            dAPE m, a;
            global::Geometry.Matrix t, b;

            Points = new dAPE[2];
            eAZd.PAZt.CAZe(GetMatrix(), alpha, out m, out a);
            t = GetMatrix().VFcL();
            b = t.bVKh();
            Points[0] = b * m;
            Points[1] = b * a;
        }
        public hABv(GA5f star, double alpha, params DAl5[] stops) {
            SetElements(stops);
            SetMatrix(star.KFcM(0));
            // Runs after SetMatrix because ComputeHandles reads GetMatrix.
            ComputeHandles(alpha);
        }
        /// <summary>
        /// Two-colour gradient: start at offset 0, end at offset 1, along the angle alpha.
        /// </summary>
        public hABv(GA5f star, fABu start, fABu end, double alpha) : this(star, alpha, new DAl5(0.0, start), new DAl5(1.0, end)) {
        }
        public hABv(GA5f star, IEnumerable<DAl5> stops, IEnumerable<dAPE> eps) {
            SetElements(stops);
            SetMatrix(star.KFcM(0));
            Points = eVaz.mVap.eVCO<dAPE>(eps);
        }

        public override fABu Color {
            get {
                return eVaz.mVap.First<DAl5>(GetElements()).Color;
            }
        }

        protected override BrushBase CreateWithAlpha(double saturation) {
            hABv res = new hABv();
            res.SetMatrix(this.GetMatrix());
            // Each stop keeps its yAl2 value; only its colour passes through tAYx with saturation.
            res.SetElements(eVaz.mVap.lVD1<DAl5>(eVaz.mVap.Select<DAl5, DAl5>(this.GetElements(), (DAl5 stop) => {
                return new DAl5(stop.yAl2(), stop.Color.tAYx(saturation));
            })));
            res.Points = eVaz.mVap.eVCO<dAPE>(Points);
            return res;
        }
    }
}
