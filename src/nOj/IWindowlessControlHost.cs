namespace nOj
{
    /// <summary>
    /// Host for a control drawn without its own window handle.
    /// </summary>
    public interface IWindowlessControlHost : VOA.JOH, System.IDisposable
    {
        tn0.Vnt WindowlessControlHost { get;  }
        cxuS.UxuM GetControlSize();
        cxuS.UxuM GetControlSizeChanger();
        /// <summary>
        /// The size pair without DPI scaling lets callers store logical sizes and re-scale after
        /// UpdateDpiSettings.
        /// </summary>
        cxuS.UxuM GetControlSizeWithoutDpiChanging();
        void SetControlSizeWithoutDpiChanging(cxuS.UxuM size);
        Vxq4.vxqL GetLocation();
        void SetLocation(Vxq4.vxqL location);
        bool GetVisible();
        void SetVisible(bool visible);
        bool GetEnabled();
        void SetEnabled(bool enabled);
        void Refresh();
        void UpdateDpiSettings();
    }
}
