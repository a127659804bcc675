/*
 * Contract for a text element exposing alignment, line spacing, text and list style. Its default
 * members report word wrapping as Wrap and trimming as None unless an implementer supplies its
 * own.
 */
namespace C99
{
    public interface H9E : N90.Q9t
    {
        Quaratia.Platform.AxStringAlignment HorizontalAlignment { get; }

        double LineSpacing { get; }

        [System.Runtime.CompilerServices.SpecialName]
        a9v.l92 eCYb();

        string Text { get; }

        global::TextLists.TextListStyle ListInfo { get; }

        Quaratia.Platform.AxWordWrapping Wrapping
        {
            get
            {
                return Quaratia.Platform.AxWordWrapping.Wrap;
            }
        }

        Quaratia.Platform.AxStringTrimming Trimming
        {
            get
            {
                return Quaratia.Platform.AxStringTrimming.None;
            }
        }
    }
}
