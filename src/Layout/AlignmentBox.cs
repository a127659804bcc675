using Quaratia.Platform;

namespace Layout {
    /// <summary>
    /// The box that aligns its one child inside it, under the name the readable callers use: build
    /// C's Tto.JnPProvider.
    /// </summary>
    public class AlignmentBox : Tto.JnPProvider {
        public AlignmentBox(LayoutAlignment horizontal, LayoutAlignment vertical, global::Quaratia.RectD padding) : base(horizontal, vertical, padding) {
        }

        /// <summary>The space kept free around the box.</summary>
        public void SetMargin(global::Quaratia.RectD margin) {
            Margin = margin;
        }
    }
}
