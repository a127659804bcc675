namespace Quaratia.Constants
{
	/// <summary>
	/// Event of a page or widget that an interaction can handle. IxEventTypeExtensions groups
	/// the events by ranges of this declared order (mouse, keyboard, text input, swipe, panel,
	/// repeater, page, interactive), so the members of a group stay together; the repeater group
	/// starts at 288, so the later members follow it. Error stands for an event code that could
	/// not be read.
	/// </summary>
	public enum IxEventType
	{
		Error = -1,

		// Mouse (IsMouseEvent: OnClick .. OnMouseUp); OnMouseHover .. OnLongClick are IsInteractive.
		OnClick,
		OnDoubleClick,
		OnContextMenu,
		OnMouseDown,
		OnMouseMove,
		OnMouseUp,
		OnMouseHover,
		OnMouseOver,
		OnMouseOut,
		OnLongClick,

		// Keyboard (Key: OnKeyDown .. OnKeyUp).
		OnKeyDown,
		OnKeyUp,

		// Input fields (IsTextChangeEvent: OnFocus .. OnErrorRemoved).
		OnFocus,
		OnLostFocus,
		OnTextChange,
		OnSelectionChange,
		OnErrorSet,
		OnErrorRemoved,

		// Swipes (IsSwipeEvent: OnSwipeLeft .. OnSwipeDown).
		OnSwipeLeft,
		OnSwipeRight,
		OnSwipeUp,
		OnSwipeDown,

		// Dynamic panels (Panel: OnDragStart .. OnRotate).
		OnDragStart,
		OnDrag,
		OnDragDrop,
		OnPanelStateChange,
		OnRotate,

		// Widget life cycle and selection.
		OnMove,
		OnResize,
		OnShow,
		OnHide,
		OnSelect,
		OnUnselect,
		OnSelectedChange,

		// Repeaters (Repeater: OnLoad .. OnBeforeItemLoad). Screenshot's repeater preview (first
		// commit) asks for events 291 and 289, the before-item-load and item-load events.
		OnLoad = 288,
		OnItemLoad,
		OnItemResize,
		OnBeforeItemLoad,

		// Pages (Page: OnPageLoad .. OnScrollUp).
		OnPageLoad,
		OnAdaptiveViewChange,
		OnScroll,
		OnScrollDown,
		OnScrollUp,

		// A custom event raised by an action (IsViewLoadEvent).
		Raised
	}
}
