using System;

namespace mxHk
{
    /// <summary>
    /// Build C's stored gradient stop of older documents: a position and a colour, read by the
    /// stored linear gradient (WxHF.DxHJ). The readable twin is GradientStops/GradientStop.cs,
    /// left out of the build with the model fills.
    /// </summary>
    public class MxHN : pxsC.gxsT
    {
        private float position;
        private nxAg.NxAU color;

        public MxHN(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// The position along the gradient, truncated toward zero to two decimals (0.257 is kept
        /// as 0.25), as the twin stores it.
        /// </summary>
        public float AmIt()
        {
            return position;
        }

        private void SetPosition(float value)
        {
            if (value == 0f)
            {
                position = 0f;
                return;
            }
            position = (int)(value * 100f) / 100f;
        }

        public nxAg.NxAU HmIy()
        {
            return color;
        }

        public override string TypeName => wxDc.FxDB.bJku(300938);

        /// <summary>
        /// Reads the position and the colour (its packed value) under the keys the twin writes
        /// them with.
        /// </summary>
        public override void LoadObjectData()
        {
            SetPosition((float)Lmsk().Vszu(wxDc.FxDB.bJku(219402)));
            color = nxAg.NxAU.Um7f((int)Lmsk().Vszu(wxDc.FxDB.bJku(271228)));
        }
    }
}
