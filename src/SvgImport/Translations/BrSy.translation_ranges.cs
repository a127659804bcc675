/*
 * Shifts points by a fixed offset, stored in Offset and mirrored into LocalMatrix through
 * NU7.LU5.b2c0 with the same X and Y. The two-double constructor forwards to the offset form.
 * Apply adds Offset, so offset (10, -2) maps (1, 1) to (11, -1).
 */
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Numerics;
using System.ServiceModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SvgImport.Transforms;

namespace SvgImport.Translations
{
    public class TranslateTransform : Transform
    {
        public irxv.srxh Offset;

        /// <summary>
        /// Width becomes the X shift and Height the Y shift, so size (3, 4) gives Offset (3, 4).
        /// </summary>
        public TranslateTransform(xrnm.wrnp size, Transform parent = null)
            : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            Offset = new irxv.srxh(size.Width, size.Height);
            LocalMatrix = NU7.LU5.b2c0(size.Width, size.Height);
        }

        public TranslateTransform(double x, double y, Transform parent = null)
            : this(new irxv.srxh(x, y), parent)
        {
        }

        public TranslateTransform(irxv.srxh offset, Transform parent = null)
            : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            Offset = offset;
            LocalMatrix = NU7.LU5.b2c0(offset.X, offset.Y);
        }

        protected override string Describe()
        {
            return string.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(534172), Offset.X, Offset.Y);
        }

        public override irxv.srxh Apply(irxv.srxh point)
        {
            return point + Offset;
        }

        public override Transform Clone()
        {
            return new TranslateTransform(Offset, CloneParent());
        }

        /// <summary>
        /// Static and independent of any instance: the offset's Icjl() text is placed between two
        /// looked-up strings.
        /// </summary>
        public static string FormatTranslation(irxv.srxh offset)
        {
            return fraD.xraI.qESJ(534214) + offset.Icjl() + fraD.xraI.qESJ(22070);
        }
    }
}
