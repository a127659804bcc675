/*
 * Declares one contract that puts the platform services a form adaptor needs behind a single
 * interface. Service objects come as read-only properties (clipboard, dialogs, fonts, cursors,
 * drag and drop, spell checking, keyboard, help). The methods cover containers and windows,
 * logging, text layout, message boxes and dialogs, form registration, DPI and screen queries,
 * native library handles, fonts and themes, resources and settings, image conversion, garbage
 * collection, and process control. Form handling is split into RegisterForm, ShowForm and
 * UnregisterForm, but the interface itself enforces no order between them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Quaratia.Constants;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using AxColor = global::XrKJ.WrKo;
using TextFormat = global::TextFormatting.TextFormat;
using AxFont = global::orKY.DrKi;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxImage = global::BrbP.Jrb4;

namespace Quaratia.Platform.Adaptors
{
    public interface IUnoFormAdaptorHelper
    {
        IClipboardService Clipboard { get; }

        IDialogService Dialogs { get; }

        IFontService Fonts { get; }

        ICursorService Cursors { get; }

        IDragDropService DragDrop { get; }

        ISpellChecker SpellChecker { get; }

        IKeyboardState Keyboard { get; }

        Help Help { get; }

        bool IsHighContrast { get; }

        ElementView GetRootView(IWindowlessControlHost host);

        /// <summary>
        /// The host parameter is optional, so a container can be shown by location alone;
        /// CloseContainers and GetRootView, by contrast, require a host.
        /// </summary>
        void ShowContainerAt(ContainerInfo container, AxPoint location, IWindowlessControlHost host = null);

        void CloseContainers(IWindowlessControlHost host);

        AxPoint GetContainerLocation(ContainerInfo container);

        /// <summary>
        /// The params array gathers any trailing arguments, so a call with only a format string
        /// passes an empty args array; FlushLog is a separate call.
        /// </summary>
        void Log(string format, params object[] args);

        void FlushLog();

        TextLayout CreateTextLayout(TextFormat format, LineHeightOptions lineHeight);

        bool IsKeyDown(AxKeys key);

        AxKeys ModifierKeys { get; }

        /// <summary>
        /// IsBusy is one of the few properties here with a setter, so callers can change the busy
        /// state as well as read it.
        /// </summary>
        bool IsBusy { get; set; }

        AxDialogResult ShowMessageBox(string text, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon);

        AxDialogResult ShowDialog(DialogOptions options);

        void RegisterForm(IAxForm form);

        void ShowForm(IAxForm form, bool modal = false);

        void UnregisterForm(IAxForm form);

        double GetSystemDpiScale();

        bool IsUrl(string text);

        void OpenUrl(string url);

        bool IsValidFileName(string name);

        /// <summary>
        /// Try pattern: the bool result reports success and the handle comes back through the out
        /// parameter, whose nint type is a native-sized integer matching the process pointer width.
        /// </summary>
        bool TryLoadLibrary(string path, out nint handle);

        bool TryGetModuleHandle(string name, out nint handle);

        /// <summary>
        /// Takes the same nint handle type that TryLoadLibrary and TryGetModuleHandle return
        /// through their out parameters.
        /// </summary>
        void ReleaseLibrary(nint handle);

        bool IsFontInstalled(string fontFamily);

        void RefreshFonts();

        /// <summary>
        /// The refresh parameter defaults to true, so a call that passes only the theme gets
        /// refresh set to true.
        /// </summary>
        void ApplyTheme(ThemeSettings theme, bool refresh = true);

        string GetLocalizedString(string key);

        string GetResourcePath(string name);

        FolderBrowser CreateFolderBrowser(string initialPath = "");

        /// <summary>
        /// The constraint limits T to reference types implementing IWindowlessControl, so the
        /// returned control also exposes Dispose through that interface; omitted arguments give
        /// visible false, name null and focus false.
        /// </summary>
        T CreateControl<T>(bool visible = false, string name = null, bool focus = false) where T : class, IWindowlessControl;

        ProgressDialog CreateProgressDialog(IDialogOwner owner = null);

        DragDropData GetDragData();

        AxColor GetPixelColor(AxPoint point);

        ISettingsStore GetSettingsStore(bool roaming = false);

        AxBitmap ConvertBitmap(AxBitmap bitmap);

        AxImage OptimizeImage(AxImage image);

        void Exit();

        string ApplicationDataPath { get; }

        void OpenFolder(string path);

        void ShowHelp(string topic = "");

        void SetClipboardText(string text, string html);

        /// <summary>
        /// When no level is passed, GCLevel.Normal is used; the result reports memory as a
        /// MemoryStatus.
        /// </summary>
        MemoryStatus CollectGarbage(GCLevel level = GCLevel.Normal);

        bool IsFileInUse(FileInfo file);

        Stream OpenLogStream();

        Dictionary<Browser, string> GetInstalledBrowsers();

        bool IsScreenVisible(DisplayScreen screen);

        DisplayScreen GetScreen(AxPoint point);

        /// <summary>
        /// Unlike GetDpiScale, this one also takes a point and a value along with the host.
        /// </summary>
        double GetScaleAt(AxPoint point, double value, IWindowlessControlHost host);

        double GetDpiScale(IWindowlessControlHost host);

        Exception UnwrapException(Exception exception);

        string GetTempFolder(string subFolder = "");

        string GetOperatingSystemName();

        string GetMachineName();

        string GetUserName();

        string GetApplicationVersion();

        void RegisterListener(TcpListener listener);

        char GetKeyChar(AxKeys key);

        void OpenInBrowser(string url, Browser browser);

        /// <summary>
        /// The caller states both the source and the target format, plus a target size; the
        /// converted data comes back as a new Stream.
        /// </summary>
        Stream ConvertImage(Stream source, AxImageFormat sourceFormat, AxSize size, AxImageFormat targetFormat);

        void BringToFront();

        AxFont CreateFont(string family, double size);

        void Restart();
    }
}
