using System.Collections.Generic;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// Finds the variables that the [[...]] expressions of a text name, for StringLiteral and
    /// RichTextLiteral. The expressions are parsed with build C's expression parser
    /// (StringFunctions.ExpressionConverter) and the resulting tokens are walked.
    /// </summary>
    public static class VariableParser
    {
        /// <summary>
        /// The variables of scope that the text names, in the order the text names them (a name
        /// used twice is listed twice). scope is the document's global variables (dml.smr), whose
        /// names are bound by the parser, or a repeater's data set (UJo.BJY), whose columns are
        /// named as Item.column. Names that scope does not hold are left out, and so are the
        /// built-in values, which no variable of the document stands for.
        /// </summary>
        public static List<GlobalVariableReference> FindVariables(string text, object scope)
        {
            List<GlobalVariableReference> found = new List<GlobalVariableReference>();
            dml.smr globals = scope as dml.smr;
            UJo.BJY repeater = scope as UJo.BJY;
            // The table binds the plain names; for a repeater only Item names are looked at.
            global::StringFunctions.ExpressionConverter.SetState(globals);
            foreach (YxyQ.Token token in global::StringFunctions.ExpressionConverter.ParseAll(text, null))
            {
                Collect(token, globals, repeater, found);
            }
            return found;
        }

        private static void Collect(YxyQ.Token token, dml.smr globals, UJo.BJY repeater, List<GlobalVariableReference> found)
        {
            if (token == null)
            {
                return;
            }
            if (token is bxya.kxyu)
            {
                XmI.zm1 variable = globals?.hsj1(token.Name, true);
                if (variable != null)
                {
                    found.Add(new GlobalVariableReference(token.Name, variable.RCFt(), variable));
                }
            }
            else if (token is YxyG.IdentifierToken item)
            {
                fJ1.EJ5 column = repeater?.hTjH(item.GetText());
                if (column != null)
                {
                    found.Add(new GlobalVariableReference(item.GetText(), column.RCFt(), column));
                }
            }
            else if (token is yxyy.OperatorToken op)
            {
                Collect(op.GetLeft(), globals, repeater, found);
                Collect(op.GetRight(), globals, repeater, found);
            }
            else if (token is vxyM.oxyi unary)
            {
                Collect(unary.WBAu(), globals, repeater, found);
            }
            else if (token is oxyC.WrapperToken wrapper)
            {
                Collect(wrapper.GetInner(), globals, repeater, found);
            }
            else if (token is pxyR.sxy6 member)
            {
                Collect(member.kBXA(), globals, repeater, found);
            }
            else if (token is LxyZ.cxy4 call)
            {
                Collect(call.xBXc(), globals, repeater, found);
                foreach (YxyQ.Token arg in call.LBXU())
                {
                    Collect(arg, globals, repeater, found);
                }
            }
        }
    }
}
