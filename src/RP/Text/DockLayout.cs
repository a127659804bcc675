/*
 * Places items inside a rectangle according to their dock style, in enumeration order. Each Left,
 * Right, Top or Bottom item is cut from an edge of the remaining free area, so earlier items claim
 * space first. The caller supplies accessors for an item's current bounds and dock style, plus a
 * callback that receives the computed bounds. Only the width or height of the current bounds is
 * read.
 */
namespace RP.Text
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public static class DockLayout
    {
		public static void Arrange<TItem>(global::Geometry.Size2D fullArea, IEnumerable<TItem> items, Func<TItem, global::Geometry.Rect> getBounds, Func<TItem, Quaratia.Platform.DockStyle> getDockStyle, Action<TItem, global::Geometry.Rect> saveBounds)
		{
			// r is the area still free; every Left, Right, Top or Bottom item shrinks it. Styles
			// other than the five handled below get no saveBounds call.
			var r = fullArea.ToRect();
			foreach (var component in items)
			{
				var b = getBounds(component);
				var style = getDockStyle(component);

				if (style == Quaratia.Platform.DockStyle.Left || style == Quaratia.Platform.DockStyle.Right)
				{
					var size = new global::Geometry.Size2D(b.Width, r.Height);
					global::Quaratia.Geometry.Vector2D loc;
					if (style == Quaratia.Platform.DockStyle.Left)
					{
						loc = new global::Quaratia.Geometry.Vector2D(r.X, r.Y);
						// For example, a 100x50 area with a Left item 20 wide gives that item
						// (0,0,20,50) and leaves (20,0,80,50). A Top item 10 high that follows
						// then gets (20,0,80,10).
						r = new global::Geometry.Rect(r.X + size.Width, r.Y, r.Width - size.Width, r.Height);
					}
					else
					{
						loc = new global::Quaratia.Geometry.Vector2D(r.X + r.Width - size.Width, r.Y);
						r = new global::Geometry.Rect(r.X, r.Y, r.Width - size.Width, r.Height);
					}

					var bounds = new global::Geometry.Rect(loc.X, loc.Y, size.Width, size.Height);
					saveBounds(component, bounds);
				}
				else if (style == Quaratia.Platform.DockStyle.Top || style == Quaratia.Platform.DockStyle.Bottom)
				{
					var size = new global::Geometry.Size2D(r.Width, b.Height);
					global::Quaratia.Geometry.Vector2D loc;
					if (style == Quaratia.Platform.DockStyle.Top)
					{
						loc = new global::Quaratia.Geometry.Vector2D(r.X, r.Y);
						r = new global::Geometry.Rect(r.X, r.Y + size.Height, r.Width, r.Height - size.Height);
					}
					else
					{
						loc = new global::Quaratia.Geometry.Vector2D(r.X, r.Y + r.Height - size.Height);
						r = new global::Geometry.Rect(r.X, r.Y, r.Width, r.Height - size.Height);
					}

					var bounds = new global::Geometry.Rect(loc.X, loc.Y, size.Width, size.Height);
					saveBounds(component, bounds);
				}
				else if (style == Quaratia.Platform.DockStyle.Fill)
				{
					// Fill takes the whole remaining area without shrinking it, so several Fill
					// items all receive the same rectangle.
					saveBounds(component, r);
				}
			}
		}
	}
}
