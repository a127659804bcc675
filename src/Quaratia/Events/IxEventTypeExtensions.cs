/*
 * Sorts IxEventType values into groups such as mouse, key, focus/validation, swipe, panel,
 * repeater, page and hover/long-click. Each group is an inclusive range over the enum's underlying
 * order, so a group holds exactly the members declared between its two bounds. Adding or
 * reordering enum members can silently move values between groups.
 */
using Quaratia.Constants;

namespace Quaratia.Events
{
    public static class IxEventTypeExtensions
    {
        public static bool IsMouse(this IxEventType a)
        {
            return a.IsBetween(IxEventType.OnClick, IxEventType.OnMouseUp);
        }

        public static bool Key(this IxEventType e)
        {
            return e.IsBetween(IxEventType.OnKeyDown, IxEventType.OnKeyUp);
        }

        public static bool IsFocusOrValidation(this IxEventType a)
        {
            return a.IsBetween(IxEventType.OnFocus, IxEventType.OnErrorRemoved);
        }

        public static bool IsSwipe(this IxEventType a)
        {
            return a.IsBetween(IxEventType.OnSwipeLeft, IxEventType.OnSwipeDown);
        }

        public static bool Panel(this IxEventType e)
        {
            return e.IsBetween(IxEventType.OnDragStart, IxEventType.OnRotate);
        }

        public static bool Repeater(this IxEventType e)
        {
            // The repeater range ends at OnBeforeItemLoad, so that value counts as a repeater
            // event and also matches IsBeforeItemLoad.
            return e.IsBetween(IxEventType.OnLoad, IxEventType.OnBeforeItemLoad);
        }

        public static bool IsRaised(this IxEventType a)
        {
            return a == IxEventType.Raised;
        }

        public static bool Page(this IxEventType e)
        {
            return e.IsBetween(IxEventType.OnPageLoad, IxEventType.OnScrollUp);
        }

        public static bool IsHoverOrLongClick(this IxEventType a)
        {
            return a.IsBetween(IxEventType.OnMouseHover, IxEventType.OnLongClick);
        }

        /// <summary>
        /// The test includes both ends: start &lt;= a &lt;= end. If start is greater than end, it
        /// is false for every value.
        /// </summary>
        private static bool IsBetween(this IxEventType a, IxEventType start, IxEventType end)
        {
            if (a < start)
            {
                return false;
            }
            return a <= end;
        }

        public static bool IsBeforeItemLoad(this IxEventType a)
        {
            return a == IxEventType.OnBeforeItemLoad;
        }
    }
}
