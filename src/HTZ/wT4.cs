using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;

namespace HTZ {
    public class wT4 : xTK.vTS {
        private FCall expr;

        public wT4(Gxd9.MxdE diagramObject, kbm.bbw context) {
            VxDz.txDm.oWct5B();
            SetUsesAttributedText(true);
            DiagramObject = diagramObject;
            Hyl9(context.iMGV().dyZk());
            SetController(context.iMGV());
        }

        // Represents an expression (with the function call at the root of it)
        public FCall Expr {
            get {
                return expr;
            }
            set {
                expr = value;
                // The first argument is shown only when there are at least two arguments and IsSelected()
                // is true. Otherwise only the plain text is set.
                bool multipleArgs = Expr.ArgCount >= 2;
                if (IsSelected() && multipleArgs) {
                    // Two runs are built: the formatted call text in regular style, then the
                    // description of argument index 1 in action style.
                    AttributedString = Y2a.I2u.fv4T(new C9f.z9O[] { tQX.ElementBase.CreateLabel(hVv.VV2.IT1i(wxDc.FxDB.bJku(92734), new object[] { qylq() }), TreeTextRunStyle.Regular), tQX.ElementBase.CreateLabel(Expr.ArgToString(1, false, false), TreeTextRunStyle.Action) });
                    return;
                }
                Text = qylq();
            }
        }
    }
}
