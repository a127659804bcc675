/*
 * Extension predicates over SliceType. Crop and BothSlices need the value to match exactly, while
 * Slice, Vertical and Horizontal test flag bits, so one combined value can satisfy several of
 * them.
 */
using Quaratia.Client.DiagramEditing;

namespace EnumExtensions
{
    public static class SliceTypeExtensions
    {
        public static bool Crop(this SliceType type)
        {
            return type == SliceType.Crop;
        }

        public static bool BothSlices(this SliceType type)
        {
            return type == SliceType.BothSlices;
        }

        public static bool Slice(this SliceType type)
        {
            // One bit in common with BothSlices is enough here, unlike BothSlices(), which needs
            // the exact value.
            return (type & SliceType.BothSlices) != 0;
        }


        public static bool Vertical(this SliceType type)
        {
            return ((SliceType.Vertical & type) == SliceType.Vertical);
        }

        public static bool Horizontal(this SliceType type)
        {
            return ((SliceType.Horizontal & type) == SliceType.Horizontal);
        }
    }
}
