using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace YwE
{
    /// <summary>
    /// Lays out and draws one render string (build C's twin of build A's TextRendererBase).
    /// Measured layouts are kept in per-thread caches keyed by string, width and line height.
    /// </summary>
    public abstract class hwh
    {
        /// <summary>
        /// Static and shared across threads; picks which per-thread cache receives new layouts.
        /// </summary>
        public static bool ysrE;

        private static readonly System.Threading.ThreadLocal<Rln.bl0<ExC0, MxCO>> s_recentCache =
            new System.Threading.ThreadLocal<Rln.bl0<ExC0, MxCO>>(() => new Rln.bl0<ExC0, MxCO>());

        private static readonly System.Threading.ThreadLocal<Rln.bl0<ExC0, MxCO>> s_mainCache =
            new System.Threading.ThreadLocal<Rln.bl0<ExC0, MxCO>>(() => new Rln.bl0<ExC0, MxCO>());

        private static readonly System.Threading.ThreadLocal<Rln.bl0<ExC0, MxCO>> s_alternateCache =
            new System.Threading.ThreadLocal<Rln.bl0<ExC0, MxCO>>(() => new Rln.bl0<ExC0, MxCO>());

        private readonly LineHeightOptions _lineHeight;

        private readonly y2G.f28 _renderString;

        protected hwh(y2G.f28 renderString, LineHeightOptions lineHeight)
        {
            VxDz.txDm.oWct5B();
            _renderString = renderString;
            _lineHeight = lineHeight;
        }

        private static Rln.bl0<ExC0, MxCO> StoreCache => ysrE ? s_alternateCache.Value : s_mainCache.Value;

        public LineHeightOptions Isr1()
        {
            return _lineHeight;
        }

        protected y2G.f28 RenderString => _renderString;

        public abstract void TCSv(Ix7j.jx7C graphics, gxqi.Qxqy rect, AxStringAlignment alignment = AxStringAlignment.Near, bool clip = false, AxStringTrimming trimming = AxStringTrimming.Word);

        protected abstract MxCO OCSQ(double width);

        public abstract List<ValueTypes.ValuePair<G2L.B2j, global::Geometry.Vector2D>> MCS2(gxqi.Qxqy rect);

        public abstract double dCSR(HxxX.lxxp style);

        public abstract List<int> UCSM(double width);

        public Dictionary<VNQ.sNA, List<gxqi.Qxqy>> Vs6r(double width)
        {
            return ECSA(width, true).Fragments;
        }

        /// <summary>
        /// The width returned is the width asked for; only the height comes from the layout.
        /// </summary>
        public global::Quaratia.SizeD Qs6p(double width, bool cache = true)
        {
            return new global::Quaratia.SizeD(width, ECSA(width, cache).Size.Height);
        }

        /// <summary>A width of 10000 stands in for unbounded.</summary>
        public global::Quaratia.SizeD Vs6X(bool cache = true)
        {
            return ECSA(10000d, cache).Size;
        }

        public virtual MxCO ECSA(double width, bool wrap = true)
        {
            // The key always uses the default line height and non-strict matching.
            ExC0 key = new ExC0(RenderString, width, LineHeightOptions.Default, false);
            // During the lookup a cached key of another width may match (see ExC0.Matches).
            ExC0.AllowWiderMatch = RenderString.Multiple();
            bool missedRecent = false;
            // Lookup order is recent, then main, then alternate.
            MxCO result = s_recentCache.Value[key];
            if (result == null)
            {
                missedRecent = true;
                result = s_mainCache.Value[key] ?? s_alternateCache.Value[key];
            }
            ExC0.AllowWiderMatch = false;
            if (result == null)
            {
                result = OCSQ(width);
                key.SpecialWidth = result.GetValidWidth(width);
                // Stored in the main or alternate cache only when the caller asks for caching.
                if (wrap)
                {
                    StoreCache[key] = result;
                }
            }
            // Hits outside the recent cache and fresh results are copied into the recent cache.
            if (missedRecent)
            {
                s_recentCache.Value[key] = result;
            }
            return result;
        }

        /// <summary>
        /// Size of plain text in the font, black, near-aligned and wrapping; null or empty text is
        /// zero, and a width of 0 or less means unbounded (10000).
        /// </summary>
        public static global::Quaratia.SizeD Ps6A(object text, object font, LineHeightOptions lineHeight, double maxWidth = 10000d, bool useCache = true)
        {
            if (string.IsNullOrEmpty((string)text))
            {
                return global::Quaratia.SizeD.Zero;
            }
            hwh renderer = AppRuntime.AppHost.Services.WCt1(new y2G.f28((string)text, (pxAF.gxAJ)font, nxAg.NxAU.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), lineHeight);
            double width = maxWidth <= 0d ? 10000d : maxWidth;
            return renderer.ECSA(width, true).Size.Ceiling();
        }

        /// <summary>
        /// Cache key: the hash is the string's alone, so keys for one string at other widths can
        /// match when wider matching is on.
        /// </summary>
        public class ExC0
        {
            private readonly y2G.f28 _renderString;

            private readonly double _width;

            /// <summary>Shared by every key in the process; ECSA sets it around lookups.</summary>
            internal static bool AllowWiderMatch;

            private readonly bool _strictMatch;

            private readonly LineHeightOptions _lineHeight;

            /// <summary>Set after measuring, before the key is stored.</summary>
            internal double SpecialWidth { private get; set; }

            public ExC0(y2G.f28 renderString, double width, LineHeightOptions lineHeight = LineHeightOptions.Default, bool strictMatch = false)
            {
                VxDz.txDm.oWct5B();
                _renderString = renderString;
                _width = width;
                _lineHeight = lineHeight;
                SpecialWidth = 2147483647.0;
                _strictMatch = strictMatch;
            }

            private bool Matches(ExC0 other)
            {
                if (other == null)
                {
                    return false;
                }
                if (other._width != _width && (!AllowWiderMatch || other._width < SpecialWidth))
                {
                    return false;
                }
                if (_lineHeight != other._lineHeight)
                {
                    return false;
                }
                return other._renderString.Equals(_renderString, _strictMatch);
            }

            public override bool Equals(object obj)
            {
                return Matches(obj as ExC0);
            }

            public override int GetHashCode()
            {
                return _renderString.GetHashCode();
            }
        }

        /// <summary>
        /// A measured layout: its size, the bounds of each marked range and whether it was trimmed
        /// (or ran over more than one line).
        /// </summary>
        public class MxCO
        {
            private readonly global::Quaratia.SizeD _size;

            private readonly Dictionary<VNQ.sNA, List<gxqi.Qxqy>> _fragments;

            private readonly bool _isTrimmed;

            public MxCO(global::Quaratia.SizeD size, Dictionary<VNQ.sNA, List<gxqi.Qxqy>> fragments, bool isTrimmed)
            {
                VxDz.txDm.oWct5B();
                _size = size;
                _fragments = fragments;
                _isTrimmed = isTrimmed;
            }

            public global::Quaratia.SizeD Size => _size;

            public Dictionary<VNQ.sNA, List<gxqi.Qxqy>> Fragments => _fragments;

            /// <summary>
            /// The int maximum means valid only at the exact width: trimmed layouts, layouts wider
            /// than asked, and layouts with fragments.
            /// </summary>
            public double GetValidWidth(double width)
            {
                if (_isTrimmed || width < Size.Width || (_fragments != null && _fragments.Count > 0))
                {
                    return 2147483647.0;
                }
                return Size.Width;
            }
        }
    }
}
