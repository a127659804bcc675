using System;

namespace s2d
{
    /// <summary>
    /// A top-level program window as the rest of the program sees it; HrT4.frTE is the Windows
    /// Forms window that implements it.
    /// </summary>
    public interface o23
    {
        /// <summary>
        /// Bounds of the window on screen.
        /// </summary>
        DrxM.prxs Rect { get; }

        /// <summary>
        /// The display scale of the window: its dots per inch over 96.
        /// </summary>
        double ContentScale { get; }

        Quaratia.Platform.AxFormWindowState AxWindowState { get; }

        /// <summary>
        /// Runs the delegate on the window's thread.
        /// </summary>
        void Invoke(Delegate method);

        void BringToFront();

        void Close();

        event EventHandler VisibleChanged;

        event EventHandler Closed;

        event EventHandler Activated;

        event EventHandler Deactivate;

        event EventHandler Load;

        event EventHandler SizeChanged;

        /// <summary>
        /// Raised before the window closes, ahead of Closed.
        /// </summary>
        event EventHandler BeforeClosed;

        event EventHandler<P7V.y7K> CommandKeyPressed;
    }
}
