using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quaratia.Win32Wrapper;

namespace FxSb
{
    /// <summary>
    /// A registered window class and the creation of framework windows of that class (build C).
    /// On Windows the class is registered with the default window procedure and each window
    /// subclasses it through Windows Forms; elsewhere (Mono) no class is registered and the
    /// Windows Forms default class is used.
    /// </summary>
    public class KxSR
    {
        private const uint CsGlobalClass = 0x4000;
        private const int CwUseDefault = unchecked((int) 0x80000000);

        private readonly string className;

        private KxSR(string className)
        {
            this.className = className;
        }

        [DllImport("user32.dll", EntryPoint = "RegisterClassExW", SetLastError = true)]
        private static extern ushort RegisterClassEx(ref yxKK.ExKS windowClass);

        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandleW", CharSet = CharSet.Unicode)]
        private static extern nint GetModuleHandle(string moduleName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern nint GetProcAddress(nint module, string procName);

        /// <summary>
        /// Registers the class. A null cursor gives the standard arrow; IntPtr.Zero gives no class
        /// cursor, so the window sets its own. The class is global, so that Windows Forms finds it
        /// when it subclasses the class for each window.
        /// </summary>
        public static KxSR Create(string className, User32.WindowClassStyles style, Icon icon, Icon smallIcon,
            nint background, nint? cursor, string menuName)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return new KxSR(null);

            nint user32 = GetModuleHandle("user32.dll");
            var windowClass = new yxKK.ExKS
            {
                jJuO = (uint) Marshal.SizeOf(typeof(yxKK.ExKS)),
                QJu3 = style | (User32.WindowClassStyles) CsGlobalClass,
                nJux = GetProcAddress(user32, "DefWindowProcW"),
                VJug = GetModuleHandle(null),
                TJuR = icon?.Handle ?? IntPtr.Zero,
                EJuP = cursor ?? oxKq.CxK7.oJm9(IntPtr.Zero, new IntPtr(32512)),
                aJuQ = background,
                // The strings must outlive the registration, so they are never freed.
                MenuName = menuName == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(menuName),
                AJuK = Marshal.StringToHGlobalUni(className),
                BJui = smallIcon?.Handle ?? IntPtr.Zero
            };
            if (RegisterClassEx(ref windowClass) == 0)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            return new KxSR(className);
        }

        /// <summary>
        /// Creates a window of this class, in the order of CreateWindowEx's arguments. The factory
        /// makes the window object; the handler is asked about each message before the window's
        /// own handling. A missing position or size is left to the system (zero for a child
        /// window). Windows Forms supplies the module instance, so menu and instance must be null.
        /// </summary>
        public T pJvD<T>(Func<T> factory, string windowName, User32.WindowStyles style, User32.WindowExStyles exStyle,
            int? x, int? y, int? width, int? height, nint parent, nint? menu, nint? instance, Qxik.VxiN handler)
            where T : CxiR.Nxi6
        {
            if (menu.HasValue || instance.HasValue)
                throw new NotSupportedException();
            int unset = (style & User32.WindowStyles.WS_CHILD) != 0 ? 0 : CwUseDefault;
            var createParams = new CreateParams
            {
                ClassName = className,
                Caption = windowName,
                Style = unchecked((int) style),
                ExStyle = unchecked((int) exStyle),
                X = x ?? unset,
                Y = y ?? unset,
                Width = width ?? unset,
                Height = height ?? unset,
                Parent = parent
            };
            T window = factory();
            window.CreateHandle(createParams, handler);
            return window;
        }
    }
}
