using System;
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;

namespace Obt
{
    /// <summary>
    /// Build C's row of the set-variable editor's list (yb2.Gb9.vW8): one global variable and the
    /// set call written for it. Build A holds the same class as iNCe.VariableValueNode, the
    /// readable files as MelsaVan.VariableNode.
    /// </summary>
    internal class fbv : tQX.ElementBase
    {
        private readonly Guid id;

        private readonly XmI.zm1 variable;

        private FCall expr;

        public fbv(XmI.zm1 variable)
        {
            VxDz.txDm.oWct5B();
            SetUsesAttributedText(true);
            // A fresh id per entry means rebuilding the list never reuses identities from an
            // earlier list.
            id = Guid.NewGuid();
            kcn(true);
            this.variable = variable;
            Text = variable.Name;
        }

        public override Guid GetId()
        {
            return id;
        }

        public XmI.zm1 LMlA()
        {
            return variable;
        }

        public FCall Expr
        {
            get
            {
                return expr;
            }
            set
            {
                expr = value;
                // A call needs at least two arguments, variable and value, before its value can be
                // shown; a null expression throws here.
                bool hasValue = Expr.ArgCount >= 2;
                // The rich text with the value is shown only for a selected entry holding a value;
                // otherwise the plain variable name is restored.
                if (IsSelected() & hasValue)
                {
                    AttributedString = Y2a.I2u.fv4T(new C9f.z9O[] { CreateLabel(hVv.VV2.IT1i(wxDc.FxDB.bJku(92734), new object[] { LMlA().Name }), TreeTextRunStyle.Regular), CreateLabel(Expr.ArgToString(1, false, false), TreeTextRunStyle.Action) });
                }
                else
                {
                    Text = LMlA().Name;
                }
            }
        }
    }
}
