/*
 * Static helpers that build a text layout for a widget passed as object, which is cast to FI6j.
 */
using System;
using eI6b;
using pA5n = global::Geometry.Rect;

namespace wI0
{
	internal abstract class TextLayoutHelper
	{
		public static EAkj.xAkT LayoutText(object widget)
		{
			global::Geometry.Rect bounds = ((eI6b.FI6j)widget).BoundingRect;
			global::Geometry.Size2D size = bounds.Size;
			// Rounds the bounding size to whole units and adds one, so 10.4 by 20.6 becomes 11 by
			// 22.
			global::Geometry.Size2D layoutSize = size.Round(0, MidpointRounding.AwayFromZero) + 1.0;
			EAkj.xAkT layout = B12G.C123.D1px().QFND(layoutSize, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out xAkU.PAk1 geometry, false, true);
			// Shifts the geometry by the negated location so the widget renders in its own
			// coordinates.
			geometry.jFgP(-((eI6b.FI6j)widget).Location.X, -((eI6b.FI6j)widget).Location.Y);
			((eI6b.FI6j)widget).KLZy(new cyNs.RenderContext(geometry, false, false, null));
			// Geometry is disposed once rendering is done; only the layout is returned.
			geometry.Dispose();
			return layout;
		}

		public static EAkj.xAkT GetTextLayout(object widget, System.Boolean option)
		{
			return ((eI6b.FI6j)widget).OI4z().CICw((eI6b.FI6j)widget, option);
		}
	}
}
