using Quaratia.Platform;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The panel that aligns its child inside it, under the name the readable callers use: build
    /// C's Tto.JnPProvider.
    /// </summary>
    public class AlignPanel : Tto.JnPProvider
    {
        public AlignPanel(LayoutAlignment horizontal, LayoutAlignment vertical, global::Quaratia.RectD padding) : base(horizontal, vertical, padding)
        {
        }

        public void Add(GnV.JnP control, bool refresh = true)
        {
            AddControl(control, refresh);
        }
    }
}
