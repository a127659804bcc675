namespace PiS
{
    using Quaratia;
    using Quaratia.Constants;
    using qih;

    /// <summary>
    /// Groups IxEventType values by checking whether they fall in a contiguous range of the enum.
    /// This depends on the declaration order of IxEventType, so any new member must be placed
    /// inside the range it belongs to.
    /// </summary>
    public static class EventTypeExtensions
    {
        #region Public Methods

        /// <summary>
        /// Checks if the type lies between OnClick and OnMouseUp.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsClickEvent(this IxEventType a)
        {
            // Both ends are inclusive, so OnClick and OnMouseUp themselves count as click events.
            return a.IsBetween(IxEventType.OnClick, IxEventType.OnMouseUp);
        }

        /// <summary>
        /// Checks if the given event type is a keyboard event
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool Key(this IxEventType e) =>
            e.IsBetween(IxEventType.OnKeyDown, IxEventType.OnKeyUp);

        /// <summary>
        /// Checks if the type lies between OnFocus and OnErrorRemoved.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsFieldEvent(this IxEventType a)
        {
            return a.IsBetween(IxEventType.OnFocus, IxEventType.OnErrorRemoved);
        }

        /// <summary>
        /// Checks if the type lies between OnSwipeLeft and OnSwipeDown.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsSwipeEvent(this IxEventType a)
        {
            return a.IsBetween(IxEventType.OnSwipeLeft, IxEventType.OnSwipeDown);
        }

        /// <summary>
        /// True for the inclusive range from OnDragStart to OnRotate.
        /// </summary>
        public static bool Panel(this IxEventType e) =>
            e.IsBetween(IxEventType.OnDragStart, IxEventType.OnRotate);

        /// <summary>
        /// True for the inclusive range from OnLoad to OnBeforeItemLoad, so OnBeforeItemLoad is
        /// also a repeater event.
        /// </summary>
        public static bool Repeater(this IxEventType e) =>
            e.IsBetween(IxEventType.OnLoad, IxEventType.OnBeforeItemLoad);

        /// <summary>
        /// Checks if the type is Raised.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsRaised(this IxEventType a)
        {
            // A single value, not a range.
            return a == IxEventType.Raised;
        }

        /// <summary>
        /// Checks if the type lies between OnPageLoad and OnScrollUp.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool Page(this IxEventType e) =>
            e.IsBetween(IxEventType.OnPageLoad, IxEventType.OnScrollUp);

        /// <summary>
        /// True for the inclusive range from OnMouseHover to OnLongClick. This may overlap the
        /// click range, depending on the enum order.
        /// </summary>
        public static bool IsHoverEvent(this IxEventType a) =>
            a.IsBetween(IxEventType.OnMouseHover, IxEventType.OnLongClick);

        /// <summary>
        /// Inclusive on both ends; if b is greater than c, nothing matches.
        /// </summary>
        private static bool IsBetween(this IxEventType a, IxEventType b, IxEventType c) =>
            b <= a && a <= c;

        /// <summary>
        /// An exact match; this value also falls inside the Repeater range.
        /// </summary>
        public static bool IsBeforeItemLoad(this IxEventType a)
        {
            return a == IxEventType.OnBeforeItemLoad;
        }

        #endregion
    }
}
