/*
 * Creation parameters for a main window: resizable, maximizable, with a system menu, clip flags
 * and a taskbar button; position, size, names and class styles keep WindowPresenter's defaults.
 */
using Quaratia.Win32Wrapper;

namespace Mercury.Display.Presenter
{
    public class MainWindowPresenter : WindowPresenter
    {
        public override User32.WindowStyles Styles
        {
            get
            {
                // WS_BORDER together with WS_DLGFRAME equals WS_CAPTION, which gives the window a
                // title bar.
                return User32.WindowStyles.WS_BORDER | User32.WindowStyles.WS_SYSMENU |
                       User32.WindowStyles.WS_DLGFRAME | User32.WindowStyles.WS_CLIPCHILDREN |
                       User32.WindowStyles.WS_CLIPSIBLINGS | User32.WindowStyles.WS_MAXIMIZEBOX |
                       User32.WindowStyles.WS_SIZEBOX | User32.WindowStyles.WS_GROUP;
            }
        }

        public override User32.WindowExStyles ExStyles
        {
            get { return User32.WindowExStyles.WS_EX_APPWINDOW | User32.WindowExStyles.WS_EX_WINDOWEDGE; }
        }
    }
}
