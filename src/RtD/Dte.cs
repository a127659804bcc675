using System;

namespace RtD
{
    /// <summary>
    /// The window that shows one popup container (build C; VxLC.SxLT is the one): the platform
    /// services (PtU.PopupHandlerBackend) place it, drag it, add the windows opened from it and
    /// close it, and drop it once it is hidden.
    /// </summary>
    public interface Dte
    {
        nfA.afH ContainerInfo { get; }

        tn0.Vnt WindowlessControlHost { get; }

        global::Geometry.Vector2D AxLocation { get; set; }

        bool Visible { get; }

        bool CloseOnOuterMouseClick { get; set; }

        event EventHandler VisibleChanged;

        void AddWindow(GnV.JnP window);

        void DragPopup();

        void ClosePopup();
    }
}
