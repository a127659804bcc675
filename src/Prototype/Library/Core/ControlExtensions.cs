/*
 * Extension helpers for YOFg controls cover typed property storage with a per-key default, hit
 * testing, lazy tree walks, invalidation, painting and state flags. Hit testing starts with
 * ChildAt on a sibling list and then descends through DeepHitTest. Each level subtracts the
 * control's Location, so coordinates become local before going deeper. Painting shifts the clip
 * rectangle by Location in the same way. Upward walks follow vO9I and, only where that is null,
 * cross into Host.OwnerControl.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prototype.Library.Core
{
    public static class ControlExtensions
    {
        public static void SetValue<TValue>(this object control, PropertyKey<TValue> key, TValue value)
        {
            ((XOFN.YOFg)control).jObz[(object)key] = value;
        }
        public static TValue GetValue<TValue>(this object control, PropertyKey<TValue> key)
        {
            // If the store yields null, key.DefaultValue is returned instead, so a stored null
            // reads back as the key's default.
            object val = ((XOFN.YOFg)control).jObz[(object)key];
            if ((object)val == null)
                val = (object)key.DefaultValue;
            return (TValue)val;
        }

        public static IEnumerable<XOFN.YOFg> Visible(this IEnumerable<XOFN.YOFg> controls)
        {
            return eVaz.mVap.CVkx<XOFN.YOFg>(controls, (LVaf.gVah<XOFN.YOFg, bool>)(control => control.Visible));
        }

        public static XOFN.YOFg ChildAt(this IEnumerable<XOFN.YOFg> controls, global::Quaratia.Geometry.Vector2D point)
        {
            // Only visible children are tested, by whether their GO90 rectangle contains the
            // point, so the point must be in the same coordinates as the children's rectangles.
            return eVaz.mVap.vV7G<XOFN.YOFg>(eVaz.mVap.JVRQ<XOFN.YOFg>(controls.Visible()), (pVaY.jVai<XOFN.YOFg>)(child => child.GO90().Contains(point)));
        }

        public static XOFN.YOFg DeepChildAt(this IEnumerable<XOFN.YOFg> controls, global::Quaratia.Geometry.Vector2D point)
        {
            return controls.ChildAt(point).DeepHitTest(point);
        }

        /// <summary>
        /// Returns the deepest control reached, or the control itself when nothing below it is hit;
        /// a null control returns null, which ends the recursion.
        /// </summary>
        public static XOFN.YOFg DeepHitTest(this object control, global::Quaratia.Geometry.Vector2D point)
        {
            if (control == null)
                return (XOFN.YOFg)null;
            XOFN.YOFg yofg = (XOFN.YOFg)control;
            // This moves the point into local coordinates: a point of (50,30) on a control at
            // Location (10,10) becomes (40,20). xFxX may then change it further through ref before
            // the next level uses it.
            point -= yofg.Location;
            XOFN.YOFg hit = yofg.xFxX(ref point).DeepHitTest(point);
            if (hit != null)
                return hit;
            return yofg;
        }

        /// <summary>
        /// Lazy depth-first pre-order walk: each child is yielded before its own descendants, and
        /// the control itself is not included.
        /// </summary>
        public static IEnumerable<XOFN.YOFg> Descendants(this object control)
        {
            foreach (XOFN.YOFg child in ((XOFN.YOFg)control).mOsB())
            {
                yield return child;
                foreach (XOFN.YOFg descendant in child.Descendants())
                    yield return descendant;
            }
        }

        public static IEnumerable<XOFN.YOFg> SelfAndAncestors(this object control)
        {
            return control.SelfAndAncestorsUntil((XOFN.YOFg)null, true);
        }

        /// <summary>
        /// The walk stops before yielding ancestor, so ancestor itself is excluded; a null ancestor
        /// walks to the top.
        /// </summary>
        public static IEnumerable<XOFN.YOFg> SelfAndAncestorsUntil(this object control, XOFN.YOFg ancestor = null, bool includeHosts = true)
        {
            XOFN.YOFg current = (XOFN.YOFg)control;
            if (current == null || (object)current == (object)ancestor)
                yield break;
            yield return current;
            // When vO9I is set, only that chain is followed and Host is never consulted at this
            // level.
            if (current.vO9I() != null)
            {
                foreach (XOFN.YOFg parent in current.vO9I().SelfAndAncestorsUntil(ancestor, includeHosts))
                    yield return parent;
                yield break;
            }
            if (!includeHosts)
                yield break;
            if (current.Host?.OwnerControl == null)
                yield break;
            // The host branch always passes includeHosts as true, so later host hops are also
            // taken.
            foreach (XOFN.YOFg hostControl in current.Host.OwnerControl.SelfAndAncestorsUntil(ancestor, true))
                yield return hostControl;
        }

        public static void Arrange(this object control, bool arrangeChildren_ = false, bool arrangeHosts_ = false)
        {
            if (control == null)
                return;
            XOFN.YOFg yofg = (XOFN.YOFg)control;
            // With no Host, nothing happens, and the children are not arranged either.
            if (yofg.Host == null)
                return;
            yofg.Host.InvalidateControl(yofg, arrangeHosts_);
            if (!arrangeChildren_)
                return;
            foreach (XOFN.YOFg child in yofg.mOsB())
                child.COF6(true, false);
        }

        public static void Invalidate(this object control, global::Geometry.Rect value)
        {
            if (control == null)
                return;
            ((XOFN.YOFg)control).Host?.InvalidateBounds(value, (XOFN.YOFg)control);
        }

        public static void Paint(this IEnumerable<XOFN.YOFg> controls, object graphics, global::Geometry.Rect clipRect)
        {
            foreach (XOFN.YOFg control in controls.Where<XOFN.YOFg>(child =>
           {
               if (child.Visible)
                   return clipRect.HFcI(child.GO90());
               return false;
           }))
            {
                // The scope returned by iAZm is disposed after each child paints, and the child
                // receives the clip rectangle shifted by its Location.
                using (eAZd.PAZt.iAZm(graphics, control.Location, double.NaN, double.NaN))
                    control.bOFC(new f1JK.i1Ju((xAkU.PAk1)graphics, clipRect - control.Location));
            }
        }

        public static bool ContainsPoint(this IEnumerable<XOFN.YOFg> controls, global::Quaratia.Geometry.Vector2D point, bool subMenu)
        {
            foreach (XOFN.YOFg yofg in controls)
            {
                global::Geometry.Rect a = yofg.wO9U();
                // Controls without a Host are skipped, so they can never match.
                if (yofg.Host != null)
                {
                    double num = B12G.C123.O127().rLpY(yofg.Host);
                    // The size is scaled before Height is read, so a height of 20 at scale 1.5
                    // becomes 30. In submenu mode the location is then moved by 30 on the y axis.
                    a.Size = a.Size * num;
                    global::Quaratia.Geometry.Vector2D xapwdape;
                    if (!subMenu)
                        xapwdape = yofg.uOFt(a.Location);
                    else
                        xapwdape = yofg.uOFt(a.Location) - new global::Quaratia.Geometry.Vector2D(0.0, a.Height);
                    a.Location = xapwdape;
                    if (a.Contains(point))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Flags are combined with OR. A focused control under the mouse gives Focused|MouseOver,
        /// and Disabled is added whenever CO95 returns false.
        /// </summary>
        public static Quaratia.Platform.ControlState GetState(object control)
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
