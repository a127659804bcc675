/*
 * Gives a window one overridable hook per message kind, each receiving the MessageWindow and its
 * typed message. Messages arrive by ref, so an override can read them or change their fields in
 * place. Derived classes override only the hooks they need and report through the return value
 * whether they dealt with the message.
 */
namespace MelsaVan.Windowing
{
	// Base handler for window messages.  Every handler returns false ("not handled")
	// unless a derived class overrides it.
	public class WindowMessageHandler : MessageHandlerBase
	{
		/// <summary>
		/// Because the message is passed by ref, any change an override makes to it is visible to
		/// the caller once the hook returns.
		/// </summary>
		public virtual bool OnNcCalcSize( MessageWindow window, ref NcCalcSizeMessage message )
		{
			return false;
		}

		/// <summary>
		/// Key down and key up share KeyMessage; system keys arrive separately through OnSysKeyDown
		/// with SysKeyMessage.
		/// </summary>
		public virtual bool OnKeyDown( MessageWindow window, ref KeyMessage message )
		{
			return false;
		}

		public virtual bool OnKeyUp( MessageWindow window, ref KeyMessage message )
		{
			return false;
		}

		/// <summary>
		/// Create, destroy, close, erase-background and non-client-destroy hooks take the untyped
		/// RawMessage rather than a dedicated message type.
		/// </summary>
		public virtual bool OnCreate( MessageWindow window, ref RawMessage message )
		{
			return false;
		}

		public virtual bool OnSize( MessageWindow window, ref SizeMessage message )
		{
			return false;
		}

		public virtual bool OnActivate( MessageWindow window, ref ActivateMessage message )
		{
			return false;
		}

		public virtual bool OnDestroy( MessageWindow window, ref RawMessage message )
		{
			return false;
		}

		public virtual bool OnClose( MessageWindow window, ref RawMessage message )
		{
			return false;
		}

		public virtual bool OnWindowPositionChanged( MessageWindow window, ref WindowPositionMessage message )
		{
			return false;
		}

		public virtual bool OnMove( MessageWindow window, ref MoveMessage message )
		{
			return false;
		}

		public virtual bool OnChar( MessageWindow window, ref CharMessage message )
		{
			return false;
		}

		public virtual bool OnMouseWheel( MessageWindow window, ref MouseWheelMessage message )
		{
			return false;
		}

		public virtual bool OnPaint( MessageWindow window, ref PaintMessage message )
		{
			return false;
		}

		public virtual bool OnSetCursor( MessageWindow window, ref SetCursorMessage message )
		{
			return false;
		}

		public virtual bool OnNcHitTest( MessageWindow window, ref NcHitTestMessage message )
		{
			return false;
		}

		/// <summary>
		/// Button down and button up share MouseButtonMessage, while double clicks come through
		/// OnMouseDoubleClick with their own type.
		/// </summary>
		public virtual bool OnMouseButtonDown( MessageWindow window, ref MouseButtonMessage message )
		{
			return false;
		}

		public virtual bool OnMouseMove( MessageWindow window, ref MouseMoveMessage message )
		{
			return false;
		}

		public virtual bool OnMouseLeave( MessageWindow window, ref MouseLeaveMessage message )
		{
			return false;
		}

		/// <summary>
		/// Like OnNcCalcSize, this hook gets its message by ref, so adjusted values are seen by the
		/// caller.
		/// </summary>
		public virtual bool OnGetMinMaxInfo( MessageWindow window, ref MinMaxInfoMessage message )
		{
			return false;
		}

		public virtual bool OnEraseBackground( MessageWindow window, ref RawMessage message )
		{
			return false;
		}

		public virtual bool OnMouseButtonUp( MessageWindow window, ref MouseButtonMessage message )
		{
			return false;
		}

		public virtual bool OnShowWindow( MessageWindow window, ref ShowWindowMessage message )
		{
			return false;
		}

		/// <summary>
		/// Focus gain and loss share FocusMessage, so one override body can serve both.
		/// </summary>
		public virtual bool OnGotFocus( MessageWindow window, ref FocusMessage message )
		{
			return false;
		}

		public virtual bool OnLostFocus( MessageWindow window, ref FocusMessage message )
		{
			return false;
		}

		public virtual bool OnTimer( MessageWindow window, ref TimerMessage message )
		{
			return false;
		}

		public virtual bool OnCommand( MessageWindow window, ref CommandMessage message )
		{
			return false;
		}

		public virtual bool OnSysCommand( MessageWindow window, ref SysCommandMessage message )
		{
			return false;
		}

		public virtual bool OnNcActivate( MessageWindow window, ref NcActivateMessage message )
		{
			return false;
		}

		/// <summary>
		/// Takes its own message type, distinct from the WindowPositionMessage that
		/// OnWindowPositionChanged receives.
		/// </summary>
		public virtual bool OnWindowPositionChanging( MessageWindow window, ref WindowPositionChangingMessage message )
		{
			return false;
		}

		public virtual bool OnSizing( MessageWindow window, ref SizingMessage message )
		{
			return false;
		}

		public virtual bool OnMouseActivate( MessageWindow window, ref MouseActivateMessage message )
		{
			return false;
		}

		public virtual bool OnDisplayChange( MessageWindow window, ref DisplayChangeMessage message )
		{
			return false;
		}

		public virtual bool OnCaptureChanged( MessageWindow window, ref CaptureChangedMessage message )
		{
			return false;
		}

		public virtual bool OnMouseDoubleClick( MessageWindow window, ref MouseDoubleClickMessage message )
		{
			return false;
		}

		public virtual bool OnSysKeyDown( MessageWindow window, ref SysKeyMessage message )
		{
			return false;
		}

		public virtual bool OnContextMenu( MessageWindow window, ref ContextMenuMessage message )
		{
			return false;
		}

		/// <summary>
		/// Takes RawMessage like OnDestroy, but the two are independent overrides, so work placed
		/// in one does not run from the other.
		/// </summary>
		public virtual bool OnNcDestroy( MessageWindow window, ref RawMessage message )
		{
			return false;
		}

		public virtual bool OnEnterSizeMove( MessageWindow window, ref SizeMoveMessage message )
		{
			return false;
		}

		public virtual bool OnImeComposition( MessageWindow window, ref ImeCompositionMessage message )
		{
			return false;
		}

		public virtual bool OnDpiChanged( MessageWindow window, ref DpiChangedMessage message )
		{
			return false;
		}

		public virtual bool OnInputLanguageChanged( MessageWindow window, ref InputLanguageMessage message )
		{
			return false;
		}

		/// <summary>
		/// A hook added here should return false like the others, since the class comment promises
		/// that default to subclasses.
		/// </summary>
		public virtual bool OnTouch( MessageWindow window, ref TouchMessage message )
		{
			return false;
		}
	}
}
