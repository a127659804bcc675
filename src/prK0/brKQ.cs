using System.Collections.Generic;

namespace prK0
{
    /// <summary>
    /// Build B's gradient brush (crKZ.LinearGradient, FrK8.RadialGradient): colour stops laid out
    /// over a frame, a rotated rect. The handles are kept in the frame's unit space, so the frame's
    /// matrix (qFWI) maps them onto the canvas.
    /// </summary>
    public abstract class brKQ : PrKP.xrK4
    {
        private qrxm.Irxp frame;

        private List<jrVc.SrVL> stops = new List<jrVc.SrVL>();

        /// <summary>The handles in unit space: the start (or centre), the end, and for a radial gradient a third.</summary>
        public irxv.srxh[] MnUv { get; set; }

        /// <summary>The brush's colour: its first stop's colour.</summary>
        public override XrKJ.WrKo Color => FHt.jHD.First<jrVc.SrVL>(OnUa()).Color;

        public qrxm.Irxp mnUW() => frame;

        public void nnUw(qrxm.Irxp value)
        {
            frame = value;
        }

        public IEnumerable<jrVc.SrVL> OnUa() => stops;

        /// <summary>The stops are copied, so the caller's sequence can change later.</summary>
        public void vnUH(IEnumerable<jrVc.SrVL> value)
        {
            stops = new List<jrVc.SrVL>(value);
        }

        /// <summary>The first handle on the canvas: where a linear gradient starts, a radial one's centre.</summary>
        public irxv.srxh Center() => mnUW().qFWI() * MnUv[0];

        /// <summary>The second handle on the canvas: where a linear gradient ends.</summary>
        public irxv.srxh fnUP() => mnUW().qFWI() * MnUv[1];
    }
}
