using System;
using System.Collections.Generic;
using System.Linq;
namespace txdp {
    /// <summary>
    /// Base for a style map: WAAM holds the public styles, rAAq the hidden ones and NAAL maps old
    /// style ids to their replacements (build A: MAOu.pAOZ).
    /// </summary>
    public abstract class QxdD<TStyle> : pxsC.gxsT
      where TStyle : XxxR.jxx6 {
        private TStyle defaultStyle; public TStyle DefaultStyle { get{return defaultStyle;}set{defaultStyle=value;}}

        public List<TStyle> WAAM = new List<TStyle>();

        public List<TStyle> rAAq = new List<TStyle>();

        public Dictionary<System.Guid, System.Guid> NAAL = new Dictionary<System.Guid, System.Guid>();

        protected QxdD(gzw.qzn owner) : base(owner){}
        protected QxdD(gzw.qzn owner, System.Guid id) : base(owner, id){}
    }
}
