using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace fnN
{
	/// <summary>
	/// Values attached to elements under pnc.hno keys (grid row/column, edit text, ...): kept beside
	/// the element, without the element knowing of them, for as long as the element lives.
	/// </summary>
	public static class xn3
	{
		private static readonly ConditionalWeakTable<object, Dictionary<object, object>> values =
			new ConditionalWeakTable<object, Dictionary<object, object>>();

		/// <summary>Reads the value attached to the element under the key, or the key's default value.</summary>
		public static T AsF1<T>(object element, pnc.hno<T> key)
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
		public static void TsF3<T>(object element, pnc.hno<T> key, T value)
		{
			Dictionary<object, object> store = values.GetValue(element, delegate (object e) { return new Dictionary<object, object>(); });
			lock (store)
			{
				store[key] = value;
			}
		}

		/// <summary>The controls that are visible, in their order.</summary>
		public static IEnumerable<GnV.JnP> Visible(this IEnumerable<GnV.JnP> controls)
		{
			return controls.Where(control => control.Visible);
		}

		/// <summary>The topmost visible control whose bounds contain the point, or null.</summary>
		public static GnV.JnP hsFK(this IEnumerable<GnV.JnP> controls, global::Geometry.Vector2D point)
		{
			return controls.Visible().Reverse().FirstOrDefault(control => control.Bounds.Contains(point));
		}

		/// <summary>All descendants of the control, depth first, each before its own children.</summary>
		public static IEnumerable<GnV.JnP> RsFE(object control)
		{
			foreach (GnV.JnP child in ((GnV.JnP)control).rs7e())
			{
				yield return child;
				foreach (GnV.JnP descendant in RsFE(child))
					yield return descendant;
			}
		}

		/// <summary>
		/// Paints the visible controls that meet the clip, each with the origin moved to its
		/// location and the clip moved into its coordinates.
		/// </summary>
		public static void OsFb(IEnumerable<GnV.JnP> controls, Ix7j.jx7C graphics, gxqi.Qxqy clip)
		{
			foreach (GnV.JnP control in controls.Where(child => child.Visible && clip.MChw(child.Bounds)))
			{
				using (exQj.dxQC.km68(graphics, control.Location, double.NaN, double.NaN))
					control.DoPaint(new rvy.pvb(graphics, clip - control.Location));
			}
		}

		/// <summary>
		/// True when the point (in screen coordinates) lies in the screen bounds of one of the
		/// hosted controls: the control's own rectangle, its size scaled by the host's factor and
		/// its corner moved to the screen; for a sub-menu the bounds are moved up by their height.
		/// Controls without a host never count. Build A's Prototype.Library.Core.ControlExtensions.ContainsPoint.
		/// </summary>
		public static bool rsFD(this IEnumerable<GnV.JnP> controls, global::Geometry.Vector2D point, bool subMenu)
		{
			foreach (GnV.JnP control in controls)
			{
				gxqi.Qxqy bounds = control.ClientRectangle;
				if (control.Host != null)
				{
					bounds.Size = bounds.Size * AppRuntime.AppHost.Services.QClr(control.Host);
					global::Geometry.Vector2D location = control.PointToScreen(bounds.Location);
					if (subMenu)
						location = location - new global::Geometry.Vector2D(0.0, bounds.Height);
					bounds.Location = location;
					if (bounds.Contains(point))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The control's drawing state. The flags combine, so a control can be Focused, Captured
		/// and MouseOver at the same time.
		/// </summary>
		public static Quaratia.Platform.ControlState VsF7(object control)
		{
			Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
			if (((GnV.JnP)control).gs8e())
				state |= Quaratia.Platform.ControlState.Focused;
			if (((GnV.JnP)control).csoO())
				state |= Quaratia.Platform.ControlState.Captured;
			if (((GnV.JnP)control).RsoB())
				state |= Quaratia.Platform.ControlState.MouseOver;
			if (!((GnV.JnP)control).IsEffectivelyActive())
				state |= Quaratia.Platform.ControlState.Disabled;
			return state;
		}

		/// <summary>
		/// Invalidates the control when there is one; a null control (a row index past either end
		/// of a list) is skipped.
		/// </summary>
		public static void RsFZ(object control, bool recursive, bool update)
		{
			((GnV.JnP)control)?.Invalidate(recursive, update);
		}
	}
}
