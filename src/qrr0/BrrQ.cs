using Quaratia.Constants;

namespace qrr0
{
    /// <summary>
    /// Build B's source of text formatting (a text run, an object's style): the value of a style
    /// property by name, the typeface it makes, the typeface to draw with, and whether a
    /// typeface has to be built at all.
    /// </summary>
    public interface BrrQ
    {
        object ValueAsObject(PName name);

        bool MustGenerateTypeface { get; }

        NrKX.CrKf Typeface { get; }

        NrKX.CrKf TypefaceForRender { get; }
    }
}
