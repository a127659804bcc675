/*
 * Extension helpers for controls of type Qw3.kwG, each casting its object argument to that type
 * before use. Properties are read and written through the control's dYfV table. The control tree
 * is walked downward recursively and upward through parents, then through the host's control when
 * a control has no parent. Removal and invalidation go to the host, and painting visits the
 * visible children that pass a clip test, each in its own coordinates.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.Platform.Controls
{
    public static class ControlExtensions
    {
        public static void SetProperty<T>(this object control, QwD.Pair<T> property, T value)
        {
            ((Qw3.kwG) control).dYfV[property] = value;
        }

        public static T GetProperty<T>(this object control, QwD.Pair<T> property)
        {
            // A stored null counts as unset, so the default kept in property.Second is returned
            // instead.
            object o = ((Qw3.kwG) control).dYfV[property];
            if (o == null)
                o = property.Second;
            return (T) o;
        }

        public static IEnumerable<Qw3.kwG> Visible(this IEnumerable<Qw3.kwG> controls)
        {
            return FHt.jHD.G2Em(controls, new kHp.VHP<Qw3.kwG, bool>(control => control.Visible));
        }

        public static Qw3.kwG ChildAt(this IEnumerable<Qw3.kwG> controls, irxv.srxh point)
        {
            // Only visible children are considered, and the point is tested against each child's
            // xYLk() result in the caller's coordinate space.
            return FHt.jHD.i2e2(FHt.jHD.B21A(controls.Visible()), new rHg.wHn<Qw3.kwG>(child => child.xYLk().Contains(point)));
        }

        public static Qw3.kwG DeepestChildAt(this IEnumerable<Qw3.kwG> controls, irxv.srxh point)
        {
            // If ChildAt yields null, DeepestAt returns null rather than throwing.
            return controls.ChildAt(point).DeepestAt(point);
        }

        public static Qw3.kwG DeepestAt(this object control, irxv.srxh point)
        {
            if (control == null)
                return null;
            // Converts the point into this control's local coordinates: a point of (50,30) and a
            // Location of (10,10) give (40,20).
            point = point - ((Qw3.kwG) control).Location;
            // vFxH receives the point by ref, so the recursion uses whatever value it leaves
            // there. When nothing deeper is found, this control is the answer.
            return ((Qw3.kwG) control).vFxH(ref point).DeepestAt(point) ?? (Qw3.kwG) control;
        }

        public static IEnumerable<Qw3.kwG> Descendants(this object control)
        {
            // Depth-first pre-order: each child comes before its own descendants, and the walk
            // runs lazily as the caller enumerates.
            foreach (Qw3.kwG child in ((Qw3.kwG) control).FYQI())
            {
                yield return child;
                foreach (Qw3.kwG descendant in child.Descendants())
                    yield return descendant;
            }
        }

        public static IEnumerable<Qw3.kwG> SelfAndAncestors(this object control)
        {
            return control.SelfAndAncestorsUpTo(null, true);
        }

        public static IEnumerable<Qw3.kwG> SelfAndAncestorsUpTo(this object control, Qw3.kwG ancestor = null, bool includeHosts = true)
        {
            Qw3.kwG current = (Qw3.kwG) control;
            // The ancestor bound is exclusive, so it is never yielded. A null ancestor walks to
            // the top.
            if (current == null || current == ancestor)
                yield break;
            yield return current;
            // A parent from xYQN() takes precedence, and the host is consulted only for a control
            // without one.
            if (current.xYQN() != null)
            {
                foreach (Qw3.kwG item in current.xYQN().SelfAndAncestorsUpTo(ancestor, includeHosts))
                    yield return item;
            }
            else if (includeHosts)
            {
                Qw3.kwG hostControl = current.Host?.GYZu();
                if (hostControl != null)
                {
                    // Later levels always pass true, so hosts further up are crossed even if the
                    // caller passed false.
                    foreach (Qw3.kwG item in current.Host.GYZu().SelfAndAncestorsUpTo(ancestor, true))
                        yield return item;
                }
            }
        }

        public static void RemoveFromHost(this object control, bool includeChildren = false, bool option = false)
        {
            iw7.tw5 host = control == null ? null : ((Qw3.kwG) control).Host;
            // A null control or a control without a host leaves nothing to do.
            if (host == null)
                return;
            ((Qw3.kwG) control).Host.FYTc((Qw3.kwG) control, option);
            // Children get WYUT(true, false) only after the control itself is removed and only
            // when includeChildren is set.
            if (!includeChildren)
                return;
            foreach (Qw3.kwG child in ((Qw3.kwG) control).FYQI())
                child.WYUT(true, false);
        }

        public static void InvalidateRect(this object control, DrxM.prxs rect)
        {
            if (control == null)
                return;
            ((Qw3.kwG) control).Host?.QYTI(rect, (Qw3.kwG) control);
        }

        public static void PaintChildren(this IEnumerable<Qw3.kwG> controls, object context, DrxM.prxs clipRect)
        {
            // Only visible controls whose bounds pass the EFWK test against the clip rectangle are
            // painted.
            foreach (Qw3.kwG control in FHt.jHD.G2Em(controls, new kHp.VHP<Qw3.kwG, bool>(control => control.Visible && clipRect.EFWK(control.xYLk()))))
            {
                // The scope from vnvb is disposed after each child paints. The clip rectangle is
                // shifted by the child's Location, so a clip at (100,100) becomes (60,80) for a
                // child at (40,20).
                using (lrVk.hrVA.vnvb(context, control.Location, double.NaN, double.NaN))
                    control.DoPaint(new N7s.v7P((lrbk.FrbA) context, clipRect - control.Location));
            }
        }

        public static bool AnyBoundsContain(this IEnumerable<Qw3.kwG> controls, irxv.srxh point, bool anchorBottom)
        {
            foreach (Qw3.kwG control in controls)
            {
                DrxM.prxs bounds = control.CYQ8();
                // Controls without a host never count as containing the point.
                if (control.Host != null)
                {
                    double scale = B7o.O78.jq5V().JF7w(control.Host);
                    bounds.Size = bounds.Size * scale;
                    irxv.srxh location;
                    if (!anchorBottom)
                        location = control.HYUR(bounds.Location);
                    else
                        location = control.HYUR(bounds.Location) - new irxv.srxh(0.0, bounds.Height);
                    bounds.Location = location;
                    if (bounds.Contains(point))
                        return true;
                }
            }
            return false;
        }

        public static ControlState GetControlState(object control)
        {
            // Each true check adds its flag with OR, so a focused, disabled control gets both
            // flags. With no check true, the result stays Normal.
            ControlState controlState = ControlState.Normal;
            if (((Qw3.kwG) control).CYhI())
                controlState |= ControlState.Focused;
            if (((Qw3.kwG) control).CYQZ())
                controlState |= ControlState.Captured;
            if (((Qw3.kwG) control).FYQh())
                controlState |= ControlState.MouseOver;
            if (((Qw3.kwG) control).yYLP())
                controlState |= ControlState.Disabled;
            return controlState;
        }
    }
}
