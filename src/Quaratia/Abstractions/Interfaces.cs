/*
 * Declares the contracts the program codes against: host, image, path, system, cache, package and
 * team-operation services, plus interfaces for controls, diagram objects and text. It also holds
 * the native interop layer: structs laid out sequentially for Win32 calls, delegates shaped as
 * native callbacks, COM interfaces for OLE drag and drop, and P/Invoke entry points into Ole32 and
 * user32. No interface has a method body here, so behavior lives in implementing types, and a
 * changed signature ripples to every implementer. The Ax aliases give short local names to types
 * from other namespaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using Quaratia.Constants;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Win32Wrapper.Core;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using static Quaratia.Win32Wrapper.User32;
using static Quaratia.Win32Wrapper.User32.Experimental;
using AxFont = global::orKY.DrKi;
using AxMouseEventArgs = global::K7T.C7v;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxImage = global::BrbP.Jrb4;
using Quaratia.Utils;

namespace Quaratia.Abstractions
{
    public interface IImageService
    {
        /// <summary>
        /// The path overload takes a target size, while the stream overload below takes none. A
        /// caller that needs a specific size from a stream must resize afterwards.
        /// </summary>
        AxImage LoadImage(string path, AxSize size);
        AxImage ResizeImage(AxImage image, AxSize size, bool keepAspectRatio = true);
        /// <summary>
        /// One call yields two objects: the returned image and a RenderBitmap handed back through
        /// the out parameter. Callers keep whichever they need.
        /// </summary>
        AxImage CreateImage(AxSize size, LineHeightOptions options, out RenderBitmap bitmap, bool transparent = false, bool highQuality = true);
        AxImage LoadImage(Stream stream, bool keepStream = false, bool highQuality = true);
        RenderBitmap CreateBitmap(AxImage image, LineHeightOptions options, AxPoint offset = default, bool transparent = false, bool highQuality = true);
        RenderBitmap CreateBitmap(LineHeightOptions options);
        void ClearCache();
        /// <summary>
        /// Crop and scale exist for both RasterImage and AxImage inputs but always return an
        /// AxImage. Code that starts from a RasterImage leaves that type after these calls.
        /// </summary>
        AxImage CropImage(RasterImage image, AxRect bounds);
        AxImage ScaleImage(RasterImage image, double scale);
        AxImage CropImage(AxImage image, AxRect bounds);
    }

    /// <summary>
    /// Each member is a string, and the names match System.Uri's properties. Code written against a
    /// Uri's parts can read an implementation of this interface the same way.
    /// </summary>
    internal interface IUriInfo
    {
        string AbsolutePath { get; }
        string AbsoluteUri { get; }
        string Authority { get; }
        string DnsSafeHost { get; }
        string Fragment { get; }
        string Host { get; }
        string LocalPath { get; }
        string PathAndQuery { get; }
        string Query { get; }
        string Scheme { get; }
    }

    /// <summary>
    /// All three type parameters are contravariant (in). For example, a Callback&lt;object, object,
    /// object&gt; can be assigned where a Callback&lt;string, int, Exception&gt; is expected,
    /// because it accepts any argument the narrower one would receive.
    /// </summary>
    public delegate void Callback<in TFirst, in TSecond, in TThird>(TFirst first, TSecond second, TThird third);

    /// <summary>
    /// Besides geometry, most settable members hold shared drag state that an outside component
    /// reads and writes: the settable WindowManager, a mouse-down screen point and rectangle, and
    /// the windows attached to this one.
    /// </summary>
    public interface IFloatingWindow
    {
        event EventHandler<CommandKeyEventArgs> CommandKeyPressed;
        AxPoint Location { get; set; }
        AxSize Size { get; }
        AxRect Rect { get; }
        AxSize ClientSize { get; }
        ToolboxContainer ToolboxContainer { get; }
        void SetMinSize(AxSize size);
        WindowManager WindowManager { get; set; }
        AxPoint HeaderMouseDownScreenLoc { get; set; }
        /// <summary>
        /// Attached windows for moving are a sequence that may be empty. The bottom and right
        /// neighbours for resizing are wrapped in IOption, so each may be absent.
        /// </summary>
        IEnumerable<IFloatingWindow> MouseDownAttachedWindowsForMove { get; set; }
        IOption<IFloatingWindow> MouseDownAttachedBottomForResize { get; set; }
        IOption<IFloatingWindow> MouseDownAttachedRightForResize { get; set; }
        AxRect MouseDownWindowRect { get; set; }
        bool IsMoving { get; set; }
        double MovingThreshold { get; }
        void SetRectangle(AxRect rect);
        void CloseWindow();
        void SetOpacity(double opacity);
        void BeforeDrag();
        bool AllowResize { get; set; }
        bool CanDropAndSnap { get; }
    }

    /// <summary>
    /// Extends IRenderable with a partial redraw. It draws into a caller-supplied bitmap for a list
    /// of rectangles and reports success as a bool.
    /// </summary>
    public interface IRegionRenderer : IRenderable
    {
        bool RenderRegions(RenderBitmap bitmap, List<AxRect> regions);
    }

    public interface IDataSetInfo
    {
        /// <summary>
        /// Each column is a Guid paired with a string. DiagramObjects links back to IDiagramObject,
        /// whose DataSet property points here, so the two interfaces reference each other.
        /// </summary>
        IEnumerable<Pair<Guid, string>> Columns { get; }
        IEnumerable<IDiagramObject> DiagramObjects { get; }
        Guid Id { get; }
    }

    internal interface IByteReader
    {
        int Read(byte[] buffer, int offset, int count);
    }

    public interface IStatusSource
    {
        StatusInfo Status { get; }
    }

    /// <summary>
    /// SubObjects lets diagram objects form a tree. Each node also exposes geometry, a data set and
    /// the event types it supports.
    /// </summary>
    public interface IDiagramObject
    {
        Guid UniqueIdentifier { get; }
        global::pJE.tJh ParentDiagram { get; }
        string TypeName { get; }
        string FriendlyTypeName { get; }
        string Name { get; }
        string DisplayName { get; }
        IEnumerable<IDiagramObject> SubObjects { get; }
        IDataSetInfo DataSet { get; }
        AxSize Size { get; }
        AxPoint Location { get; }
        bool Placed { get; }
        IEnumerable<IxEventType> SupportedIxEventTypes { get; }
        bool Visible { get; }
    }

    public interface IWindowHandleHolder
    {
        /// <summary>
        /// Setter and getter are separate methods rather than a property, so implementers decide
        /// what happens when a handle is replaced.
        /// </summary>
        void SetHandle(IntPtr handle);
        IntPtr GetHandle();
    }

    public interface IPackage
    {
        Guid PackageId { get; }
        string Name { get; }
        /// <summary>
        /// Both lists are returned through out parameters in one call. Each IPackageReference's
        /// ReferredPackageId identifies another package by the same Guid kind as PackageId.
        /// </summary>
        void GetContents(out List<PackageItem> items, out List<IPackageReference> references);
        bool IsSubPackage { get; }
    }

    /// <summary>
    /// The central service surface of the application, combining the child services (images, paths,
    /// preferences, dispatcher, clipboard, fonts, cursors, help) with window, popup, dialog,
    /// process, mutex, screen, logging and resource helpers. Components that receive a host reach
    /// all of these through this one interface.
    /// </summary>
    public interface IApplicationHost
    {
        IImageService ImageService { get; }
        IAppPaths Paths { get; }
        PreferencesStore Preferences { get; }
        UiDispatcher Dispatcher { get; }
        ClipboardService Clipboard { get; }
        FontService Fonts { get; }
        CursorService Cursors { get; }
        HelpService Help { get; }
        bool IsActive { get; }
        PopupMenu CreateMenu(HostWindow owner);
        void ShowPopup(Popup popup, AxPoint location, HostWindow owner = null);
        void HidePopups(HostWindow owner);
        AxPoint GetPopupLocation(Popup popup);
        /// <summary>
        /// The format string is followed by a params array. A call may pass any number of values,
        /// including none, after the format.
        /// </summary>
        void Log(string format, params object[] args);
        void FlushLog();
        TextLayout CreateTextLayout(TextContent content, LineHeightOptions options);
        bool IsKeyDown(AxKeys key);
        AxKeys ModifierKeys { get; }
        bool IsBusy { get; set; }
        AxDialogResult ShowMessageBox(string text, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon);
        AxDialogResult ShowDialog(DialogDescriptor dialog);
        void RegisterWindow(AppWindow window);
        void ShowWindow(AppWindow window, bool activate = false);
        void UnregisterWindow(AppWindow window);
        double GetDpiScale();
        bool IsProcessRunning(string name);
        void OpenInShell(string path);
        bool CanOpen(string path);
        /// <summary>
        /// Both mutex methods report success as a bool and hand out a raw handle. That handle is
        /// the value later passed to ReleaseMutex.
        /// </summary>
        bool TryCreateMutex(string name, out IntPtr handle);
        bool TryOpenMutex(string name, out IntPtr handle);
        void ReleaseMutex(IntPtr handle);
        bool IsPathWritable(string path);
        void RefreshUi();
        void RunOperation(Operation operation, bool showProgress = true);
        string NormalizePath(string path);
        string GetDisplayPath(string path);
        ProgressDialog CreateProgressDialog(string title = "");
        /// <summary>
        /// The constraint requires a reference type implementing IControl. All three options have
        /// defaults, so CreateControl&lt;T&gt;() alone is valid.
        /// </summary>
        TControl CreateControl<TControl>(bool focusable = false, string name = null, bool transparent = false) where TControl : class, IControl;
        Tooltip CreateTooltip(TooltipOptions options = null);
        IInputSurface CreateInputSurface();
        AxColor GetScreenColor(AxPoint location);
        Canvas CreateCanvas(bool transparent = false);
        AxImage CloneImage(AxImage image);
        RasterImage OptimizeImage(RasterImage image);
        void Exit();
        string Version { get; }
        void OpenHelpTopic(string topic);
        void ShowHelp(string topic = "");
        void ShowNotification(string title, string message);
        /// <summary>
        /// Without an argument the level is GCLevel.Normal. The result is returned as a
        /// MemoryReport.
        /// </summary>
        MemoryReport CollectGarbage(GCLevel level = GCLevel.Normal);
        bool IsFileLocked(FileInfo file);
        Stream OpenLogStream();
        Dictionary<Browser, string> GetInstalledBrowsers();
        bool IsOnScreen(AxRect rect);
        AxRect GetScreenBounds(AxPoint location);
        /// <summary>
        /// Scaling can be queried per point with a window context, or per window below. On
        /// multi-monitor setups the two may differ from the single GetDpiScale value.
        /// </summary>
        double GetScaleAt(AxPoint location, double value, HostWindow window);
        double GetWindowScale(HostWindow window);
        Exception WrapException(Exception exception);
        string GetTempFileName(string extension = "");
        string GetMachineName();
        string GetUserName();
        string GetOsDescription();
        string GetCultureName();
        void StopListener(TcpListener listener);
        char KeyToChar(AxKeys key);
        void OpenInBrowser(string url, Browser browser);
        Stream ConvertImage(Stream source, AxImageFormat sourceFormat, AxSize size, AxImageFormat targetFormat);
        void ActivateMainWindow();
        AxFont CreateFont(string family, double size);
        void ReleaseResources();
    }

    /// <summary>
    /// Shaped like the native window-enumeration callback. When a delegate like this is handed to
    /// native code, it must stay referenced from managed code for as long as native code may call
    /// it, or the garbage collector can reclaim it.
    /// </summary>
    public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    public struct InputData
    {
        public int Type;
        public MouseInput Mouse;
        public KeyboardInput Keyboard;
    }

    public struct AccentPolicy
    {
        public AccentState AccentState;
        public AccentFlags AccentFlags;
        public int GradientColor;
        public int AnimationId;
    }

    /// <summary>
    /// C# structs default to sequential layout, so fields sit in declaration order. That order
    /// matches the Win32 message record, with its point split into two ints.
    /// </summary>
    public struct NativeMessage
    {
        public IntPtr Hwnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
        public int Time;
        public int PointX;
        public int PointY;
    }

    public interface IDatePicker : IControl, IDisposable
    {
        event EventHandler<ValueChangedEventArgs> ValueChanged;
        event EventHandler<ValueChangedEventArgs> DropDownClosed;
        DateTime Value { get; set; }
        AxSize GetPreferredSize();
    }

    public delegate void Callback<in TFirst, in TSecond>(TFirst first, TSecond second);

    /// <summary>
    /// Three rectangles in sequence. The order of the fields is the layout native code reads, so
    /// reordering them changes which rectangle is which.
    /// </summary>
    public struct NcCalcSizeRectangles
    {
        public NativeRect Proposed;
        public NativeRect Before;
        public NativeRect BeforeClient;
    }

    /// <summary>
    /// The fixed Guid is the interface ID COM matches against. InterfaceIsIUnknown means the vtable
    /// holds only IUnknown before these methods, so they must stay in this order.
    /// </summary>
    [ComImport]
    [Guid("00000122-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleDropTarget
    {
        /// <summary>
        /// PreserveSig returns the native HRESULT as a uint instead of turning failures into
        /// exceptions. Callers must examine the value themselves.
        /// </summary>
        [PreserveSig]
        uint DragEnter([In] [MarshalAs(UnmanagedType.Interface)] IDataObject dataObject, [In] [MarshalAs(UnmanagedType.U4)] int keyState, [In] NativePoint point, [In] [Out] ref int effect);
        [PreserveSig]
        uint DragOver([In] [MarshalAs(UnmanagedType.U4)] int keyState, [In] NativePoint point, [In] [Out] ref int effect);
        [PreserveSig]
        uint DragLeave();
        /// <summary>
        /// Unlike DragEnter, the data object is typed as object but still marshaled as an interface
        /// pointer. The implementation casts it to reach the data.
        /// </summary>
        [PreserveSig]
        uint Drop([In] [MarshalAs(UnmanagedType.Interface)] object pDataObj, [In] [MarshalAs(UnmanagedType.U4)] int grfKeyState, [In] NativePoint pt, [In] [Out] ref int pdwEffect);
    }

    internal interface IUserSession
    {
        Guid UserId { get; }
        Account Account { get; }
    }

    public delegate void SelectionEventHandler(object sender, SelectionChangedEventArgs e);

    public interface ITextRun : ITextSpan
    {
        int Length { get; }
        string Family { get; }
        double Size { get; }
        int Weight { get; }
        int Stretch { get; }
        AxFontStyle Style { get; }
        bool Underline { get; }
        bool Strikethrough { get; }
        Baseline TextBaseline { get; }
        double CharacterSpacing { get; }
        AxColor Color { get; }
        FontKey GetFontKey();
    }

    /// <summary>
    /// Begin and End bracket a batch. Dispose is declared here without inheriting IDisposable, so a
    /// variable of this interface type cannot go into a using statement without a cast.
    /// </summary>
    public interface IBatchUpdate
    {
        void Begin();
        void End();
        void Dispose();
    }

    public interface IArchive
    {
        /// <summary>
        /// The bool chooses whether the underlying stream survives closing the archive.
        /// </summary>
        void Close(bool retainStream);
        Stream OpenStream(ArchiveEntry entry);
        /// <summary>
        /// The params array lets a caller name an entry as separate path segments, for example
        /// OpenStream("a", "b").
        /// </summary>
        Stream OpenStream(params string[] path);
        List<ArchiveEntry> GetEntries(Guid id);
    }

    public struct NcCalcSizeParams
    {
        public NativeRect NewWindow;
        public NativeRect OldWindow;
        public NativeRect OldClient;
    }

    public struct WindowMetrics
    {
        public IntPtr Handle;
        public int State;
        public System.Drawing.Rectangle Bounds;
        public int MinWidth;
        public int MinHeight;
        public int MaxWidth;
        public int MaxHeight;
        public int BorderLeft;
        public int BorderTop;
        public int BorderRight;
        public int BorderBottom;
        public int CaptionHeight;
        public int Padding;
    }

    public interface IEditCommands
    {
        bool CanCut { get; }
        bool CanCopy { get; }
        bool CanPaste { get; }
        bool CanDelete { get; }
        void Cut();
        void Copy();
        void Paste();
        void SelectAll();
        void Delete();
    }

    public delegate void StatusChangedEventHandler(object sender, StatusEventArgs e);

    public interface IEquivalent
    {
        bool IsEquivalentTo(IEquivalent other);
    }

    public interface IAppPaths
    {
        void Initialize();
        void CreateDirectories();
        void CleanTemporaryFiles();
        void CleanCache();
        void CleanRecovery();
        string AppDataPath { get; }
        string UserDataPath { get; }
        string SettingsPath { get; }
        string LogPath { get; }
        string BackupPath { get; }
        string TeamProjectsPath { get; }
        string LibrariesPath { get; }
        string TemplatesPath { get; }
        string CachePath { get; }
        string AppTemporaryPath { get; }
        string RecoveryPath { get; }
        string PluginsPath { get; }
        string FontsPath { get; }
        string ExportPath { get; }
        string DocumentsPath { get; }
    }

    /// <summary>
    /// Thin P/Invoke entry points into Ole32, each returning HResult rather than throwing.
    /// </summary>
    public static class OleNativeMethods
    {
        /// <summary>
        /// With deleteOnRelease true, the global memory is freed when the last stream reference is
        /// released. Passing IntPtr.Zero for hGlobal lets the call allocate new memory.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "CreateStreamOnHGlobal")]
        public static extern HResult CreateStreamOnHGlobal(IntPtr hGlobal, bool deleteOnRelease, out IStream stream);
        /// <summary>
        /// The drop target passed here is marshaled as a COM interface. OLE must already be
        /// initialized on the calling thread, through OleInitialize below, or registration fails.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "RegisterDragDrop")]
        public static extern HResult RegisterDragDrop(IntPtr hwnd, IOleDropTarget dropTarget);
        [DllImport("Ole32", EntryPoint = "RevokeDragDrop")]
        public static extern HResult RevokeDragDrop(IntPtr hwnd);
        /// <summary>
        /// The reserved argument must be IntPtr.Zero.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "OleInitialize")]
        public static extern HResult OleInitialize(IntPtr reserved);
    }

    /// <summary>
    /// The counterpart to IOleDropTarget on the dragging side. As there, the Guid and method order
    /// define the COM contract.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000121-0000-0000-C000-000000000046")]
    public interface IOleDropSource
    {
        /// <summary>
        /// escapePressed is a plain int used as a native boolean, where nonzero means Escape was
        /// pressed.
        /// </summary>
        [PreserveSig]
        uint QueryContinueDrag(int escapePressed, [In] [MarshalAs(UnmanagedType.U4)] int keyState);
        [PreserveSig]
        uint GiveFeedback([In] [MarshalAs(UnmanagedType.U4)] int effect);
    }

    public static class CompositionNativeMethods
    {
        /// <summary>
        /// ref passes the data struct's address, so native code reads it in place. The result is a
        /// bool success flag.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowCompositionAttribute", CharSet = CharSet.Unicode)]
        internal static extern bool SetWindowCompositionAttribute(IntPtr hwnd, ref rxeQ.WindowCompositionAttributeData data);
    }

    public interface IDiagramCache : IDisposable
    {
        /// <summary>
        /// Indexers may have optional parameters. cache[id] therefore addresses the entry whose
        /// variant is Guid.Empty, the default of Guid.
        /// </summary>
        CacheEntry this[Guid id, Guid variantId = default] { get; set; }
        /// <summary>
        /// includePending defaults to false, so entries in a pending state are not counted unless
        /// the caller asks.
        /// </summary>
        bool ContainsKey(Guid id, Guid variantId = default, bool includePending = false);
        /// <summary>
        /// The entry argument defaults to null, so a call may omit what to add.
        /// </summary>
        CacheEntry GetOrAdd(Guid id, Guid variantId = default, CacheEntry entry = null);
        global::pJE.tJh GetDiagram(Guid id, Guid variantId = default);
        void Clear();
    }

    public interface ISessionChannel
    {
        Guid Id { get; }
        ServiceClient Client { get; set; }
        void Connect();
        void Disconnect();
        bool IsEnabled { get; set; }
        ChannelState State { get; set; }
    }

    /// <summary>
    /// Publish and Update take the same five arguments: a client, change list, project, progress
    /// reporter and options. The three flags expose the operation's lifecycle.
    /// </summary>
    public interface ITeamOperation
    {
        bool IsRunning { get; }
        bool IsCompleted { get; }
        bool IsCanceled { get; }
        void Publish(ServiceClient client, List<ChangeItem> changes, ProjectInfo project, ProgressReporter progress, OperationOptions options);
        void Update(ServiceClient client, List<ChangeItem> changes, ProjectInfo project, ProgressReporter progress, OperationOptions options);
    }

    /// <summary>
    /// Sequential fields follow the Win32 window-placement record. When passed to Windows, Length
    /// is expected to hold the struct's byte size.
    /// </summary>
    public struct WindowPlacement
    {
        public uint Length;
        public WindowPlacementFlags Flags;
        public ShowWindowCommands ShowCmd;
        public NativePoint MinPosition;
        public NativePoint MaxPosition;
        public NativeRect NormalPosition;
    }

    public struct WindowRectInfo
    {
        public uint Size;
        public uint Flags;
        public uint Style;
        public uint ExStyle;
        public NativeRect Rect;
    }

    public interface IWindowCreateInfo
    {
        WindowStyles Styles { get; }
        WindowExStyles ExStyles { get; }
        uint ControlId { get; }
        int Width { get; }
        int Height { get; }
        int X { get; }
        int Y { get; }
        IntPtr ParentHandle { get; }
        IntPtr MenuHandle { get; }
    }

    /// <summary>
    /// Pack = 1 lays the four bytes out back to back with no padding, giving a four-byte struct as
    /// native blending calls expect.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BlendFunction
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }

    public interface IPackageReference
    {
        Guid ReferredPackageId { get; }
        string TypeName { get; }
    }

    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    /// <summary>
    /// TElement is covariant (out), so an IOrderedSequence&lt;string&gt; can be used as an
    /// IOrderedSequence&lt;object&gt;. ThenBy and ThenByDescending each return a new ordered
    /// sequence, allowing chained secondary keys.
    /// </summary>
    public interface IOrderedSequence<out TElement> : IEnumerable<TElement>, System.Collections.IEnumerable
    {
        IOrderedSequence<TElement> ThenBy<TKey>(Selector<TElement, TKey> keySelector);
        IOrderedSequence<TElement> ThenByDescending<TKey>(Selector<TElement, TKey> keySelector);
    }

    /// <summary>
    /// The ref parameter lets the callback replace the caller's variable, not just read it.
    /// </summary>
    public delegate void RefAction<TValue>(ref TValue first);

    public interface INativeWrapper
    {
        object NativeObject { get; }
    }

    public interface IBackgroundService
    {
        /// <summary>
        /// Start, Restart and Stop return Tasks, so callers can await completion. Dispose is
        /// synchronous and is declared without inheriting IDisposable.
        /// </summary>
        Task Start();
        Task Restart();
        Task Stop();
        void Dispose();
    }

    /// <summary>
    /// Shaped like the native timer callback, and under the same rule as other native callbacks:
    /// the delegate must stay referenced while a timer may fire.
    /// </summary>
    public delegate void TimerProc(IntPtr hWnd, uint uMsg, IntPtr nIdEvent, uint dwTickCountMillis);

    public interface IDynamicPanel : IDiagramObject
    {
        IEnumerable<Guid> PanelStateIds { get; }
        IEnumerable<global::pJE.tJh> PanelStates { get; }
    }

    /// <summary>
    /// With no InterfaceType attribute, a ComImport interface defaults to dual. Its vtable then
    /// includes the IDispatch methods ahead of GetData.
    /// </summary>
    [ComImport]
    [Guid("ed90c8ad-5c34-4d05-a1ec-0e8a9b3ad7af")]
    public interface INativeSource
    {
        /// <summary>
        /// The value is passed by reference, so native code fills in the caller's struct.
        /// </summary>
        void GetData(ref NativeData value);
    }

    public interface ISearchProvider
    {
        IEnumerable<SearchResult> Search(string text);
    }

    public interface IInputSurface
    {
        event EventHandler<AxMouseEventArgs> MouseDown;
        event EventHandler<AxMouseEventArgs> MouseUp;
        event EventHandler<AxMouseEventArgs> MouseMove;
        event EventHandler<AxMouseEventArgs> MouseWheel;
        event EventHandler<CommandKeyEventArgs> CommandKeyPressed;
        event EventHandler<CommandKeyEventArgs> KeyDown;
        /// <summary>
        /// Attach and Detach bracket the span during which the mouse and key events are raised.
        /// </summary>
        void Attach();
        void Detach();
    }

    public interface ISystemInfo
    {
        AxSize ScreenSize { get; }
        double DpiScale { get; }
        int ProcessorCount { get; }
        int ScreenCount { get; }
        int ColorDepth { get; }
        int MaxTextureSize { get; }
        LockingModel LockingModel { get; }
        bool IsAdmin { get; }
        bool Is64Bit { get; }
        OS OS { get; }
        MemoryInfo GetMemoryInfo();
        string GetOsVersion();
        string MachineName { get; }
        string UserName { get; }
        IEnumerable<string> InstalledFonts { get; }
        string Culture { get; }
        IEnumerable<FontFace> GetFontFaces(string family);
        string GetFaceName(FontFace face);
        string GetStyleName(FontFace face);
        /// <summary>
        /// Returns an int in the style of a comparer, so face lists can be sorted with it.
        /// </summary>
        int CompareFaces(FontFace first, FontFace second);
        void AddFaceFiles(List<string> files, FontFace face);
        bool IsFontInstalled(string family);
        void InstallFont(string path);
        System.Net.IWebProxy GetProxy(string url);
        int DotNetRelease { get; }
        bool IsTouchAvailable { get; }
        bool IsHighContrast { get; }
        bool IsRemoteSession { get; }
        bool IsVirtualMachine { get; }
    }

    /// <summary>
    /// Sequential fields follow the Win32 extended window-class record. Size is expected to hold
    /// the struct's byte size. WndProc is a raw function pointer, so the delegate it came from must
    /// stay referenced while the class is in use.
    /// </summary>
    public struct WindowClassEx
    {
        public uint Size;
        public WindowClassStyles Style;
        public IntPtr WndProc;
        public int ClassExtra;
        public int WindowExtra;
        public IntPtr Instance;
        public IntPtr Icon;
        public IntPtr Cursor;
        public IntPtr Background;
        public IntPtr MenuName;
        public IntPtr ClassName;
        public IntPtr SmallIcon;
    }

    public interface IPasswordBox : IControl, IDisposable
    {
        string Password { get; set; }
        void SelectAll();
        void Clear();
        /// <summary>
        /// Font and TextColor are write-only, so callers cannot read back the current values
        /// through this interface.
        /// </summary>
        AxFont Font { set; }
        AxColor TextColor { set; }
        event EventHandler TextChanged;
    }

    public interface IItemSource
    {
        IEnumerable<ListItem> Items { get; }
        ListItem SelectedItem { get; }
    }

    /// <summary>
    /// Restricting TMessage to MessageBase subclasses lets one class implement several
    /// IHandler&lt;T&gt; variants, one per message type.
    /// </summary>
    public interface IHandler<TMessage> where TMessage : MessageBase
    {
        void Handle(TMessage message);
    }

    /// <summary>
    /// Re-listing IControl and IDisposable is redundant if IButton already derives from them, but
    /// it is harmless. IStatusSource is added here.
    /// </summary>
    public interface IToggleButton : IButton, IControl, IDisposable, IStatusSource
    {
        bool Checked { get; set; }
        bool ThreeState { get; set; }
    }

    [ComImport]
    [Guid("d2959bf7-b31b-4a3d-9600-712eb1335ba4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectFactory
    {
        /// <summary>
        /// Strings go out as null-terminated UTF-16 (LPWStr). The result comes back as a raw
        /// IUnknown, which the caller casts to the interface it needs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateObject([MarshalAs(UnmanagedType.LPWStr)] string name, [MarshalAs(UnmanagedType.LPWStr)] string contentType, IStream input, IStream output);
    }

    /// <summary>
    /// Shaped like the native window procedure. The return value is the message result passed back
    /// to Windows.
    /// </summary>
    public delegate IntPtr WindowProcCallback(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

    public interface ITextDocument
    {
        /// <summary>
        /// Exposes the document only as a read-only sequence of paragraphs.
        /// </summary>
        IEnumerable<Paragraph> Paragraphs { get; }
    }
}
