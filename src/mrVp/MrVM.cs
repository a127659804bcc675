/*
 * Tracks a shape through a chain of serialized transforms, holding it either as a native zrxP.Erx4
 * in lnbq while Rnbg is set or as four explicit corners in converterEdgess otherwise. The
 * constructor that takes a rectangle and a transform starts in native form. It then walks the
 * transform and its parents, maps the current state through each one with CreateFromXTransform,
 * and writes the result back with CopyFrom. resolutionInSrc is carried alongside and inverted by
 * VnBX to test overlap with another MrVM. RnBB and vnBb read the final state back in native or
 * bounding-rectangle form.
 */
using System;

namespace mrVp
{
    /// <summary>Represents a coordinate transform </summary>
    public partial class MrVM
    {
        #region Data
        /// <summary>
        /// Internal flag representing native transformation capability.
        /// When it is not set, the transform is described by its four mapped corners.
        /// </summary>
        public bool Rnbg;

        /// <summary>Underlying native transform.</summary>
        public zrxP.Erx4 lnbq;

        /// <summary>
        /// Matrix carried with the shape; it starts as lnbq.qFWI(), and each corner-form step
        /// prepends the transform's LocalMatrix. VnBX inverts it to move the other shape's corners
        /// into this shape's space.
        /// </summary>
        private NU7.LU5 resolutionInSrc;

        /// <summary>
        /// Always four entries, in the order first, second, third (snbr), fourth (XnbG), and read
        /// only while Rnbg is false.
        /// </summary>
        private readonly irxv.srxh[] converterEdgess;

        /// <summary>
        /// Each corner getter reads from lnbq while Rnbg is set and from converterEdgess otherwise.
        /// The setters always write the array, so a value set there shows through the getters only
        /// after Rnbg has been cleared, as CreateFromXTransform does before filling its corners.
        /// </summary>
        private irxv.srxh FirstCorner()
        {
            if (Rnbg)
            {
                return lnbq.OFWM();
            }
            else
            {
                return converterEdgess[0];
            }
        }
        private void SetFirstCorner(irxv.srxh a)
        {
            converterEdgess[0] = a;
        }
        private irxv.srxh SecondCorner()
        {
            if (Rnbg)
            {
                return lnbq.lFWF();
            }
            else
            {
                return converterEdgess[1];
            }
        }
        private void SetSecondCorner(irxv.srxh a)
        {
            converterEdgess[1] = a;
        }
        public irxv.srxh snbr()
        {
            if (Rnbg)
            {
                return lnbq.YFWe();
            }
            else
            {
                return converterEdgess[2];
            }
        }
        public void snbj(irxv.srxh a)
        {
            converterEdgess[2] = a;
        }
        public irxv.srxh XnbG()
        {
            if (Rnbg)
            {
                return lnbq.GFWh();
            }
            else
            {
                return converterEdgess[3];
            }
        }
        public void AnbO(irxv.srxh a)
        {
            converterEdgess[3] = a;
        }
        #endregion Data

        #region Ctor
        internal MrVM(zrxP.Erx4 widget)
        {
            #region Marker
            Lraj.eraw.uYtZJ6();
            #endregion

            // The array is allocated here too, so CopyFrom can later copy corners into it if a
            // step switches the shape to corner form.
            converterEdgess = new irxv.srxh[4];
            lnbq = widget;
            Rnbg = true;
            // Starts the resolution from the native transform, so a shape that never leaves native
            // form still has a value for VnBX to invert.
            resolutionInSrc = lnbq.qFWI();
        }

        /// <summary>
        /// Creates a MrVM representing the serialized transform chain applied to the rectangle
        /// </summary>
        internal MrVM(DrxM.prxs rect, SvgImport.Transforms.Transform serializedTransform) : this((zrxP.Erx4)rect)
        {
            #region Marker
            Lraj.eraw.uYtZJ6();
            #endregion

            // The given transform is applied first and then each Parent in turn. Each step reads
            // the state left by the step before it, so the order of the chain changes the result.
            for (SvgImport.Transforms.Transform xtransform = serializedTransform; xtransform != null; xtransform = xtransform.Parent)
            {
                MrVM atTransform = CreateFromXTransform(xtransform);
                CopyFrom(atTransform);
            }
        }

        /// <summary>
        /// Copies only the fields that belong to the source's form: lnbq and resolutionInSrc in
        /// native form, or the four corners otherwise. The other form's fields keep their old
        /// values.
        /// </summary>
        private void CopyFrom(MrVM converter)
        {
            Rnbg = converter.Rnbg;
            if (Rnbg)
            {
                lnbq = converter.lnbq;
                resolutionInSrc = converter.resolutionInSrc;
            }
            else
            {
                for (int i = 0; i < converter.converterEdgess.Length; i++)
                {
                    converterEdgess[i] = converter.converterEdgess[i];
                }
            }
        }

        private MrVM()
        {
            #region Marker
            Lraj.eraw.uYtZJ6();
            #endregion

            converterEdgess = new irxv.srxh[4];
        }

        /// <summary>
        /// Holds the shape as its four corners, in the order of the corner accessors above.
        /// </summary>
        private MrVM(irxv.srxh[] corners) : this()
        {
            // The source array must hold at least four points. Rnbg keeps its default of false, so
            // the new object is in corner form.
            Array.Copy(corners, converterEdgess, 4);
        }
        #endregion Ctor

        #region Converter Operations
        /// <summary>
        /// Tries its arms in order: corner form, then translate, rotate, scale, and finally the
        /// general mapping. Only the general arm can switch a native shape into corner form.
        /// </summary>
        internal MrVM CreateFromXTransform(SvgImport.Transforms.Transform hXTransform)
        {
            #region Corner arm
            if (!Rnbg)
            {
                // A shape already in corner form stays in corner form: each corner is passed
                // through hXTransform.Apply, and the results become the new corners.
                MrVM mapped = new MrVM(FHt.jHD.T2ep<irxv.srxh>(FHt.jHD.Select<irxv.srxh, irxv.srxh>(converterEdgess, new kHp.VHP<irxv.srxh, irxv.srxh>(hXTransform.Apply))));
                mapped.resolutionInSrc = hXTransform.LocalMatrix * resolutionInSrc;
                return mapped;
            }
            #endregion Corner arm

            #region Transport arm
            if (hXTransform is SvgImport.Translations.TranslateTransform evhXTransform)
            {
                return new MrVM(lnbq.Translate(evhXTransform.Offset));
            }

            if (hXTransform is SvgImport.Rotations.RotateTransform evhXTransformGroup)
            {
                // Shifts the rectangle by how far the rotation moves its centre, then adds the
                // rotation's angle to the current one. The shape stays native, with the result of
                // qrxm.Irxp.fcGq.
                DrxM.prxs srcRect = lnbq.pFWB() + (evhXTransformGroup.LocalMatrix * lnbq.Center - lnbq.Center);

                double angle = lnbq.Rotation + evhXTransformGroup.Angle;
                return new MrVM(qrxm.Irxp.fcGq(srcRect, angle));
            }
            #endregion Transport arm

            #region Align arm
            if (hXTransform is SvgImport.Scaling.ScaleTransform alignTransform && lnbq.HFWd())
            {
                // The new centre is the old centre with its X and Y multiplied by the scale
                // factors.
                irxv.srxh srcMargins = new irxv.srxh(lnbq.Center.X * alignTransform.Factors.Width, lnbq.Center.Y * alignTransform.Factors.Height);
                bool horizontal = global::MathUtilities.MathExtensions.Is360Degrees(lnbq.Rotation);
                xrnm.wrnp dstSize;
                // At rotations accepted by Is360Degrees or Is180Degrees, width scales with the
                // horizontal factor. At any other rotation the factors swap: width 10, height 4,
                // factors (2, 3) at 90 degrees give a size of (30, 8).
                if (horizontal || global::MathUtilities.MathExtensions.Is180Degrees(lnbq.Rotation))
                {
                    dstSize = new xrnm.wrnp(lnbq.Width * alignTransform.Factors.Width, lnbq.Height * alignTransform.Factors.Height);
                }
                else
                {
                    dstSize = new xrnm.wrnp(lnbq.Width * alignTransform.Factors.Height, lnbq.Height * alignTransform.Factors.Width);
                }
                // Offsets the rectangle from the new centre by half of dstSize.
                DrxM.prxs srcRect = new DrxM.prxs(srcMargins - dstSize.zcIi() * 0.5, dstSize);
                if (horizontal)
                {
                    // An unrotated shape needs only the plain rectangle. Otherwise it is rebuilt
                    // with lnbq's dFWr() and nFWv() values.
                    return new MrVM((zrxP.Erx4)srcRect);
                }
                return new MrVM((zrxP.Erx4)new qrxm.Irxp(srcRect, lnbq.dFWr(), lnbq.nFWv()));
            }
            #endregion Align arm

            #region Shear or initial arm
            // Maps the first, second and fourth corners. s1 and s2 are the two edges that leave
            // the first corner.
            irxv.srxh transformed = hXTransform.Apply(lnbq.OFWM());
            irxv.srxh transformedSecond = hXTransform.Apply(lnbq.lFWF());
            irxv.srxh transformedFourth = hXTransform.Apply(lnbq.GFWh());
            irxv.srxh s1 = transformedSecond - transformed;
            irxv.srxh s2 = transformedFourth - transformed;
            // The shape stays native only when s1 * s2 is within 1e-05 of zero, neither edge
            // equals irxv.srxh.BcjK, and s1 ^ s2 is positive.
            if (global::MathUtilities.MathExtensions.IsZero(s1 * s2, 1e-05) && s1 != irxv.srxh.BcjK && s2 != irxv.srxh.BcjK && (s1 ^ s2) > 0d)
            {
                return new MrVM((zrxP.Erx4)qrxm.Irxp.JcGY(lrVk.hrVA.HnX9(transformedSecond, transformedFourth, 0.5), lrVk.hrVA.HnX9(transformedFourth, transformed, 0.5), s2.VcjF() * 0.5));
            }

            // Otherwise falls back to corner form, mapping all four corners and prepending
            // LocalMatrix to the resolution.
            MrVM asxf = new MrVM();
            asxf.Rnbg = false;
            asxf.SetFirstCorner(transformed);
            asxf.SetSecondCorner(transformedSecond);
            asxf.snbj(hXTransform.Apply(lnbq.YFWe()));
            asxf.AnbO(transformedFourth);
            asxf.resolutionInSrc = hXTransform.LocalMatrix * resolutionInSrc;
            return asxf;
            #endregion Shear or initial arm
        }

        /// <summary>
        /// Returns true on the first corner of a that lands inside the reference rectangle after
        /// inversion. If no corner is inside, each of a's four edges is tested with Vc7e.
        /// </summary>
        public bool VnBX(MrVM a)
        {
            #region Axis aligned
            // When both shapes are native and pass Is360Degrees, their pFWB() rectangles are
            // compared directly and no inversion is needed.
            if (Rnbg && a.Rnbg && global::MathUtilities.MathExtensions.Is360Degrees(lnbq.Rotation) && global::MathUtilities.MathExtensions.Is360Degrees(a.lnbq.Rotation))
            {
                return lnbq.pFWB().EFWK(a.lnbq.pFWB());
            }
            #endregion Axis aligned

            // A resolution flagged by the singular check cannot be inverted, so the shapes are reported as not
            // overlapping.
            if (resolutionInSrc.h2cz(double.NaN) || a.resolutionInSrc.h2cz(double.NaN))
                return false;

            #region Rotated
            // Maps a's corners into the space where this shape is the fixed rectangle prxs.rc78.
            NU7.LU5 inverse = resolutionInSrc.D2c8();
            DrxM.prxs washedRect = DrxM.prxs.rc78;

            irxv.srxh p0 = inverse * a.FirstCorner();
            if (washedRect.Contains(p0))
                return true;
            irxv.srxh p1 = inverse * a.SecondCorner();
            if (washedRect.Contains(p1))
                return true;
            irxv.srxh p2 = inverse * a.snbr();
            if (washedRect.Contains(p2))
                return true;
            irxv.srxh p3 = inverse * a.XnbG();
            if (washedRect.Contains(p3))
                return true;

            return washedRect.Vc7e(p0, p1) || washedRect.Vc7e(p1, p2) || washedRect.Vc7e(p2, p3) || washedRect.Vc7e(p3, p0);
            #endregion Rotated
        }
        #endregion Converter Operations

        #region Read Only Properties
        public zrxP.Erx4 RnBB()
        {
            if (Rnbg)
            {
                return lnbq;
            }

            // Builds a native shape from corner form. clientCenter is the midpoint of the first
            // and fourth corners, and otherCenter is the midpoint of the second and third. For
            // corners (0,0), (4,0), (4,2), (0,2) these are (0,1) and (4,1).
            irxv.srxh clientCenter = (FirstCorner() + XnbG()) * 0.5;
            irxv.srxh otherCenter = (SecondCorner() + snbr()) * 0.5;
            // Absolute value of the ^ product of the two edges that leave the first corner.
            double area = Math.Abs((XnbG() - FirstCorner()) ^ (SecondCorner() - FirstCorner()));
            return qrxm.Irxp.CcGI(clientCenter, otherCenter, area, 1, 0d, 0d, false);
        }

        internal DrxM.prxs vnBb()
        {
            if (!Rnbg)
            {
                // In corner form the bounding rectangle comes from lrVk.hrVA.dnXe over the four
                // corners.
                return lrVk.hrVA.dnXe(converterEdgess);
            }
            return lnbq.BoundingRect;
        }
        #endregion Read Only Properties

        #region Serialization Operations
        public void Print()
        {
        }
        #endregion Serialization Operations
    }
}
