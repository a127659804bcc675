/*
 * Holds styles in an active list (JnJm) and a removed list (vnJU), plus a map (wnJQ) that
 * redirects one style id to another. Id lookups go through FindStyle, which follows the redirect
 * and can fall back to removed styles, with results kept in one of two caches depending on whether
 * removed styles count. knJS empties both caches and then raises the registered change handlers.
 * The caches are cleared only by onJl or knJS, so callers that change the public lists or map must
 * call one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventArgs = System.EventArgs;
using Quaratia;
using Quaratia.Constants;
using ElI;
using nref;
using SzW;
using Vrr4;
using Xre0;

namespace trea {
    public abstract class jreB<TStyle> : MryA.pryg where TStyle : GroupElement {
        public abstract TStyle qF5o(TStyle template = null);

        protected jreB(SzW.rz2 context) : base(context) {}

        protected jreB(SzW.rz2 context, System.Guid id)
            : base(context, id)
        {}

        TStyle defaultStyle;
        /// <summary>
        /// Active styles; name lookups and the style list returned by bF5r use only this list.
        /// </summary>
        public System.Collections.Generic.List<TStyle> JnJm = new System.Collections.Generic.List<TStyle>();
        /// <summary>
        /// Removed styles; id lookups reach them only when removed styles are included.
        /// </summary>
        public System.Collections.Generic.List<TStyle> vnJU = new System.Collections.Generic.List<TStyle>();
        /// <summary>
        /// Maps a style id to its replacement id; it is consulted during lookup and again in
        /// OnLoadComplete.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, System.Guid> wnJQ = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
        /// <summary>
        /// Lookup results are cached per id, and null results are cached too, so a miss stays a
        /// miss until onJl runs.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<System.Guid, TStyle> withRemovedCache = new System.Collections.Generic.Dictionary<System.Guid, TStyle>();
        readonly System.Collections.Generic.Dictionary<System.Guid, TStyle> activeOnlyCache = new System.Collections.Generic.Dictionary<System.Guid, TStyle>();
        readonly EventHelpers.WeakEvent changedHandlers = new EventHelpers.WeakEvent();
        string tag = "";

        public TStyle DefaultStyle
        {
            get { return defaultStyle; }
            set { defaultStyle = value; }
        }

        public System.Collections.Generic.IEnumerable<TStyle> unJ4()
        {
            // DefaultStyle as one extra first element, even when it is null, then the active styles.
            return FHt.jHD.J2e5(JnJm, new[] { DefaultStyle });
        }

        public System.Collections.Generic.IEnumerable<TStyle> DnJk()
        {
            return FHt.jHD.b2e3(JnJm, vnJU);
        }

        /// <summary>
        /// Returns every active style whatever style is passed in; overrides can narrow the list.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TStyle> bF5r(TStyle style)
        {
            return JnJm;
        }

        public System.Collections.Generic.IEnumerable<string> cnJe(TStyle style)
        {
            return FHt.jHD.Select(bF5r(style), s => s.Name);
        }

        /// <summary>
        /// Follows only one redirect because every path returns on the first pass: with A→B and
        /// B→C, asking for A gives B.
        /// </summary>
        System.Guid ResolveId(System.Guid id)
        {
            while (true)
            {
                if (!wnJQ.ContainsKey(id))
                {
                    return id;
                }

                return wnJQ[id];
            }
        }

        public TStyle RnJu(System.Guid id)
        {
            return FHt.jHD.i2e2(vnJU, style => style.Id == id);
        }

        public void onJl()
        {
            withRemovedCache.Clear();
            activeOnlyCache.Clear();
        }

        public TStyle XnJR(System.Guid id, bool includeRemoved = true)
        {
            TStyle cached;

            if (includeRemoved)
            {
                if (withRemovedCache.TryGetValue(id, out cached))
                {
                    return cached;
                }

                // Cached in withRemovedCache only; activeOnlyCache is filled separately, so the
                // same id can be looked up twice.
                var found = FindStyle(id, true);
                var result = withRemovedCache[id] = found;
                return result;
            }
            else
            {
                if (activeOnlyCache.TryGetValue(id, out cached))
                {
                    return cached;
                }

                var result = activeOnlyCache[id] = FindStyle(id, false);
                return result;
            }
        }

        TStyle FindStyle(System.Guid id, bool includeRemoved)
        {
            // The redirect target is tried first, in active styles and then in removed ones. If
            // that finds nothing, the original id is tried the same way. Example: with A→B, B
            // missing and A in vnJU, includeRemoved false returns null while true returns A.
            if (wnJQ.ContainsKey(id))
            {
                var newId = ResolveId(id);
                TStyle style = FHt.jHD.i2e2(JnJm, style1 => style1.Id == newId) ?? (!includeRemoved ? null : RnJu(newId));
                if (style != null)
                {
                    return style;
                }
            }

            return FHt.jHD.i2e2(JnJm, style => style.Id == id) ?? (!includeRemoved ? null : RnJu(id));
        }

        public TStyle snJ3(System.Guid id)
        {
            // The reserved id zreQ.snyN bypasses both the caches and the redirect map. Any other
            // id is looked up with removed styles included.
            if (id == zreQ.snyN)
            {
                return DefaultStyle;
            }

            return XnJR(id);
        }

        public TStyle AnJF(string name)
        {
            return FHt.jHD.i2e2(JnJm, style => style.Name == name);
        }

        /// <summary>
        /// The second argument true is passed on to EventHelpers.WeakEvent.Add together with the handler.
        /// </summary>
        public void unJ6(System.EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }

        public void JnJs(System.EventHandler handler)
        {
            changedHandlers.Remove(handler);
        }

        public void knJS(System.EventArgs e)
        {
            // Caches are cleared before handlers run, so lookups made inside a handler see current
            // data.
            onJl();
            changedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Sets CnnV before calling Hnnj and AddDefaultProps with the same names; force is passed only to
        /// AddDefaultProps.
        /// </summary>
        protected static void gnJ5(GroupElement style, BGc.IGt<PName> names, bool force = false)
        {
            style.CnnV = true;
            style.Hnnj(names);
            style.AddDefaultProps(names, force);
        }

        protected override void OnLoadComplete()
        {
            // For an active style whose id is redirected, the style moves to vnJU and the target
            // from vnJU takes its index. Example: JnJm [X(A), Y], A→B, vnJU [Z(B)] becomes JnJm
            // [Z, Y], vnJU [X]. If the target is not in vnJU, the style only leaves the active
            // list.
            foreach (var id in FHt.jHD.c2ed(FHt.jHD.Select(JnJm, style => style.Id)))
            {
                var duplicateId = ResolveId(id);
                if (duplicateId != id)
                {
                    var style = FHt.jHD.i2e2(JnJm, s => s.Id == id);
                    if (style != null)
                    {
                        var indexToInsert = JnJm.IndexOf(style);
                        JnJm.Remove(style);
                        vnJU.Add(style);
                        var styleToInsert = FHt.jHD.i2e2(vnJU, s => s.Id == duplicateId);
                        if (styleToInsert != null)
                        {
                            vnJU.Remove(styleToInsert);
                            JnJm.Insert(indexToInsert, styleToInsert);
                        }
                    }
                }
            }

            base.OnLoadComplete();
        }
    }
}
