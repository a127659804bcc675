/*
 * Declares the application-wide service contract that the rest of the program reaches through one
 * object. It hands out managers for documents, preferences, networking, text, publishing, recent
 * files and modes. It shows and closes menus, messages, dialogs and windows, and reports keyboard
 * and display state. It logs, manages native handles, paths, fonts and images, and marshals work
 * onto the UI thread. The interface holds no state itself, so every call goes to whatever object
 * implements it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;

using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

using AppUI;
using CommonTypes;

namespace AppServices {
    public interface IApplication
    {
        /// <summary>
        /// Each Get or Set method marked SpecialName is a plain accessor-style method. A Get/Set
        /// pair with the same suffix, such as GetIsBusy and SetIsBusy, reads and writes one value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] UAky.SAkI GetDocumentManager();
        [System.Runtime.CompilerServices.SpecialName] y1l8.k1l4 GetPreferences();
        [System.Runtime.CompilerServices.SpecialName] zUTC.YUTD GetNetworkManager();
        [System.Runtime.CompilerServices.SpecialName] ITextServices GetTextServices();
        [System.Runtime.CompilerServices.SpecialName] xUTo.yUTh GetPublishManager();
        [System.Runtime.CompilerServices.SpecialName] zUT0.MUTe GetRecentFiles();
        [System.Runtime.CompilerServices.SpecialName] gUig.yUir GetModeManager();
        QUb8.RUb4 Help { get; }
        [System.Runtime.CompilerServices.SpecialName] bool GetIsInitialized();
        XOFN.YOFg GetHostContext(Quaratia.UI.Controls.ControlHost host);
        /// <summary>
        /// The host parameter defaults to null. CloseMenu takes a host and GetMenuLocation reads
        /// back where a given menu sits, so these three members work on the same menus.
        /// </summary>
        void ShowMenu(JU8a.Popup menu, global::Quaratia.Geometry.Vector2D location, Quaratia.UI.Controls.ControlHost host = null);
        void CloseMenu(Quaratia.UI.Controls.ControlHost host);
        global::Quaratia.Geometry.Vector2D GetMenuLocation(JU8a.Popup menu);
        /// <summary>
        /// Log takes a format string followed by its arguments. FlushLog and GetLogStream are the
        /// other members that work on the same log.
        /// </summary>
        void Log(string format, params object[] args);
        void FlushLog();
        TextRendering.TextRendererBase CreateTextLayout(T1Db.CompositeTextSpan style, LineHeightOptions lineHeight);
        bool IsKeyDown(Quaratia.Constants.AxKeys key);
        [System.Runtime.CompilerServices.SpecialName] Quaratia.Constants.AxKeys GetModifierKeys();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsBusy();
        [System.Runtime.CompilerServices.SpecialName] void SetIsBusy(bool value);
        AxDialogResult ShowMessage(string text, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon);
        AxDialogResult ShowDialog(bMPz.jMPp dialog);
        void OpenWindow(BMwZ.mMwX window);
        void ShowWindow(BMwZ.mMwX window, bool modal = false);
        void CloseWindow(BMwZ.mMwX window);
        double GetDisplayScale();
        bool CanOpen(string path);
        void OpenUrl(string url);
        bool IsFontInstalled(string name);
        /// <summary>
        /// Both Try methods report success as a bool and return a pointer-sized native handle
        /// through the out parameter. ReleaseHandle takes such a handle back.
        /// </summary>
        bool TryOpenHandle(string name, out nint handle);
        bool TryCreateHandle(string name, out nint handle);
        void ReleaseHandle(nint handle);
        bool IsProcessRunning(string name);
        void ActivateMainWindow();
        /// <summary>
        /// The async flag defaults to true. Callers pass false to request the other mode.
        /// </summary>
        void RunOnUIThread(SimpleCallback action, bool async = true);
        string GetLocalizedString(string key);
        string GetResourcePath(string name);
        zUR5.xURP CreateSession(string name = "");
        /// <summary>
        /// The constraint admits only reference types that implement XUkp.FUk2. IControlHost
        /// implements it, so it qualifies. The create and shared flags default to false and key
        /// defaults to null.
        /// </summary>
        T GetComponent<T>(bool create = false, string key = null, bool shared = false) where T : class, XUkp.FUk2;
        /// <summary>
        /// Returns an IControlHost; the owner window may be omitted.
        /// </summary>
        IControlHost CreateControlHost(IAppWindow owner = null);
        TUTK.GUTu GetClipboard();
        KABK.fABu HitTest(global::Quaratia.Geometry.Vector2D point);
        aUTS.KUTZ GetLicense(bool refresh = false);
        EAkj.xAkT Transform(EAkj.xAkT value);
        SOWk.CacheableImageSource OptimizeImage(SOWk.CacheableImageSource image);
        void Exit();
        [System.Runtime.CompilerServices.SpecialName] string GetVersion();
        void SetStatusText(string text);
        void ShowHelp(string topic = "");
        void SetPreference(string key, string value);
        /// <summary>
        /// The collection level defaults to GCLevel.Normal when no argument is given.
        /// </summary>
        YVS5.dVSP CollectGarbage(Quaratia.GarbageCollection.GCLevel level = Quaratia.GarbageCollection.GCLevel.Normal);
        bool IsFileLocked(FileInfo file);
        Stream GetLogStream();
        Dictionary<Browser, string> GetInstalledBrowsers();
        bool IsOnScreen(global::Geometry.Rect rect);
        global::Geometry.Rect GetScreenBounds(global::Quaratia.Geometry.Vector2D point);
        /// <summary>
        /// GetScaleAt takes a point, a starting scale and a host. GetHostScale needs only the host.
        /// </summary>
        double GetScaleAt(global::Quaratia.Geometry.Vector2D point, double scale, Quaratia.UI.Controls.ControlHost host);
        double GetHostScale(Quaratia.UI.Controls.ControlHost host);
        Exception WrapException(Exception exception);
        string GetTempDirectory(string subfolder = "");
        string GetAppDataDirectory();
        string GetDocumentsDirectory();
        string GetInstallDirectory();
        string GetLogDirectory();
        /// <summary>
        /// Accepts an already-built System.Net.Sockets.TcpListener rather than creating one.
        /// </summary>
        void RegisterListener(TcpListener listener);
        char GetKeyChar(Quaratia.Constants.AxKeys key);
        void OpenInBrowser(string url, Browser browser);
        /// <summary>
        /// Takes the source stream with its format, a target size and a target format, and returns
        /// the converted data as a new Stream.
        /// </summary>
        Stream ConvertImage(Stream source, AxImageFormat sourceFormat, global::Geometry.Size2D size, AxImageFormat targetFormat);
        void CheckForUpdates();
        FontServices.FontSpec CreateFont(string family, double size);
        void ReloadFonts();
        string NormalizePath(string path);
    }
}
