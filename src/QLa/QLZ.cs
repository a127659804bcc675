/*
 * Holds a custom flag, a primary and a secondary image asset, a text string and a changed flag.
 * Each is read and written through plain members with no checks or side effects. Setting a value
 * does not raise the changed flag; callers such as LL8 set it themselves.
 */
namespace QLa
{
    public class QLZ
    {
        private bool custom;

        private Yl3.ImageAsset primary;

        private Yl3.ImageAsset secondary;

        public string jg8B;

        private bool changed;

        public bool Custom
        {
            get
            {
                return custom;
            }
            set
            {
                custom = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Yl3.ImageAsset zg8Z()
        {
            return primary;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Ug8P(Yl3.ImageAsset value)
        {
            primary = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Yl3.ImageAsset Bg8w()
        {
            return secondary;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void gg8M(Yl3.ImageAsset value)
        {
            secondary = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool Wg8H()
        {
            return changed;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Lg8V(bool value)
        {
            changed = value;
        }

        public QLZ()
        {
            Lraj.eraw.uYtZJ6();
            // Text starts as an empty string, not null, while both flags start false and both
            // image assets start null.
            jg8B = "";
        }
    }
}
