/*
 * Represents a variable as a tree node, labelled by default with the variable's name. Assigning an
 * expression can switch the label to a two-run attributed string. The first run is a formatted
 * string containing the variable name. The second run is the expression's second argument, shown
 * in action style.
 */
namespace iNCe
{
    using System;
    using System.Runtime.CompilerServices;
    using Quaratia.Client.WindowlessControls;
    using Quaratia.DocumentModel.Expressions;
    using fD0;
    using NOWU;

    internal class VariableValueNode : rDe
    {
        readonly Guid id;
        readonly GOW1 variable;

        FCall expr;

        public VariableValueNode(GOW1 variable)
        {
            dLvA.DLvO.MTTr();
            this.yCa(true);
            // Each node gets a fresh Guid when it is built, and XLZw returns it, so two nodes for
            // the same variable still have distinct identities.
            this.id = Guid.NewGuid();
            this.eCs(true);
            this.variable = variable;
            this.Text = variable.Name;
        }

        [SpecialName]
        public override Guid XLZw()
        {
            return this.id;
        }

        public GOW1 Variable
        {
            get
            {
                return this.variable;
            }
        }

        public FCall Expr
        {
            get
            {
                return this.expr;
            }
            set
            {
                this.expr = value;
                // Argument index 1 is read below, so at least two arguments are needed; with
                // ArgCount 1 the label falls back to the plain name.
                bool hasValue = this.Expr.ArgCount >= 2;

                // The non-short-circuit & evaluates both the selection check and hasValue before
                // combining them.
                if (global::Quaratia.Platform.PlatformEnumExtensions.Selected(this.kCH()) & hasValue)
                {
                    this.AttributedString = c17M.P17A.N17j(new J1aX.q1aW[]
                    {
                        rDe.PDZ(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(91818), new object[] { this.Variable.Name }), TreeTextRunStyle.Regular),
                        rDe.PDZ(this.Expr.ArgToString(1, false, false), TreeTextRunStyle.Action)
                    });
                }
                else
                {
                    this.Text = this.Variable.Name;
                }
            }
        }
    }
}
