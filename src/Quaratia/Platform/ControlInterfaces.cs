/*
 * Declares small contracts for windowless controls and native window handling. A base control
 * interface covers the native object, anchoring, colour, theme, focus, location, size, enablement
 * and disposal, and numeric and password controls build on it. Toggle, popup, tree node, grid
 * host, handle owner and input filter contracts stand on their own. An ImageFillInfo value type
 * describes an image fill. A message handler interface declares one bool-returning callback per
 * window message, each taking its message by ref.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Interop;
using AxColor = global::XrKJ.WrKo;
using AxFont = global::orKY.DrKi;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;

namespace Quaratia.Platform
{
    /// <summary>
    /// Because it extends IDisposable, every windowless control, including those made through
    /// CreateControl, has Dispose and can be used in a using statement.
    /// </summary>
    public interface IWindowlessControl : IDisposable
    {
        /// <summary>
        /// Typed as object, so callers must cast it to the concrete native control type.
        /// </summary>
        object NativeControl { get; }

        ControlAnchor Anchor { get; set; }

        AxColor BackColor { get; set; }

        void ApplyTheme(ControlTheme theme);

        void Focus();

        AxPoint Location { get; set; }

        AxSize Size { get; set; }

        bool Enabled { get; set; }
    }

    public interface INumericControl : IWindowlessControl, IDisposable
    {
        double Value { get; set; }

        bool AllowDecimals { get; set; }
    }

    public interface IPasswordBox : IWindowlessControl, IDisposable
    {
        string Password { get; set; }

        void SelectAll();

        void Clear();

        /// <summary>
        /// Font and TextColor are set-only, so through this interface they can be assigned but not
        /// read back.
        /// </summary>
        AxFont Font { set; }

        AxColor TextColor { set; }

        event EventHandler PasswordChanged;
    }

    /// <summary>
    /// This interface does not extend IWindowlessControl, so a toggle need not be a windowless
    /// control. AutoCheck is set-only, and GroupIndex is read-only.
    /// </summary>
    public interface IToggleControl
    {
        bool AutoCheck { set; }

        bool Checked { get; set; }

        event EventHandler CheckedChanged;

        int GroupIndex { get; }
    }

    public interface IPopup
    {
        event EventHandler VisibleChanged;

        IWindowlessControlHost WindowlessControlHost { get; }

        void AddWindow(ElementView window);

        bool CloseOnOuterMouseClick { get; set; }

        /// <summary>
        /// Visible has no setter here; visibility changes are reported through VisibleChanged, and
        /// ClosePopup is the declared way to close.
        /// </summary>
        bool Visible { get; }

        ContainerInfo ContainerInfo { get; }

        /// <summary>
        /// Unlike Visible, the popup location can be both read and written.
        /// </summary>
        AxPoint AxLocation { get; set; }

        void ClosePopup();

        void DragPopup();
    }

    public interface ITreeNodeView
    {
        /// <summary>
        /// IsExpanded is read-only, so within this interface expansion state changes only through
        /// Expand and Collapse, which return ElementView sequences instead of void.
        /// </summary>
        bool IsExpanded { get; }

        int Indent { get; set; }

        IEnumerable<ElementView> Expand();

        IEnumerable<ElementView> Collapse();
    }

    public interface IGridHost
    {
        bool ShowGrid { get; set; }

        GridSettings GridSize { get; }

        ElementView GridView { get; }
    }

    public interface INativeHandleOwner
    {
        /// <summary>
        /// Handles are nint, a native-sized integer, so the stored value follows the process
        /// pointer width.
        /// </summary>
        void SetHandle(nint handle);

        nint GetHandle();
    }

    public interface IInputFilter
    {
        /// <summary>
        /// The bool result lets a filter report a decision about the message before normal
        /// handling.
        /// </summary>
        bool PreFilter(InputMessage message);
    }

    /// <summary>
    /// A struct with public fields, so assignment copies all three fields. In a default instance,
    /// Size is null, which is distinct from a zero size, and Image and Repeat hold their default
    /// values.
    /// </summary>
    public struct ImageFillInfo
    {
        public ImageHandle Image;
        public AxSize? Size;
        public ImageRepeat Repeat;
    }

    /// <summary>
    /// Implementers must provide all 42 callbacks. Each takes its message by ref, so changes a
    /// handler makes to the message struct are visible to the caller, and each returns bool.
    /// </summary>
    public interface IWindowMessageHandler
    {
        bool OnCreate(WindowContext window, ref CreateMessage message);
        bool OnMouseDown(WindowContext window, ref MouseButtonMessage message);
        bool OnMouseUp(WindowContext window, ref MouseButtonMessage message);
        /// <summary>
        /// OnDestroy, OnClose, OnNcDestroy, OnMouseLeave and OnCancelMode share the plain
        /// WindowMessage type, while the other callbacks each take a message type of their own.
        /// </summary>
        bool OnDestroy(WindowContext window, ref WindowMessage message);
        bool OnSize(WindowContext window, ref SizeMessage message);
        bool OnWindowPosChanging(WindowContext window, ref WindowPosMessage message);
        bool OnClose(WindowContext window, ref WindowMessage message);
        bool OnNcDestroy(WindowContext window, ref WindowMessage message);
        bool OnActivate(WindowContext window, ref ActivateMessage message);
        bool OnMove(WindowContext window, ref MoveMessage message);
        bool OnMouseMove(WindowContext window, ref MouseMoveMessage message);
        bool OnMouseWheel(WindowContext window, ref MouseWheelMessage message);
        bool OnPaint(WindowContext window, ref PaintMessage message);
        bool OnSetCursor(WindowContext window, ref SetCursorMessage message);
        bool OnChar(WindowContext window, ref CharMessage message);
        bool OnKeyDown(WindowContext window, ref KeyMessage message);
        bool OnNcHitTest(WindowContext window, ref HitTestMessage message);
        bool OnCaptureChanged(WindowContext window, ref CaptureChangedMessage message);
        bool OnTimer(WindowContext window, ref TimerMessage message);
        bool OnMouseLeave(WindowContext window, ref WindowMessage message);
        bool OnKeyUp(WindowContext window, ref KeyMessage message);
        bool OnSysKeyDown(WindowContext window, ref SysKeyMessage message);
        bool OnGotFocus(WindowContext window, ref FocusMessage message);
        bool OnLostFocus(WindowContext window, ref FocusMessage message);
        bool OnEraseBackground(WindowContext window, ref EraseBackgroundMessage message);
        bool OnShowWindow(WindowContext window, ref ShowWindowMessage message);
        bool OnGetMinMaxInfo(WindowContext window, ref MinMaxInfoMessage message);
        bool OnNcCalcSize(WindowContext window, ref NcCalcSizeMessage message);
        bool OnNcActivate(WindowContext window, ref NcActivateMessage message);
        bool OnNcPaint(WindowContext window, ref NcPaintMessage message);
        bool OnNcMouseMove(WindowContext window, ref NcMouseMessage message);
        bool OnWindowPosChanged(WindowContext window, ref WindowPosChangedMessage message);
        bool OnEnable(WindowContext window, ref EnableMessage message);
        bool OnSettingChange(WindowContext window, ref SettingChangeMessage message);
        bool OnCommand(WindowContext window, ref CommandMessage message);
        bool OnSysCommand(WindowContext window, ref SysCommandMessage message);
        bool OnCancelMode(WindowContext window, ref WindowMessage message);
        bool OnContextMenu(WindowContext window, ref ContextMenuMessage message);
        bool OnMouseActivate(WindowContext window, ref MouseActivateMessage message);
        bool OnDpiChanged(WindowContext window, ref DpiChangedMessage message);
        bool OnDisplayChange(WindowContext window, ref DisplayChangeMessage message);
        bool OnCustomMessage(WindowContext window, ref CustomMessage message);
    }
}
