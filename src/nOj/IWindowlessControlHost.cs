/*
 * Disposable host contract for a windowless control that also implements VOA.JOH. It exposes three
 * size readings, location, visibility and enabled state, plus refresh and DPI updates.
 */
namespace nOj
{
    public interface IWindowlessControlHost : VOA.JOH, System.IDisposable
    {
        tn0.Vnt WindowlessControlHost { get;  }
        global::Quaratia.SizeD GetControlSize();
        global::Quaratia.SizeD GetControlSizeChanger();
        global::Quaratia.SizeD GetControlSizeWithoutDpiChanging();
        /// <summary>
        /// This is the only size setter, and it pairs with the getter above.
        /// </summary>
        void SetControlSizeWithoutDpiChanging(global::Quaratia.SizeD size);
        global::Geometry.Vector2D GetLocation();
        void SetLocation(global::Geometry.Vector2D location);
        bool GetVisible();
        void SetVisible(bool visible);
        bool GetEnabled();
        void SetEnabled(bool enabled);
        void Refresh();
        void UpdateDpiSettings();
    }
}
