/*
 * Creates a rotation transform that keeps the angle as given and builds its local matrix from that
 * angle's sine and cosine.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Numerics;
using System.ServiceModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SvgImport.Transforms;

namespace SvgImport.Rotations
{
    public class RotateTransform : Transform
    {
        public readonly double Angle;

        public RotateTransform(double angle, Transform parent = null)
            : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            // Sine and cosine are taken of the ToRadians result, while Angle keeps the unconverted
            // input for Describe and Clone.
            double num = global::MathUtilities.MathExtensions.ToRadians(angle);
            Angle = angle;
            double y = Math.Sin(num);
            double x = Math.Cos(num);
            LocalMatrix = irxv.srxh.Gcj4(irxv.srxh.BcjK, y, x);
        }

        protected override string Describe()
        {
            return string.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(534272), Angle);
        }

        public override Transform Clone()
        {
            // Cloning rebuilds the matrix from Angle and copies the parent chain.
            return new RotateTransform(Angle, CloneParent());
        }
    }
}
