using System;
using System.Collections.Generic;
using System.Linq;
namespace txdp {
    /// <summary>
    /// Base for a style map: MmKJ holds the public styles, vmKu the hidden ones and WmKq maps old
    /// style ids to their replacements (build A: MAOu.pAOZ, build B: trea.jreB).
    /// </summary>
    public abstract class QxdD<TStyle> : pxsC.gxsT
      where TStyle : XxxR.jxx6 {
        private TStyle defaultStyle; public TStyle DefaultStyle { get{return defaultStyle;}set{defaultStyle=value;}}

        public List<TStyle> MmKJ = new List<TStyle>();

        public List<TStyle> vmKu = new List<TStyle>(); public IEnumerable<TStyle> emKy() => MmKJ.Concat(new TStyle[]{DefaultStyle});

        public Dictionary<Guid, Guid> WmKq = new Dictionary<Guid, Guid>(); public IEnumerable<TStyle> omK0() => MmKJ.Concat(vmKu);

        public abstract TStyle QCEb(TStyle style = null);

        protected virtual IEnumerable<TStyle> StylesNamedLike(TStyle style) => MmKJ;

        public IEnumerable<string> Am16(TStyle style) => StylesNamedLike(style).Select(s => s.Name);
        // Some styles are incompatibly changed between version
        // when this occurs, we add an id mapping in here to fix up lookups of those ids
        private Guid RemapId(Guid id) {
            if (WmKq.ContainsKey(id)) return WmKq[id];
            else return id;
        }
        // Get a hidden style by Id (enumerate a list)
        private TStyle HiddenStyle(Guid id) => vmKu.FirstOrDefault(style => style.Id == id);

        // resets the style lookup caches
        public void Qm1X() {
            styleCache.Clear();
            styleCacheWithBase.Clear();
        }

        readonly Dictionary<Guid, TStyle> styleCacheWithBase = new Dictionary<Guid, TStyle>();
        readonly Dictionary<Guid, TStyle> styleCache = new Dictionary<Guid, TStyle>();
        // Get a style by Id (dictionary lookup) across default and hidden styles
        public TStyle em1A(Guid id, bool includeBase = true) {
            TStyle result;
            if (includeBase) {
                if (styleCacheWithBase.TryGetValue(id, out result)) return result;
                // A lookup that finds nothing stores null, so the same id keeps returning null
                // until the caches are reset.
                return styleCacheWithBase[id] = FindStyle(id, true);
            }
            if (styleCache.TryGetValue(id, out result)) return result;
            return styleCache[id] = FindStyle(id, false);
        }

        private TStyle FindStyle(Guid id, bool includeBase) {
            // A remapped id is tried first, and the original id is used only when the replacement
            // is not found.
            if (WmKq.ContainsKey(id)) {
                // The hidden styles are searched only when includeBase is true.
                var r = MmKJ.FirstOrDefault(style => style.Id == RemapId(id)) ?? (includeBase ? HiddenStyle(RemapId(id)) : default);
                if (r != null) return r;
            }
            return MmKJ.FirstOrDefault(style => style.Id == id) ?? (includeBase ? HiddenStyle(id) : default);
        }

        // this is the list of style changed listeners
        readonly pIyO.SimpleWeakEvent styleChangedHandlers = new pIyO.SimpleWeakEvent();
        public void FmKs(EventHandler handler) { styleChangedHandlers.Add(handler, true); }
        /// <summary>
        /// The caches are cleared before the listeners run, so handlers that look up styles see
        /// current data.
        /// </summary>
        public void kmKw(EventArgs args){Qm1X(); styleChangedHandlers.Raise(this, args);}

        protected QxdD(gzw.qzn owner) : base(owner){}
        protected QxdD(gzw.qzn owner, Guid id) : base(owner, id){}
        /// <summary>
        /// Styles with remapped ids move from the public list to the hidden list, and their
        /// replacements come back in at the same index, which keeps the order.
        /// </summary>
        protected override void OnLoadComplete() {
            // replace styles whose ids have been remapped by their replacements from the hidden styles
            foreach (var id in MmKJ.Select(q => q.Id).ToList()) {
                var newId = RemapId(id);
                if (newId != id) {
                    var s = MmKJ.FirstOrDefault(style => style.Id == id);
                    if (s != null) {
                        var i = MmKJ.IndexOf(s);
                        MmKJ.Remove(s);
                        vmKu.Add(s);
                        var replacement = vmKu.FirstOrDefault(style => style.Id == newId);
                        // If there is no hidden replacement, the old style stays hidden and the
                        // public list gets one entry shorter.
                        if (replacement != null) {
                            vmKu.Remove(replacement);
                            MmKJ.Insert(i, replacement);
                        }
                    }
                }
            }
            // The base step runs only after the lists have been fixed up.
            base.OnLoadComplete();
        }
    }
}
