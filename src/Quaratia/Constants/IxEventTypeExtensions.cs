namespace Quaratia.Constants
{
	/// <summary>
	/// Each test is a range over IxEventType's declared order. Inserting or reordering members
	/// changes which group an event falls in.
	/// </summary>
	public static class IxEventTypeExtensions
	{
        /// <summary>
        /// <para>
        /// Basic mouse event types.
        /// </para>
        /// </summary>
		public static bool IsMouseEvent(this IxEventType a)
		{
			// Includes both OnClick and OnMouseUp and every member declared between them.
			return a >= IxEventType.OnClick && a <= IxEventType.OnMouseUp;
		}

        /// <summary>
        /// <para>
        /// Basic keyboard event types.
        /// </para>
        /// </summary>
		public static bool Key(this IxEventType e)
		{
			return e >= IxEventType.OnKeyDown && e <= IxEventType.OnKeyUp;
		}

        /// <summary>
        /// <para>
        /// Widget events occurring when text inside an input widget changes, and its errors.
        /// </para>
        /// </summary>
		public static bool IsTextChangeEvent(this IxEventType a)
		{
			return a >= IxEventType.OnFocus && a <= IxEventType.OnErrorRemoved;
		}

        /// <summary>
        /// <para>
        /// Mobile events.
        /// </para>
        /// </summary>
		public static bool IsSwipeEvent(this IxEventType a)
		{
			return a >= IxEventType.OnSwipeLeft && a <= IxEventType.OnSwipeDown;
		}

        /// <summary>
        /// <para>
        /// Dynamic panel events.
        /// </para>
        /// </summary>
		public static bool Panel(this IxEventType e)
		{
            return e >= IxEventType.OnDragStart && e <= IxEventType.OnRotate;
		}

        /// <summary>
        /// <para>
        /// Repeater events.
        /// </para>
        /// </summary>
        public static bool Repeater(this IxEventType e)
        {
            // The range ends at OnBeforeItemLoad, so that event counts as a repeater event and
            // also matches IsBeforeItemLoadEvent.
            return e >= IxEventType.OnLoad && e <= IxEventType.OnBeforeItemLoad;
        }
        
        /// <summary>
        /// Only Raised matches. No range is involved, so members added nearby never join this
        /// group.
        /// </summary>
        public static bool IsViewLoadEvent(this IxEventType a)
		{
			return a == IxEventType.Raised;
		}

        public static bool Page(this IxEventType e)
        {
            return e >= IxEventType.OnPageLoad && e <= IxEventType.OnScrollUp;
        }

        /// <summary>
        /// This range can overlap the other groups, so one event may be both interactive and, for
        /// example, a mouse event.
        /// </summary>
        public static bool IsInteractive(this IxEventType a)
		{
			return a >= IxEventType.OnMouseHover && a <= IxEventType.OnLongClick;
		} 

        public static bool IsBeforeItemLoadEvent(this IxEventType a)
        {
            return a == IxEventType.OnBeforeItemLoad;
        }
    }
}
