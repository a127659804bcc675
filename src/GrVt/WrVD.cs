/*
 * Abstract drVX built on a list of color stops kept sorted by their gnNW position, plus an array
 * of control points whose length comes from the overridable qFQG (two by default: Center and a
 * second point). InN6 finds the color at a fraction, either by matching a stop or by blending its
 * two nearest neighbors. gFQt returns a copy with each stop's alpha divided by one value taken
 * from the stops, and QnNs spreads the stop positions over 0 to 1, moving the two points to match.
 * cnNx transforms all control points by a matrix.
 */
using FHt;
using GrVi;
using irxv;
using jrVc;
using NU7;
using MathUtilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Wintellect.PowerCollections;
using XrKJ;

namespace GrVt
{
    public abstract class WrVD : drVX
    {
        public abstract void FFQz();

        public void inNA(SrVL stop)
        {
            // Adds the result of cnNP rather than the passed stop itself.
            this.ynNf.Add(stop.cnNP());
        }

        [SpecialName]
        public IEnumerable<SrVL> TnN9()
        {
            // Returns the live bag, so changes made through the returned stops affect this object.
            return this.ynNf;
        }

        [SpecialName]
        public void GnNm(IEnumerable<SrVL> stops)
        {
            // Replaces every stop; the new ones are re-sorted by position as they are added.
            this.ynNf.Clear();
            this.ynNf.AddMany(stops);
        }

        protected WrVD()
        {
            // OrderedBag keeps duplicates, so two stops at the same position both stay.
            this.ynNf = new OrderedBag<SrVL>((SrVL x, SrVL y) => x.gnNW().CompareTo(y.gnNW()));
            // qFQG is a virtual call made in the constructor, so a subclass override runs before
            // that subclass's constructor body.
            this.EnNT = new srxh[this.qFQG()];
        }

        protected virtual int qFQG()
        {
            return 2;
        }

        public override WrKo Color
        {
            get
            {
                // Returns the color of the stop with the lowest position; with no stops this index
                // fails.
                return this.ynNf[0].Color;
            }
            // Assignments have no effect; the color comes only from the stops.
            set
            {
            }
        }

        public virtual void nFQq(srxh[] points)
        {
            // Reads only the first two entries, so the array must hold at least two.
            this.Center = points[0];
            this.BnNo(points[1]);
        }

        [SpecialName]
        public override bool rFQH()
        {
            return false;
        }

        public override bool IsTransparent
        {
            get
            {
                return false;
            }
        }

        [SpecialName]
        public override bool TFQX()
        {
            return false;
        }

        [SpecialName]
        public override bool XFQy()
        {
            return false;
        }

        public override double gFQt(out drVX scaled)
        {
            // z21u reduces the stops' tnQW values to one number; that number is returned and used
            // as the divisor for each alpha in the copy.
            double exteriorRadius = jHD.z21u<SrVL, double>(this.TnN9(), (SrVL stop) => stop.Color.tnQW());
            scaled = this.mFQ4();
            foreach (SrVL stop in ((WrVD)scaled).TnN9())
            {
                WrKo color = stop.Color;
                double num = color.A / exteriorRadius;
                color = stop.Color;
                stop.Color = color.WithAlpha(num);
            }
            return exteriorRadius;
        }

        public srxh Center
        {
            get
            {
                return this.EnNT[0];
            }
            set
            {
                this.EnNT[0] = value;
            }
        }

        [SpecialName]
        public srxh xnNh()
        {
            return this.EnNT[1];
        }

        [SpecialName]
        public void BnNo(srxh value)
        {
            this.EnNT[1] = value;
        }

        /// <summary>
        /// A stop within 0.01 of the fraction is used directly. Otherwise the nearest stop below
        /// and the nearest above are blended; if one side is missing, the other's color is used.
        /// Example: with stops at 0.2 and 0.6 and a fraction of 0.5, unQJ gets (0.5-0.2)/(0.6-0.2)
        /// = 0.75.
        /// </summary>
        public WrKo InN6(double fraction)
        {
            SrVL srVL = jHD.i2e2<SrVL>(this.ynNf, (SrVL stop) => Math.Abs(fraction - stop.gnNW()) < 0.01);
            if (srVL != null)
            {
                return srVL.Color;
            }
            SrVL lower = jHD.Q2eO<SrVL>(jHD.u2Et<SrVL, double>(jHD.G2Em<SrVL>(this.ynNf, (SrVL stop) => fraction - stop.gnNW() > 0.0), (SrVL stop) => fraction - stop.gnNW()));
            SrVL upper = jHD.f2el<SrVL>(jHD.u2Et<SrVL, double>(jHD.G2Em<SrVL>(this.ynNf, (SrVL stop) => fraction - stop.gnNW() < 0.0), (SrVL stop) => fraction - stop.gnNW()));
            if (lower == null)
            {
                return upper.Color;
            }
            if (upper == null)
            {
                return lower.Color;
            }
            double fraction2 = (fraction - lower.gnNW()) / (upper.gnNW() - lower.gnNW());
            WrKo color = lower.Color;
            return color.unQJ(upper.Color, fraction2);
        }

        /// <summary>
        /// Returns true with nothing changed when the z21u and A21n position values are 1 and 0, or
        /// are equal (within 1E-05). Otherwise it moves the outputs to the HnX9 points at those two
        /// positions along Center to the second point, rescales each stop as (p - num2)/(num -
        /// num2), and returns false; with num 0.6 and num2 0.2, a stop at 0.4 moves to 0.5.
        /// </summary>
        protected bool QnNs(out srxh tangentIntercept, out srxh normalIntercept)
        {
            double num = jHD.z21u<SrVL, double>(this.TnN9(), (SrVL stop) => stop.gnNW());
            double num2 = jHD.A21n<SrVL, double>(this.TnN9(), (SrVL stop) => stop.gnNW());
            tangentIntercept = this.Center;
            normalIntercept = this.xnNh();
            if (MathExtensions.IsOne(num, 1E-05) && MathExtensions.IsZero(num2, 1E-05))
            {
                return true;
            }
            if (MathExtensions.IsClose(num, num2, 1E-05))
            {
                return true;
            }
            tangentIntercept = lrVk.hrVA.HnX9(this.Center, this.xnNh(), num2);
            normalIntercept = lrVk.hrVA.HnX9(this.Center, this.xnNh(), num);
            double num3 = num - num2;
            foreach (SrVL srVL in this.TnN9())
            {
                srVL.qnNw((srVL.gnNW() - num2) / num3);
            }
            return false;
        }

        public void cnNx(LU5 matrixValue)
        {
            // Transforms every control point in place, including any beyond the first two.
            for (int i = 0; i < this.EnNT.Length; i++)
            {
                this.EnNT[i] = matrixValue * this.EnNT[i];
            }
        }

        private readonly OrderedBag<SrVL> ynNf;

        /// <summary>
        /// The array reference is fixed, but any caller can overwrite its elements.
        /// </summary>
        public readonly srxh[] EnNT;
    }
}
