/*
 * Extension predicates that classify a SliceType value, some by exact equality with one member and
 * others by bit masking, so that callers such as SliceOverlayPanel.Update can decide which
 * controls to show.
 */
namespace Quaratia.Client.DiagramEditing
{
    using Platform;

    public static partial class SliceTypeExtensions
    {
        /// <summary>
        /// Exact equality, so a value that combines Crop with other bits returns false.
        /// </summary>
        public static bool Crop(this Quaratia.Client.DiagramEditing.SliceType type)
        {
            return type == Quaratia.Client.DiagramEditing.SliceType.Crop;
        }

        public static bool IsBothSlices(this Quaratia.Client.DiagramEditing.SliceType type)
        {
            return type == Quaratia.Client.DiagramEditing.SliceType.BothSlices;
        }

        /// <summary>
        /// True when the type shares any bit with BothSlices, so a value holding only part of
        /// BothSlices still counts as slicing.
        /// </summary>
        public static bool Slice(this Quaratia.Client.DiagramEditing.SliceType type)
        {
            return (type & Quaratia.Client.DiagramEditing.SliceType.BothSlices) != 0;
        }

        /// <summary>
        /// True only when every bit of Vertical is present, whatever other bits are also set.
        /// </summary>
        public static bool Vertical(this Quaratia.Client.DiagramEditing.SliceType type)
        {
            return (type & Quaratia.Client.DiagramEditing.SliceType.Vertical) == Quaratia.Client.DiagramEditing.SliceType.Vertical;
        }

        public static bool Horizontal(this Quaratia.Client.DiagramEditing.SliceType type)
        {
            return (type & Quaratia.Client.DiagramEditing.SliceType.Horizontal) == Quaratia.Client.DiagramEditing.SliceType.Horizontal;
        }

        internal static bool HasNoInstance()
        {
            return jEO == null;
        }
    }
}
