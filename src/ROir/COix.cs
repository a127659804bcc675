using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ROir
{
	/// <summary>
	/// Build A's control helpers: values attached to elements under NOib.cOiT keys (edit text, grid
	/// row/column, ...), hit testing, ancestor walks, painting of child controls and the drawing state.
	/// Readable twin: Prototype.Library.Core.ControlExtensions; build C's twin of the store is fnN.xn3.
	/// </summary>
	public static class COix
	{
		private static readonly ConditionalWeakTable<object, Dictionary<object, object>> values =
			new ConditionalWeakTable<object, Dictionary<object, object>>();

		/// <summary>Reads the value attached to the element under the key, or the key's default value.</summary>
		public static T tOiI<T>(object element, NOib.cOiT<T> key)
		{
			Dictionary<object, object> store;
			object value;
			if (element != null && values.TryGetValue(element, out store))
			{
				lock (store)
				{
					// A stored null and a missing entry both fall back to the key's default.
					if (store.TryGetValue(key, out value) && value != null)
					{
						return (T)value;
					}
				}
			}
			return key.DefaultValue;
		}

		/// <summary>Attaches the value to the element under the key (replacing any value stored before).</summary>
		public static void oOiN<T>(object element, NOib.cOiT<T> key, T value)
		{
			Dictionary<object, object> store = values.GetValue(element, delegate (object e) { return new Dictionary<object, object>(); });
			lock (store)
			{
				store[key] = value;
			}
		}

		/// <summary>The controls that are visible, in their order.</summary>
		public static IEnumerable<XOFN.YOFg> Visible(this IEnumerable<XOFN.YOFg> controls)
		{
			return eVaz.mVap.CVkx<XOFN.YOFg>(controls, (LVaf.gVah<XOFN.YOFg, bool>)(control => control.Visible));
		}

		/// <summary>The topmost visible control whose bounds contain the point, or null.</summary>
		public static XOFN.YOFg gOi1(this IEnumerable<XOFN.YOFg> controls, global::Quaratia.Geometry.Vector2D point)
		{
			return eVaz.mVap.vV7G<XOFN.YOFg>(eVaz.mVap.JVRQ<XOFN.YOFg>(controls.Visible()), (pVaY.jVai<XOFN.YOFg>)(child => child.GO90().Contains(point)));
		}

		/// <summary>The deepest control under the point, starting from the topmost child that contains it.</summary>
		public static XOFN.YOFg iOiU(this IEnumerable<XOFN.YOFg> controls, global::Quaratia.Geometry.Vector2D point)
		{
			return DeepHitTest(controls.gOi1(point), point);
		}

		private static XOFN.YOFg DeepHitTest(object control, global::Quaratia.Geometry.Vector2D point)
		{
			if (control == null)
				return null;
			XOFN.YOFg yofg = (XOFN.YOFg)control;
			// Each level moves the point into its own coordinates before looking at its children.
			point -= yofg.Location;
			XOFN.YOFg hit = DeepHitTest(yofg.xFxX(ref point), point);
			if (hit != null)
				return hit;
			return yofg;
		}

		/// <summary>All descendants of the control, depth first, each before its own children.</summary>
		public static IEnumerable<XOFN.YOFg> iOiA(this object control)
		{
			foreach (XOFN.YOFg child in ((XOFN.YOFg)control).mOsB())
			{
				yield return child;
				foreach (XOFN.YOFg descendant in child.iOiA())
					yield return descendant;
			}
		}

		/// <summary>The control, then its parents (and hosting controls) up to the top.</summary>
		public static IEnumerable<XOFN.YOFg> OOiM(this object control)
		{
			return control.COiq(null, true);
		}

		/// <summary>
		/// The control, then its parents, stopping before the given ancestor (never yielded). A parent
		/// is followed first; the host's control only from an element without a parent, and only
		/// when hosts are included (once crossed, hosts are always included).
		/// </summary>
		public static IEnumerable<XOFN.YOFg> COiq(this object control, XOFN.YOFg ancestor = null, bool includeHosts = true)
		{
			XOFN.YOFg current = (XOFN.YOFg)control;
			if (current == null || (object)current == (object)ancestor)
				yield break;
			yield return current;
			if (current.vO9I() != null)
			{
				foreach (XOFN.YOFg parent in current.vO9I().COiq(ancestor, includeHosts))
					yield return parent;
				yield break;
			}
			if (!includeHosts)
				yield break;
			if (current.Host?.OwnerControl == null)
				yield break;
			foreach (XOFN.YOFg hostControl in current.Host.OwnerControl.COiq(ancestor, true))
				yield return hostControl;
		}

		/// <summary>Paints the visible controls that meet the clip, each with the origin moved to its Location.</summary>
		public static void gOis(this IEnumerable<XOFN.YOFg> controls, object graphics, global::Geometry.Rect clipRect)
		{
			foreach (XOFN.YOFg control in controls.Where<XOFN.YOFg>(child => child.Visible && clipRect.HFcI(child.GO90())))
			{
				using (eAZd.PAZt.iAZm(graphics, control.Location, double.NaN, double.NaN))
					control.bOFC(new f1JK.i1Ju((xAkU.PAk1)graphics, clipRect - control.Location));
			}
		}

		/// <summary>
		/// True when the point lies in the screen bounds of one of the hosted controls (size scaled by
		/// the host factor; for a sub-menu the bounds are moved up by their height).
		/// </summary>
		public static bool dOi9(this IEnumerable<XOFN.YOFg> controls, global::Quaratia.Geometry.Vector2D point, bool subMenu)
		{
			foreach (XOFN.YOFg yofg in controls)
			{
				global::Geometry.Rect a = yofg.wO9U();
				if (yofg.Host != null)
				{
					double num = B12G.C123.O127().rLpY(yofg.Host);
					a.Size = a.Size * num;
					global::Quaratia.Geometry.Vector2D location;
					if (!subMenu)
						location = yofg.uOFt(a.Location);
					else
						location = yofg.uOFt(a.Location) - new global::Quaratia.Geometry.Vector2D(0.0, a.Height);
					a.Location = location;
					if (a.Contains(point))
						return true;
				}
			}
			return false;
		}

		/// <summary>The control's drawing state; the flags combine (Focused, Captured and MouseOver at once).</summary>
		public static Quaratia.Platform.ControlState oOiH(object control)
		{
			Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
			if (((XOFN.YOFg)control).tOHB())
				controlState |= Quaratia.Platform.ControlState.Focused;
			if (((XOFN.YOFg)control).kOsP())
				controlState |= Quaratia.Platform.ControlState.Captured;
			if (((XOFN.YOFg)control).YOs7())
				controlState |= Quaratia.Platform.ControlState.MouseOver;
			if (!((XOFN.YOFg)control).CO95())
				controlState |= Quaratia.Platform.ControlState.Disabled;
			return controlState;
		}
	}
}
