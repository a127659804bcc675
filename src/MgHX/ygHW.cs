/*
 * Shows an FCall expression as the display text of a diagram element built from a diagram object
 * and a source. Setting Expr picks the form: with BCb() true and two or more arguments, it builds
 * a regular-style label from fc8C() followed by the second argument in action style; otherwise it
 * uses plain fc8C() text.
 */
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;
using ggTZ;
using NNRb;
using YAA2;

namespace MgHX {
    public class ygHW : kgTX {
        private FCall expr;
        public ygHW (NAAJ diagramObject, uNRj source) {
            yCa (true);
            DiagramObject = diagramObject;
            ycJF (source.uNa6 ().ic2c ());
            tCu (source.uNa6 ());
        }
        public FCall Expr {
            get {
                return this.expr;
            }
            set {
                this.expr = value;
                // ArgToString below reads index 1, the second argument, so the styled form needs
                // at least two arguments.
                bool hasValueArgument = Expr.ArgCount >= 2;
                if (BCb () & hasValueArgument) {
                    AttributedString = c17M.P17A.N17j (new J1aX.q1aW[] {
                        fD0.rDe.PDZ (AIVB.sIVi.CIVm (lLQ0.ELQe.ULf1 (91818), new object[] { fc8C () }), TreeTextRunStyle.Regular),
                        fD0.rDe.PDZ (Expr.ArgToString (1, false, false), TreeTextRunStyle.Action)
                    });
                } else {
                    Text = fc8C ();
                }
            }
        }
    }
}
