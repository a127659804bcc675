/*
 * Extension methods that turn loosely typed object values into enum and geometry types. Integer
 * codes become Direction or IxEventType values, and location and size data read through LxHj get
 * unusable components replaced by 1. A style also gets each property that LxHj.QmGF() marks as
 * overridden but that the style does not yet report as overridden. The conversions rely on casts,
 * so an argument of the wrong runtime type makes the cast throw InvalidCastException.
 */
namespace pBX
{
    using DalvoBex;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using UxuM = global::Quaratia.SizeD;
    using Jxxn;
    using QxsL;
    using vxqL = global::Geometry.Vector2D;
    using YJv;
    using Shared.Numerics;

    public static class ConversionExtensions
    {
        /// <summary>
        /// Unboxes the value as kxsj and switches on its integer code: 1 to 4 give Up, Down, Right
        /// and Left; 0 and every other code give None.
        /// </summary>
        internal static Direction ToDirection(this object value)
        {
            switch ((int)(kxsj)value)
            {
                case 1:
                    return Direction.Up;
                case 2:
                    return Direction.Down;
                case 3:
                    return Direction.Right;
                case 4:
                    return Direction.Left;
                default:
                    return Direction.None;
            }
        }

        /// <summary>
        /// Codes 0 to 18 map to event types, with 3 and 5 both giving OnSelectionChange; a code
        /// outside that range, such as 19 or -1, gives Error.
        /// </summary>
        internal static IxEventType ToEventType(this object value)
        {
            switch ((int)(kxsj)value)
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
                default:
                    return IxEventType.Error;
            }
        }

        /// <summary>
        /// The location stored in an object's data (its X and Y entries), with any unusable
        /// component set to 1.
        /// </summary>
        internal static vxqL x0FT(this object value)
        {
            // Each axis is checked separately, so a location of (flagged, 40) comes back as (1,
            // 40).
            return WithDefaultComponents(LxHj.GmGy(value));
        }

        /// <summary>
        /// The size stored in an object's data (its Width and Height entries), at least 1 by 1.
        /// </summary>
        internal static UxuM n0Fv(this object value)
        {
            return NormalizeSize(LxHj.gmG0(value));
        }

        /// <summary>
        /// Replaces each component the NumberExtensions.IsNaNOrInfinity check flags with 1, checking X and Y separately. A
        /// scale of (0.5, flagged) becomes (0.5, 1).
        /// </summary>
        private static vxqL WithDefaultComponents(vxqL scale)
        {
            if (NumberExtensions.IsNaNOrInfinity(scale.X))
            {
                scale.X = 1d;
            }
            if (NumberExtensions.IsNaNOrInfinity(scale.Y))
            {
                scale.Y = 1d;
            }
            return scale;
        }

        /// <summary>
        /// Width and height are defaulted to 1 on their own before xWJ6 combines the result with
        /// UxuM.One, so xWJ6 never receives a flagged component.
        /// </summary>
        private static UxuM NormalizeSize(UxuM size)
        {
            if (NumberExtensions.IsNaNOrInfinity(size.Width))
            {
                size.Width = 1d;
            }
            if (NumberExtensions.IsNaNOrInfinity(size.Height))
            {
                size.Height = 1d;
            }
            // Flagged values are already 1 here, so Max only has to lift finite components below
            // 1; a width of 0.5 with a flagged height ends as 1 by 1.
            return size.Max(UxuM.One);
        }

        /// <summary>
        /// Casts value to oJ2 and walks every property in LxHj.QmGF().Props. A property that is
        /// marked Overridden there, and whose entry in the object's style nxxf.Overridden does not
        /// already report as overridden, is passed to style.OmWp with true; every other property is
        /// skipped.
        /// </summary>
        internal static void ApplyOverriddenProperties(this object value)
        {
            var style = ((oJ2)value).MyStyle;
            foreach (var property in LxHj.QmGF().Props)
            {
                if (property.Overridden && !nxxf.Overridden(style[property.Name]))
                {
                    style.OmWp(property, true, null);
                }
            }
        }
    }
}
