/*
 * Extension helpers that turn raw integer codes into Direction and IxEventType values, replace NaN
 * or infinite coordinates and sizes with 1, and copy overridden properties from a shared property
 * list onto a widget's style. Each code converter casts its argument through xO6V to int before
 * matching. Unknown codes fall back to Direction.None or IxEventType.Error rather than throwing.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using DAqb;
using eI6b;
using jO6I;
using Size2D = global::Geometry.Size2D;
using tA1v;
using Utilities.Numerics;
using UO8i;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XA19;

namespace zyf6
{
    public static partial class dyfR
    {
        internal static Direction oyfP(this object value)
        {
            int code = (int)(xO6V)value;
            // Only codes 1 to 4 map to a direction. Any other code, including 0, falls through to
            // Direction.None.
            switch (code)
            {
                case 1:
                    return Direction.Up;
                case 2:
                    return Direction.Down;
                case 3:
                    return Direction.Right;
                case 4:
                    return Direction.Left;
            }

            return Direction.None;
        }

        internal static IxEventType uyf5(this object value)
        {
            int code = (int)(xO6V)value;
            // Codes 3 and 5 both return OnSelectionChange, so converting back cannot tell them
            // apart. Any code outside 0 to 18 returns Error.
            switch (code)
            {
                case 0:
                    return IxEventType.OnClick;
                case 1:
                    return IxEventType.OnMouseOver;
                case 2:
                    return IxEventType.OnMouseOut;
                case 3:
                    return IxEventType.OnSelectionChange;
                case 4:
                    return IxEventType.OnLoad;
                case 5:
                    return IxEventType.OnSelectionChange;
                case 6:
                    return IxEventType.OnKeyUp;
                case 7:
                    return IxEventType.Raised;
                case 8:
                    return IxEventType.OnFocus;
                case 9:
                    return IxEventType.OnLostFocus;
                case 10:
                    return IxEventType.OnDragStart;
                case 11:
                    return IxEventType.OnDrag;
                case 12:
                    return IxEventType.OnDragDrop;
                case 13:
                    return IxEventType.OnMove;
                case 14:
                    return IxEventType.OnShow;
                case 15:
                    return IxEventType.OnHide;
                case 16:
                    return IxEventType.OnPanelStateChange;
                case 17:
                    return IxEventType.OnSwipeLeft;
                case 18:
                    return IxEventType.OnSwipeRight;
            }

            return IxEventType.Error;
        }

        /// <summary>
        /// Each coordinate is checked on its own, so a point (NaN, 2.5) comes back as (1, 2.5).
        /// </summary>
        private static dAPE uyf8(dAPE point)
        {
            if (NumericExtensions.IsNaNOrInfinity(point.X))
            {
                point.X = 1d;
            }

            if (NumericExtensions.IsNaNOrInfinity(point.Y))
            {
                point.Y = 1d;
            }

            return point;
        }

        private static Size2D cyf2(Size2D size)
        {
            if (NumericExtensions.IsNaNOrInfinity(size.Width))
            {
                size.Width = 1d;
            }

            if (NumericExtensions.IsNaNOrInfinity(size.Height))
            {
                size.Height = 1d;
            }

            // The NaN or infinity replacement runs before Max with Size2D.One. For example, an
            // infinite width first becomes 1 and only then takes part in that comparison.
            return size.Max(Size2D.One);
        }

        /// <summary>
        /// Applies a property from the Props list of rAqj.zALE() through LO4h only when it is
        /// Overridden there and the widget's style entry of the same name is not. Entries already
        /// overridden in the style are left alone.
        /// </summary>
        internal static void gyfp(this object widget)
        {
            zO8b style = ((FI6j)widget).MyStyle;
            IEnumerator<lA1f> enumerator = rAqj.zALE().Props.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    lA1f property = enumerator.Current;
                    if (property.Overridden && !eA1s.Overridden(style[property.Name]))
                    {
                        style.LO4h(property, true, null);
                    }
                }
            }
            finally
            {
                // Disposing in finally releases the enumerator even if LO4h throws partway through
                // the loop.
                if (enumerator != null)
                {
                    ((IDisposable)enumerator).Dispose();
                }
            }
        }

        /// <summary>
        /// Nothing assigns this field, so ksPF returns true unless it is set elsewhere.
        /// </summary>
        static object CsPL;

        internal static bool ksPF()
        {
            return CsPL == null;
        }
    }
}
