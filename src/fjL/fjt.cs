using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace fjL
{
    /// <summary>
    /// Build B's layout of a render string (t5S.a5n) with a line-height option: measures the text
    /// at a width, with the areas of its links, and draws it. orEo.RrE8 lays it out with
    /// DirectWrite; IBd.mB3 takes its sizes from a text box.
    /// </summary>
    public abstract class fjt
    {
        /// <summary>The width that stands for "no wrapping": wide enough for any line.</summary>
        private const double UnwrappedWidth = 10000d;

        protected fjt(t5S.a5n renderString, LineHeightOptions option)
        {
            RenderString = renderString;
            LineHeightOption = option;
        }

        public t5S.a5n RenderString { get; private set; }

        public LineHeightOptions LineHeightOption { get; private set; }

        /// <summary>
        /// The size of plain text in font at width (see B7o.O78.yq59, which lays it out as black,
        /// near-aligned text).
        /// </summary>
        public static xrnm.wrnp IYXi(object text, object font, LineHeightOptions options, double width = UnwrappedWidth, bool wordWrap = true)
        {
            return B7o.O78.yq59(text, font, options, width, wordWrap);
        }

        /// <summary>
        /// The layout at width, whatever the flag (build A's twin Layout(width, cache) only
        /// decides caching with it; this build keeps no cache).
        /// </summary>
        public virtual jrhO xF8j(double width, bool wrap = true)
        {
            return JF88(width);
        }

        protected virtual jrhO JF88(double width)
        {
            return AnalysisActionArea(width);
        }

        /// <summary>The size, the link areas and whether any paragraph takes more than one line, at width.</summary>
        protected abstract jrhO AnalysisActionArea(double width);

        /// <summary>The size the text takes unwrapped.</summary>
        public xrnm.wrnp QYXR(bool wrap)
        {
            return xF8j(UnwrappedWidth, wrap).Size;
        }

        /// <summary>The areas of the links at width, keyed by each link's span in the text.</summary>
        public Dictionary<CiN.Kie, List<DrxM.prxs>> EYXu(double width)
        {
            return xF8j(width, true).ActionAreas;
        }

        /// <summary>Draws the text into rect of the target.</summary>
        public void eF8E(lrbk.FrbA target, DrxM.prxs rect, AxStringAlignment alignment = AxStringAlignment.Near, bool clip = false, AxStringTrimming trimming = AxStringTrimming.Word)
        {
            DrawString(target, rect, alignment, clip, trimming);
        }

        public abstract void DrawString(lrbk.FrbA renderTarget, DrxM.prxs rect, AxStringAlignment alignment = AxStringAlignment.Near, bool clip = false, AxStringTrimming trimming = AxStringTrimming.Word);

        /// <summary>The height of one line in the font of style.</summary>
        public abstract double CalculateStandardLineHeight(Err8.rrra style);

        /// <summary>The length of each line at layoutWidth, paragraph after paragraph.</summary>
        public abstract List<int> FindLineBreakPositions(double layoutWidth);

        /// <summary>A measured layout: its size, the areas of its links, and whether it wraps.</summary>
        public class jrhO
        {
            public jrhO(xrnm.wrnp size, Dictionary<CiN.Kie, List<DrxM.prxs>> actionAreas, bool multiline)
            {
                Size = size;
                ActionAreas = actionAreas;
                Multiline = multiline;
            }

            public jrhO(System.Drawing.Size size, Dictionary<CiN.Kie, List<DrxM.prxs>> actionAreas, bool multiline)
                : this(new xrnm.wrnp(size.Width, size.Height), actionAreas, multiline)
            {
            }

            public xrnm.wrnp Size { get; private set; }

            /// <summary>The areas of the links, keyed by their span in the text; null when not measured.</summary>
            public Dictionary<CiN.Kie, List<DrxM.prxs>> ActionAreas { get; private set; }

            /// <summary>True when some paragraph takes more than one line.</summary>
            public bool Multiline { get; private set; }
        }

        /// <summary>
        /// The key layouts are cached by: the render string (compared as for rendering when
        /// forRender is set), the width and the line-height option.
        /// </summary>
        public sealed class Prh7
        {
            private readonly t5S.a5n source;
            private readonly double width;
            private readonly LineHeightOptions option;
            private readonly bool forRender;

            public Prh7(t5S.a5n source, double width, LineHeightOptions option, bool forRender)
            {
                this.source = source;
                this.width = width;
                this.option = option;
                this.forRender = forRender;
            }

            public override bool Equals(object obj)
            {
                Prh7 other = obj as Prh7;
                if (other == null || width != other.width || option != other.option || forRender != other.forRender)
                {
                    return false;
                }
                if (ReferenceEquals(source, other.source))
                {
                    return true;
                }
                return !ReferenceEquals(source, null) && source.Equals(other.source, forRender);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    int hash = ReferenceEquals(source, null) ? 0 : source.GetHashCode();
                    hash = hash * 397 ^ width.GetHashCode();
                    hash = hash * 397 ^ (int)option;
                    return hash * 397 ^ (forRender ? 1 : 0);
                }
            }
        }
    }
}
