/*
 * Shows one GOW1 variable as a tree node whose label and color depend on the Action of the tree
 * that owns it. The owning tree is found through nCS(), and its Action drives both cNPb and the
 * color chosen in RenderString. Setting Expr can replace the plain name label with a two-run
 * attributed string.
 */
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;
using NOWU;
using System;

namespace CNPj
{
    public class uNPT : fD0.rDe
    {
        /// <summary>
        /// Made once in the constructor, so two nodes built for the same variable still report
        /// different ids from XLZw.
        /// </summary>
        readonly Guid id;
        readonly GOW1 variable;

        public uNPT(GOW1 variable)
        {
            dLvA.DLvO.MTTr();

            yCa(true);
            id = Guid.NewGuid();
            this.variable = variable;
            Text = variable.Name;
        }

        public override Guid XLZw()
        {
            return id;
        }

        wNPO.INPU OwnerTree()
        {
            // The as cast yields null instead of throwing when nCS() returns an object that is not
            // a wNPO.INPU.
            return nCS() as wNPO.INPU;
        }

        Quaratia.DocumentModel.Interaction.IxActionSetFunction OwnerAction()
        {
            var tree = OwnerTree();
            return tree?.Action;
        }

        public GOW1 ANPG()
        {
            return variable;
        }

        public override T1Db.CompositeTextSpan RenderString
        {
            get
            {
                var renderString = base.RenderString;
                // HUgI() is used only when qCF() is false and cNPb() is true; every other
                // combination gets NodeTextColor.
                renderString.Color = !qCF() && cNPb() ? gUig.yUir.zUBD().HUgI() : gUig.yUir.zUBD().NodeTextColor;
                return renderString;
            }
        }

        public bool cNPb()
        {
            // With no owning tree or no Action there is nothing to ask, so the result is false.
            if (OwnerAction() != null)
            {
                return OwnerAction().CanHaveMultipleInfos && OwnerAction().M1IR(ANPG());
            }

            return false;
        }

        public FCall Expr
        {
            get
            {
                return expression;
            }
            set
            {
                expression = value;

                // The value must be non-null, since ArgCount is read at once. Argument index 1 is
                // used below, so ArgCount 1 falls through to the plain name.
                bool hasArguments = Expr.ArgCount >= 2;
                if (global::Quaratia.Platform.PlatformEnumExtensions.Selected(kCH()) && hasArguments)
                {
                    // The first run is the formatted text holding the variable name in Regular
                    // style. The second is argument 1 as given by ArgToString, in Action style.
                    AttributedString = c17M.P17A.N17j(new J1aX.q1aW[]
                    {
                        fD0.rDe.PDZ(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(91818), new object[] { ANPG().Name }), TreeTextRunStyle.Regular),
                        fD0.rDe.PDZ(Expr.ArgToString(1, false, false), TreeTextRunStyle.Action)
                    });
                    return;
                }

                Text = ANPG().Name;
            }
        }

        private FCall expression;
    }
}
