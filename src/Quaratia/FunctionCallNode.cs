/*
 * Displays a function call expression as a tree row labelled with the target taken from the action
 * context at construction. Assigning Expr rebuilds the label: detailed rows whose call has a
 * second argument get a localized target prefix followed by that argument, and all other rows show
 * only the target name.
 */
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;
using System;
using Quaratia.Localization;

namespace Quaratia
{
    public class FunctionCallNode : InteractionTreeNode
    {
        private FCall _expr;

        public FunctionCallNode(DiagramItem diagramObject, ActionContext context)
        {
            ExtrapolateEnabled(true);
            DiagramObject = diagramObject;
            SetTargetName(context.GetTarget().GetName());
            SetTarget(context.GetTarget());
        }

        public FCall Expr
        {
            get { return _expr; }
            set
            {
                _expr = value;
                // Argument index 1 is read below, so at least two arguments are required. A
                // one-argument call falls back to the plain name.
                bool hasTargetArgument = Expr.ArgCount >= 2;
                if (IsDetailed() & hasTargetArgument)
                {
                    AttributedString = AttributedStrings.Create(new TextRun[]
                    {
                        TreeTextRun.Create(Localizer.Format("FUNCTION_CALL_TARGET", new object[] { GetTargetName() }), TreeTextRunStyle.Regular),
                        TreeTextRun.Create(Expr.ArgToString(1, false, false), TreeTextRunStyle.Action)
                    });
                }
                else
                {
                    Text = GetTargetName();
                }
            }
        }
    }
}
