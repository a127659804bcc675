/*
 * Holds a fill's kind and an on/off flag as plain settable properties, so a new fill starts
 * disabled.
 */
namespace Quaratia.Axvg.Graphics {
    public class Fill {
        private FillType type = default;
        private bool enabled = default;

        public FillType Type {
            get => type;
            set { type = value; }
        }

        public bool Enabled {
            get => enabled;
            set { enabled = value; }
        }
    }
}
