/*
 * Three border styles numbered 0 to 2, with None as the default.
 */
namespace Quaratia.Platform
{
    public enum BorderStyle
    {
        None,
        FixedSingle,
        Fixed3D
    }
}
