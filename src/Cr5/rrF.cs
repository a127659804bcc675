/*
 * Maps an ArrowStyle to the RPLineEnding used for it. Each of the five listed styles has a fixed
 * ending, and the names do not always match: Circle gives CrossBar and OpenArrow gives
 * FilledTriangle.
 */
using Quaratia.Document;
using Quaratia.Platform;



namespace Cr5
{
    abstract class rrF
    {
        public static RPLineEnding BgQ(ArrowStyle style)
        {
            switch (style)
            {
                case ArrowStyle.Arrow:
                    return RPLineEnding.SkinnyTriangle;
                case ArrowStyle.Circle:
                    return RPLineEnding.CrossBar;
                case ArrowStyle.Diamond:
                    return RPLineEnding.Diamond;
                case ArrowStyle.OpenArrow:
                    return RPLineEnding.FilledTriangle;
                case ArrowStyle.ReverseCrow:
                    return RPLineEnding.ReverseCrow;
            }
            // Any other style value yields None.
            return RPLineEnding.None;
        }
    }
}
