using System;
using System.Collections.Generic;

namespace IEx
{
    /// <summary>
    /// The saved page style of a page style edit (LEs; build C's page style editor uqr.XqI changes
    /// it through f0aU().SetProp): copies of the page's own style and of each view's style, made
    /// when the edit starts. No build holds a twin; the members are the ones LEs calls (the
    /// constructor and yvJr) and the Apply every edit state has, in the way of the repeater style
    /// state GEQ.sEA.n9P.
    /// </summary>
    public class I9l : global::MelsaVanLib.Edits.TargetState<yFn.SFf>
    {
        private readonly Rxx1.cxx5 ownStyle;
        private readonly Dictionary<Guid, Rxx1.cxx5> adaptiveStyles = new Dictionary<Guid, Rxx1.cxx5>();

        public I9l(yFn.SFf page) : base(page)
        {
            // Copies, so that later edits of the live styles leave the saved state as it was.
            ownStyle = CopyStyle(page, page.StoredOwnStyle);
            foreach (KeyValuePair<Guid, Rxx1.cxx5> entry in page.StoredAdaptiveStyles)
            {
                adaptiveStyles[entry.Key] = CopyStyle(page, entry.Value);
            }
        }

        /// <summary>
        /// Puts fresh copies of the saved styles back on the page, so applying the same state twice
        /// gives the same result; a view style added since the state was saved is dropped.
        /// </summary>
        public override void Apply()
        {
            Target.StoredOwnStyle = CopyStyle(Target, ownStyle);
            Target.StoredAdaptiveStyles.Clear();
            foreach (KeyValuePair<Guid, Rxx1.cxx5> entry in adaptiveStyles)
            {
                Target.StoredAdaptiveStyles[entry.Key] = CopyStyle(Target, entry.Value);
            }
        }

        /// <summary>
        /// True when the page's styles differ from the saved ones (LEs.vCYT reports the edit as a
        /// change then): the own style, or a view style that is new, gone or changed. A style the
        /// page made empty on first read (SFf makes them on demand) counts as no style.
        /// </summary>
        public bool yvJr(yFn.SFf page)
        {
            if (!SameStyle(ownStyle, page.StoredOwnStyle))
            {
                return true;
            }
            HashSet<Guid> viewIds = new HashSet<Guid>(adaptiveStyles.Keys);
            viewIds.UnionWith(page.StoredAdaptiveStyles.Keys);
            foreach (Guid viewId in viewIds)
            {
                Rxx1.cxx5 saved, current;
                adaptiveStyles.TryGetValue(viewId, out saved);
                page.StoredAdaptiveStyles.TryGetValue(viewId, out current);
                if (!SameStyle(saved, current))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool SameStyle(Rxx1.cxx5 saved, Rxx1.cxx5 current)
        {
            if (saved == null || current == null)
            {
                return (saved == null || saved.IsEmpty()) && (current == null || current.IsEmpty());
            }
            return Rxx1.cxx5.Lm49(saved, current);
        }

        /// <summary>
        /// A copy of the style with the same id and its own copies of every setting, overridden or
        /// not; null stays null.
        /// </summary>
        private static Rxx1.cxx5 CopyStyle(yFn.SFf page, Rxx1.cxx5 style)
        {
            if (style == null)
            {
                return null;
            }
            Rxx1.cxx5 copy = new Rxx1.cxx5(page, style.Id);
            foreach (dxd7.PropertyValue prop in style.Props)
            {
                copy.OmWp(prop, false);
            }
            return copy;
        }
    }
}
