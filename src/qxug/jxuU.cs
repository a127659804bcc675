/*
 * Holds stroke geometry lists with pen, box and join settings, and builds a Txje from the pen
 * width, the stored overridable style and the IW4v list.
 */
using System.Collections.Generic;
using Quaratia.Platform;
namespace qxug
{
    public partial class jxuU
    {
        private static readonly Rln.bl0<jxuU.Txje, jxuU.exjD> XWqL;
        public List<List<Oxq5.Axqg>> iWqz;
        public List<List<Oxq5.Axqg>> UW4w;
        public List<List<Oxq5.Axqg>> pW4t;
        public List<List<Oxq5.Axqg>> PW4h;
        public List<List<LxAn.xxAf>> xW4M;
        public List<List<LxAn.xxAf>> iW4y;
        public List<List<LxAn.xxAf>> OW4T;
        public double xW40;
        public List<List<LxAn.xxAf>> IW4v;
        public nxqb.IPointQuad dW4s;
        public Quaratia.Platform.BoxModel rW4m;
        public global::Strokes.StrokePen qW4W;
        public Quaratia.Platform.Drawing.LineJoin UW4B;
        private global::Overrides.OverridableValue<Sxxh.ixxc> LW4J;
        private static jxuU tdEB;
        /// <summary>
        /// Stores the overridable style that LWqA reads, so BWuN uses whichever style was set last.
        /// </summary>
        public void BWuc(global::Overrides.OverridableValue<Sxxh.ixxc> style)
        {
            LW4J = style;
        }
        public Sxxh.ixxc LWqA()
        {
            return LW4J.Value;
        }
        private jxuU.Txje BWuN(double value, bool flag)
        {
            // Combined width; for example, a pen width of 2 plus an xW40 of 1 gives 3.
            double totalWidth = qW4W.Width + xW40;
            bool hasBox = G2e.a2K.wvRH(rW4m);
            // Passed by ref so fWqH may replace IW4v before BWqV receives it.
            fWqH<LxAn.xxAf>(ref IW4v);
            BWqV<LxAn.xxAf>(IW4v);
            // Inset is 0 only when a pen is set and nWuz returns 0; otherwise it is 0.5.
            double inset = (qW4W != null && nWuz() == 0) ? 0d : 0.5;
            return new Txje(totalWidth, hasBox, IW4v, value, inset, this.LWqA().LineEnds, this.LWqA().LinePattern, this.LWqA().Fill.IsTransparent, flag);
        }
    }
}
