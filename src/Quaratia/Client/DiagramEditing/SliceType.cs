using System;

namespace Quaratia.Client.DiagramEditing
{
    /// <summary>
    /// The mode of the slice tool, as flags: a horizontal cut, a vertical cut, both at once
    /// (BothSlices is the two bits, so it answers true to Horizontal and Vertical), or cropping,
    /// which is no slice at all.
    /// </summary>
    [Flags]
    public enum SliceType
    {
        Horizontal = 1,
        Vertical = 2,
        BothSlices = Horizontal | Vertical,
        Crop = 4
    }
}
