using System;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace MelsaVan {
    public class LoremIpsumText : Q0K.K0N {
        private double loremIpsumHeight;

        public LoremIpsumText(sQP.HQ4 context) : base(context, global::Quaratia.Platform.Shape.Paragraph) { }

        public override bool lFjt() {
            return true;
        }
        protected override FRF.sR1 FFjq(sQP.HQ4 context, DrxM.prxs bounds) {
            VectorShape vLoremIpsum =  new VectorShape(context.Diagram.TngZ(), global::Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
            vLoremIpsum.Bgj3(bounds, true);
            vLoremIpsum.AttributedString = vLoremIpsum.FillWithLoremIpsum();
            // A large default until uF8c measures the real block height.
            loremIpsumHeight = 10000d;
            vLoremIpsum.AutoFitHeight = true;
            vLoremIpsum.Dgjd();
            return (FRF.sR1)vLoremIpsum;
        }
        protected override FRF.sR1 rFjz(sQP.HQ4 context, irxv.srxh location) {
            VectorShape vLoremIpsum =  new VectorShape(context.Diagram.TngZ(), global::Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
            vLoremIpsum.LoremIpsumOneLine(300d);
            vLoremIpsum.lgjI(location, true, true);
            vLoremIpsum.Dgjd();
            return (FRF.sR1)vLoremIpsum;
        }
        protected override void uF8c()
        {
            // Stores the measured height of one placeholder block, used as the divisor when
            // resizing.
            loremIpsumHeight = this.IO11().LoremIpsumSize().Size.LcI6();
            this.hO1W.GetStyleChain().VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
        }
        protected override void sF89(sQP.HQ4 context, lrbk.FrbA args) {
            base.sF89(context, args);
            // Rounds up so the blocks cover the height: a height of 250 with a block height of 60
            // gives 4.17, so 5 blocks.
            int count = (int)(System.Math.Ceiling(hO1W.Size.LcI6() / loremIpsumHeight));
            this.IO11().SetMultipleLoremIpsum(count);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected override bool SF8p() { return true; }

    }
}
