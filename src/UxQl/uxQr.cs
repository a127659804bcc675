/*
 * Provides a VxQ1 shape whose constructors only forward to the base, and whose outline is a fixed
 * set of Bezier points mapped into the bounds passed to XCxi.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaratia.Platform.Drawing;
using UxuM = global::Quaratia.SizeD;
using CxA6;
using kxQI;
using LxAn;
using vxqL = global::Geometry.Vector2D;
using wxDc;
using txaS = SxaK.txaS;

namespace UxQl
{
	public class uxQr : VxQ1
	{
		public uxQr(gxqi.Qxqy bounds, double strokeWidth, txaS stroke, double[] dashes, txaS fill, FillRuleSvg fillRule) : base(bounds, strokeWidth, stroke, dashes, fill, fillRule)
		{
		}

		/// <summary>
		/// Leaves strokeWidth as NaN and stroke, dashes and fill as null unless given, and always
		/// uses an Unspecified fill rule.
		/// </summary>
		public uxQr(vxqL location, UxuM size, double strokeWidth = double.NaN, txaS stroke = null, double[] dashes = null, txaS fill = null) : base(location, size, strokeWidth, stroke, dashes, fill, FillRuleSvg.Unspecified)
		{
		}

		public uxQr(vxqL location, double strokeWidth) : base(location, strokeWidth)
		{
		}

        public uxQr(double strokeWidth) : base(strokeWidth)
        {
        }

        public override string ToString()
        {
            // Uses the invariant culture so the numbers in Geometry format the same way under any
            // locale.
            return string.Format(CultureInfo.InvariantCulture, FxDB.bJku(442770), this.Geometry);
        }

        protected override IEnumerable<lxAZ> XCxi(gxqi.Qxqy bounds)
        {
            // VxQ1.tmXX calls this with bounds already grown for the stroke; RChr turns those
            // bounds into a matrix applied to every point from lxAZ.vmDL(xxAf.ImUh).
            var matrix = bounds.RChr();
            return from axBezierPoint in lxAZ.vmDL(xxAf.ImUh)
                select axBezierPoint.PmDp(point=>matrix*point);
        }
	}
}
