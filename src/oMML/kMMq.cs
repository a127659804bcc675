/*
 * Abstract base for brush definitions that build a render brush from a context, expose a color,
 * take a numeric adjustment and write themselves to XML. JMM9 picks the concrete subtype from the
 * runtime type of a source object.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace oMML {
    public abstract class kMMq {
        public abstract gAlY.qAlB wFct(NA5v.GA5f a);

        public static bool KMMF(object a, object b) {
            var aIsNull = a == null;
            var bIsNull = b == null;
            if (aIsNull && bIsNull) return true;
            if (aIsNull || bIsNull) return false;
            return a.Equals(b);
        }

        protected static KABK.fABu mMMs(double a, KABK.fABu b) {
            var alpha = b.A * a;
            // Example: alpha 200 with factor 0.5 gives 100; the int cast truncates toward zero.
            return b.WithAlpha((int) alpha);
        }

        public abstract KABK.fABu DFch();

        internal abstract void EFco(double a);

        internal static kMMq JMM9(object a) {
            var gradient = a as VABn.hABv;
            if (gradient != null) return uMMy.pMMI.oMMU(gradient);
            var other = a as jABW.vAB0;
            // Anything that is neither of the two types is cast to BrushBase and becomes a
            // solid-color brush.
            if (other == null) return new gMMd.fMMt(((uABq.BrushBase) a).Color);
            return vMAp.tMA2.FMMr(other);
        }

        internal abstract Dictionary<string, string> sFcm(bool a, out XElement b);
    }
}
