/*
 * Read-only view of a paragraph-level element; Wrapping and Trimming default to Wrap and None
 * unless an implementer overrides them.
 */
using Quaratia.Platform;
using d5XT;
using DA0b;
using DAAo;
using k_wP;
using M1kH;
using p1a0;
using p1a3;
using U1an;
using Y1ko;

namespace e1af
{
    public interface C1aQ : e1ae
    {
        AxStringAlignment HorizontalAlignment { get; }
        double LineSpacing { get; }
        string Text { get; }
        LAAh ListInfo { get; }

        D1av oL56();

        AxWordWrapping Wrapping => AxWordWrapping.Wrap;
        AxStringTrimming Trimming => AxStringTrimming.None;
    }
}
