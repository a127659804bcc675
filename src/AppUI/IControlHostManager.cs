/*
 * Declares a disposable native wrapper that creates, tracks and releases ControlHost instances and
 * holds a shared layout value.
 */
namespace AppUI {
    public interface IControlHostManager : System.IDisposable, ttR.INativeWrapper
    {
        /// <summary>
        /// Only size and dock are required. Identity is nullable, visible defaults to true, and
        /// modal and owner default to off.
        /// </summary>
        Quaratia.UI.Controls.ControlHost CreateControlHost(global::Geometry.Size2D size, Quaratia.Platform.DockStyle dock, System.Nullable<KABK.fABu> identity = null, bool visible = true, bool modal = false, IAppWindow owner = null);
        [System.Runtime.CompilerServices.SpecialName] DUR8.YUR4 GetLayout();
        [System.Runtime.CompilerServices.SpecialName] void SetLayout(DUR8.YUR4 value);
        /// <summary>
        /// The dispose flag lets a caller release a host with or without disposing it.
        /// </summary>
        void ReleaseControlHost(Quaratia.UI.Controls.ControlHost host, bool dispose);
        bool ContainsControlHost(Quaratia.UI.Controls.ControlHost host);
    }
}
