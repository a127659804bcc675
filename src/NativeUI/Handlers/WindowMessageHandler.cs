/*
 * Provides overridable per-message hooks for a hosted window. Each hook takes the WindowHost and a
 * typed message struct by ref, and every base implementation does nothing and returns false.
 * Subclasses override only the hooks they need, and the rest keep that default. Constructing any
 * handler first calls RuntimeSetup.Current.Initialize(), so that setup has run before any hook can
 * be reached through an instance.
 */
namespace NativeUI.Handlers
{
    using NativeUI.Abstractions;
    using NativeUI.Hosting;
    using NativeUI.Messages;
    using NativeUI.Runtime;

    /// <summary>
    /// Holds no fields, so any per-window state an override needs must live in the subclass or be
    /// read from the WindowHost passed in.
    /// </summary>
    public class WindowMessageHandler : MessageHandlerBase
    {
        /// <summary>
        /// Runs for every construction, including of subclasses, because derived constructors chain
        /// to this one before their own bodies run.
        /// </summary>
        public WindowMessageHandler()
        {
            RuntimeSetup.Current.Initialize();
        }

        /// <summary>
        /// Messages arrive by ref, so an override can change fields of the caller's struct in place
        /// rather than a copy. The default leaves them untouched.
        /// </summary>
        public virtual bool OnCreate(WindowHost window, ref CreateMessage message)
        {
            return false;
        }

        public virtual bool OnKeyDown(WindowHost window, ref KeyMessage message)
        {
            return false;
        }

        public virtual bool OnKeyUp(WindowHost window, ref KeyMessage message)
        {
            return false;
        }

        /// <summary>
        /// Mouse down, up, move, double-click and leave all share MouseMessage. An override that
        /// must tell them apart relies on which hook was called, not on the struct type.
        /// </summary>
        public virtual bool OnMouseDown(WindowHost window, ref MouseMessage message)
        {
            return false;
        }

        public virtual bool OnMouseWheel(WindowHost window, ref MouseWheelMessage message)
        {
            return false;
        }

        public virtual bool OnCharacter(WindowHost window, ref CharMessage message)
        {
            return false;
        }

        public virtual bool OnMouseUp(WindowHost window, ref MouseMessage message)
        {
            return false;
        }

        public virtual bool OnMouseMove(WindowHost window, ref MouseMessage message)
        {
            return false;
        }

        public virtual bool OnSetCursor(WindowHost window, ref SetCursorMessage message)
        {
            return false;
        }

        public virtual bool OnMove(WindowHost window, ref MoveMessage message)
        {
            return false;
        }

        public virtual bool OnSize(WindowHost window, ref SizeMessage message)
        {
            return false;
        }

        public virtual bool OnClose(WindowHost window, ref CloseMessage message)
        {
            return false;
        }

        public virtual bool OnPaint(WindowHost window, ref PaintMessage message)
        {
            return false;
        }

        public virtual bool OnTimer(WindowHost window, ref TimerMessage message)
        {
            return false;
        }

        public virtual bool OnShowWindow(WindowHost window, ref ShowWindowMessage message)
        {
            return false;
        }

        /// <summary>
        /// System-key down and up use SysKeyMessage, separate from the KeyMessage of OnKeyDown and
        /// OnKeyUp, so overriding only the plain key hooks will not cover these.
        /// </summary>
        public virtual bool OnSysKeyDown(WindowHost window, ref SysKeyMessage message)
        {
            return false;
        }

        public virtual bool OnActivate(WindowHost window, ref ActivateMessage message)
        {
            return false;
        }

        public virtual bool OnHitTest(WindowHost window, ref HitTestMessage message)
        {
            return false;
        }

        public virtual bool OnCaptureChanged(WindowHost window, ref CaptureChangedMessage message)
        {
            return false;
        }

        public virtual bool OnMouseDoubleClick(WindowHost window, ref MouseMessage message)
        {
            return false;
        }

        public virtual bool OnSysKeyUp(WindowHost window, ref SysKeyMessage message)
        {
            return false;
        }

        public virtual bool OnDestroy(WindowHost window, ref DestroyMessage message)
        {
            return false;
        }

        /// <summary>
        /// Focus gain and loss share FocusMessage; the hook that is called is what tells them
        /// apart.
        /// </summary>
        public virtual bool OnGotFocus(WindowHost window, ref FocusMessage message)
        {
            return false;
        }

        public virtual bool OnLostFocus(WindowHost window, ref FocusMessage message)
        {
            return false;
        }

        public virtual bool OnWindowPositionChanging(WindowHost window, ref WindowPositionMessage message)
        {
            return false;
        }

        public virtual bool OnGetMinMaxInfo(WindowHost window, ref MinMaxInfoMessage message)
        {
            return false;
        }

        public virtual bool OnNcCalcSize(WindowHost window, ref NcCalcSizeMessage message)
        {
            return false;
        }

        /// <summary>
        /// The three IME hooks are independent defaults, so overriding one leaves the other two
        /// returning false.
        /// </summary>
        public virtual bool OnImeComposition(WindowHost window, ref ImeCompositionMessage message)
        {
            return false;
        }

        public virtual bool OnImeStartComposition(WindowHost window, ref ImeStartCompositionMessage message)
        {
            return false;
        }

        public virtual bool OnEraseBackground(WindowHost window, ref EraseBackgroundMessage message)
        {
            return false;
        }

        public virtual bool OnNcActivate(WindowHost window, ref NcActivateMessage message)
        {
            return false;
        }

        public virtual bool OnImeEndComposition(WindowHost window, ref ImeEndCompositionMessage message)
        {
            return false;
        }

        public virtual bool OnEnable(WindowHost window, ref EnableMessage message)
        {
            return false;
        }

        public virtual bool OnSettingChange(WindowHost window, ref SettingChangeMessage message)
        {
            return false;
        }

        public virtual bool OnThemeChanged(WindowHost window, ref ThemeChangedMessage message)
        {
            return false;
        }

        public virtual bool OnDropFiles(WindowHost window, ref DropFilesMessage message)
        {
            return false;
        }

        public virtual bool OnMouseLeave(WindowHost window, ref MouseMessage message)
        {
            return false;
        }

        public virtual bool OnMouseActivate(WindowHost window, ref MouseActivateMessage message)
        {
            return false;
        }

        /// <summary>
        /// Display and DPI changes have separate hooks and message types, so handling one does not
        /// cover the other.
        /// </summary>
        public virtual bool OnDisplayChange(WindowHost window, ref DisplayChangeMessage message)
        {
            return false;
        }

        public virtual bool OnDpiChanged(WindowHost window, ref DpiChangedMessage message)
        {
            return false;
        }

        public virtual bool OnCommand(WindowHost window, ref CommandMessage message)
        {
            return false;
        }

        /// <summary>
        /// Takes the general CustomMessage type rather than a message-specific struct. Like every
        /// other hook here, its default returns false.
        /// </summary>
        public virtual bool OnCustomMessage(WindowHost window, ref CustomMessage message)
        {
            return false;
        }
    }
}
