/*
 * pAOZ is a base for style collections that keeps visible styles in WAAM and hidden styles in
 * rAAq. NAAL maps outdated style ids to their replacement ids. Lookups by id go through FindStyle,
 * which tries the remapped id before the original id. It searches WAAM first and, when base
 * lookups are allowed, the hidden list next. GAO5 caches these results in two dictionaries, and
 * YAOz clears both caches before raising StyleChanged. The yLCi override, before deferring to the
 * base, swaps each remapped visible style for its hidden replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CO4U;
namespace MAOu {
    public abstract class pAOZ<TStyle> : wORE.RORG
      where  TStyle :  gO41 {
        private TStyle defaultStyle; public TStyle DefaultStyle { get{return defaultStyle;}set{defaultStyle=value;}}

        public List<TStyle> WAAM = new List<TStyle>();

        public List<TStyle> rAAq = new List<TStyle>(); public System.Collections.Generic.IEnumerable<TStyle> uAAc() => eVaz.mVap.dVDx<TStyle>(WAAM, new TStyle[]{DefaultStyle});

        public Dictionary<System.Guid, System.Guid> NAAL = new Dictionary<System.Guid, System.Guid>(); public System.Collections.Generic.IEnumerable<TStyle> zAAI() => eVaz.mVap.IV74<TStyle>(WAAM, rAAq);

        public abstract TStyle YFr7(TStyle style = null);

        /// <summary>
        /// By default the style argument is ignored and every visible style is returned; subclasses
        /// can narrow the list per style.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TStyle> bFgq(TStyle style) => WAAM;

        public System.Collections.Generic.IEnumerable<string> AAOD(TStyle style) => bFgq(style).Select(s => s.Name);
        // Some styles are incompatibly changed between version
        // when this occurs, we add an id mapping in here to fix up lookups of those ids
        private System.Guid RemapId(System.Guid id) {
            if (NAAL.ContainsKey(id)) return NAAL[id];
            else return id;
        }
        // Get a style by Id (enumerate a list)
        public TStyle gAO6(System.Guid id) => eVaz.mVap.vV7G<TStyle>(rAAq, style => style.Id == id);

        // resets the style lookup caches
        public void KAOP() {
            styleCache.Clear();
            styleCacheWithBase.Clear();
        }

        readonly Dictionary<System.Guid, TStyle> styleCacheWithBase = new Dictionary<System.Guid, TStyle>();
        readonly Dictionary<System.Guid, TStyle> styleCache = new Dictionary<System.Guid, TStyle>();
        // Get a style by Id (dictionary lookup) across default and hidden styles
        public TStyle GAO5(System.Guid id, bool includeBase = true) {
            TStyle result;
            if (includeBase) {
                if (styleCacheWithBase.TryGetValue(id, out result)) return result;
                return styleCacheWithBase[id] = FindStyle(id, true);
            }
            if (styleCache.TryGetValue(id, out result)) return result;
            return styleCache[id] = FindStyle(id, false);
        }

        private TStyle FindStyle(System.Guid id, bool includeBase) {
            if (NAAL.ContainsKey(id)) {
                // When a remapped id cannot be found, lookup falls through to the original id
                // below.
                var r = eVaz.mVap.vV7G<TStyle>(WAAM, style => style.Id == RemapId(id)) ?? (includeBase ? gAO6(RemapId(id)) : default);
                if (r != null) return r;
            }
            return eVaz.mVap.vV7G<TStyle>(WAAM, style => style.Id == id) ?? (includeBase ? gAO6(id) : default);
        }

        /// <summary>
        /// The id vAUD.LAU7.kAOB returns DefaultStyle directly without touching the caches; any
        /// other id goes to GAO5 with hidden styles included.
        /// </summary>
        public TStyle pAO8(System.Guid id) => id == vAUD.LAU7.kAOB ? DefaultStyle : GAO5(id);

        /// <summary>
        /// Name lookup covers visible styles only.
        /// </summary>
        public TStyle BAOJ(string name) => eVaz.mVap.vV7G<TStyle>(WAAM, style => style.Name == name);

        // this is the list of style changed listeners
        readonly pIyO.SimpleWeakEvent styleChangedHandlers = new pIyO.SimpleWeakEvent();
        public event System.EventHandler StyleChanged { add {styleChangedHandlers.Add(value, true);} remove {styleChangedHandlers.Remove(value);} }
        /// <summary>
        /// Caches are cleared before listeners run, so handlers that look styles up again see fresh
        /// results.
        /// </summary>
        public void YAOz(System.EventArgs args){KAOP(); styleChangedHandlers.Raise(this, args);}
        string styleLabel = "";

        protected pAOZ(cOam.GOad owner) : base(owner){}
        protected pAOZ(cOam.GOad owner, System.Guid id) : base(owner, id){}
        protected override void yLCi() {
            // replace styles whose ids have been remapped by their replacements from the hidden styles
            foreach (var id in WAAM.Select(q => q.Id).ToList()) {
                var newId = RemapId(id);
                if (newId != id) {
                    var s = eVaz.mVap.vV7G<TStyle>(WAAM, style => style.Id == id);
                    if (s != null) {
                        var i = WAAM.IndexOf(s);
                        WAAM.Remove(s);
                        rAAq.Add(s);
                        var replacement = eVaz.mVap.vV7G<TStyle>(rAAq, style => style.Id == newId);
                        if (replacement != null) {
                            rAAq.Remove(replacement);
                            WAAM.Insert(i, replacement);
                        }
                    }
                }
            }
            base.yLCi();
        }

        /// <summary>
        /// Sets JO8c, then calls WO4s and LO49 with the same names, in that order.
        /// </summary>
        protected  static void VAAx(gO41 style, zVPW.PVPe<Quaratia.Constants.PName> names, bool flag = false) {
            style.JO8c = true;
            style.WO4s(names);
            style.LO49(names, flag);
        }
    }
}
