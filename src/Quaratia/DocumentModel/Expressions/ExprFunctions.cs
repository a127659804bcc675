/*
 * Renders expression trees as localized display text, collects the variable names they reference,
 * and splits or rebuilds chains of And/Or comparisons. A function call is classed by finding its
 * FunctionName in five name tables read from StringTable. That class decides which arguments are
 * shown before the caption, which after, and which are walked for references. ToDisplayString
 * recurses through BinaryExpr and FCall nodes, strips one lowerCase wrapper at each node, and ends
 * at LiteralToString for literals. SplitConditions flattens And/Or nodes into a list, and
 * JoinConditions builds a right-leaning chain from such a list using a single operator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Interactions;
using Quaratia.Platform;
using Quaratia.Localization;
using TextUtil = global::MelsaVan.StringExtensions;

namespace Quaratia.DocumentModel.Expressions 
{
    public static class ExprFunctions
    {
        /// <summary>
        /// Names of calls whose first argument is a LiteralExpr shown directly through
        /// LiteralToString, followed by a connector and the remaining arguments; every name here
        /// also has a caption in FunctionCaptions.
        /// </summary>
        private static readonly string[] TargetFunctions = { StringTable.Instance.Get(1534), StringTable.Instance.Get(1602), StringTable.Instance.Get(58794), StringTable.Instance.Get(1640), StringTable.Instance.Get(1564), StringTable.Instance.Get(87930), StringTable.Instance.Get(58842) };

        /// <summary>
        /// Names of calls shown as caption followed by their first argument. The last entry has no
        /// FunctionCaptions entry; ToDisplayString picks its caption from the call's parent
        /// instead.
        /// </summary>
        private static readonly string[] UnaryFunctions = { StringTable.Instance.Get(1706), StringTable.Instance.Get(1736), StringTable.Instance.Get(88408), StringTable.Instance.Get(1810), StringTable.Instance.Get(1884),
            StringTable.Instance.Get(1772), StringTable.Instance.Get(1932), StringTable.Instance.Get(1840), StringTable.Instance.Get(87614), StringTable.Instance.Get(88482), StringTable.Instance.Get(88438),
            StringTable.Instance.Get(88524), StringTable.Instance.Get(87644), StringTable.Instance.Get(88566), StringTable.Instance.Get(88596),
        };

        /// <summary>
        /// Names of calls shown as first argument, then caption, then the items of the ArrayExpr
        /// held in the second argument.
        /// </summary>
        private static readonly string[] ListFunctions = { StringTable.Instance.Get(87974), StringTable.Instance.Get(88036), StringTable.Instance.Get(88126), StringTable.Instance.Get(88196), StringTable.Instance.Get(88002),
            StringTable.Instance.Get(88078), StringTable.Instance.Get(88158), StringTable.Instance.Get(88224)};

        /// <summary>
        /// Names of calls shown as first argument, caption, second argument.
        /// </summary>
        private static readonly string[] InfixFunctions = { StringTable.Instance.Get(88258), StringTable.Instance.Get(88282), StringTable.Instance.Get(88304), StringTable.Instance.Get(88320) };

        /// <summary>
        /// Laid out the same way as InfixFunctions when displayed, but ToDisplayString checks them
        /// after the infix names.
        /// </summary>
        private static readonly string[] OperatorFunctions = { StringTable.Instance.Get(88378), StringTable.Instance.Get(88342) };

        /// <summary>
        /// Maps a function name to caption text that is only translated when displayed. Several
        /// names share one caption, and a name missing from the map adds no caption at all.
        /// </summary>
        private static readonly Dictionary<string, string> FunctionCaptions = new Dictionary<string, string>
        {
            { StringTable.Instance.Get(1534), StringTable.Instance.Get(365400) },
            { StringTable.Instance.Get(1602), StringTable.Instance.Get(365586) },
            { StringTable.Instance.Get(58794), StringTable.Instance.Get(365378) },
            { StringTable.Instance.Get(1640), StringTable.Instance.Get(365586) },
            { StringTable.Instance.Get(1564), StringTable.Instance.Get(365502) },
            { StringTable.Instance.Get(87930), StringTable.Instance.Get(365606) },
            { StringTable.Instance.Get(58842), StringTable.Instance.Get(365468) },
            { StringTable.Instance.Get(1706), StringTable.Instance.Get(365400) },
            { StringTable.Instance.Get(1736), StringTable.Instance.Get(365434) },
            { StringTable.Instance.Get(88408), StringTable.Instance.Get(365468) },
            { StringTable.Instance.Get(1810), StringTable.Instance.Get(365586) },
            { StringTable.Instance.Get(1884), StringTable.Instance.Get(365378) },
            { StringTable.Instance.Get(1772), StringTable.Instance.Get(365502) },
            { StringTable.Instance.Get(1932), StringTable.Instance.Get(365544) },
            { StringTable.Instance.Get(1840), StringTable.Instance.Get(365544) },
            { StringTable.Instance.Get(87614), StringTable.Instance.Get(365656) },
            { StringTable.Instance.Get(88482), StringTable.Instance.Get(365678) },
            { StringTable.Instance.Get(88438), StringTable.Instance.Get(365606) },
            { StringTable.Instance.Get(88524), StringTable.Instance.Get(89088) },
            { StringTable.Instance.Get(87644), StringTable.Instance.Get(365710) },
            { StringTable.Instance.Get(88566), StringTable.Instance.Get(89184) },
            { StringTable.Instance.Get(87974), StringTable.Instance.Get(365776) },
            { StringTable.Instance.Get(88036), StringTable.Instance.Get(365800) },
            { StringTable.Instance.Get(88126), StringTable.Instance.Get(365840) },
            { StringTable.Instance.Get(88196), StringTable.Instance.Get(365868) },
            { StringTable.Instance.Get(88002), StringTable.Instance.Get(365894) },
            { StringTable.Instance.Get(88078), StringTable.Instance.Get(365926) },
            { StringTable.Instance.Get(88158), StringTable.Instance.Get(365974) },
            { StringTable.Instance.Get(88224), StringTable.Instance.Get(366010) },
            { StringTable.Instance.Get(88258), StringTable.Instance.Get(366044) },
            { StringTable.Instance.Get(88282), StringTable.Instance.Get(366064) },
            { StringTable.Instance.Get(88304), StringTable.Instance.Get(366084) },
            { StringTable.Instance.Get(88320), StringTable.Instance.Get(366106) },
            { StringTable.Instance.Get(88378), StringTable.Instance.Get(366136) },
            { StringTable.Instance.Get(88342), StringTable.Instance.Get(366160) },
        };

        /// <summary>
        /// Wraps the expression in a new FCall named "lowerCase" whose only argument is that
        /// expression; StripLowerCase undoes it. The argument must be an Expr, or the cast throws.
        /// </summary>
        public static Expr ToLowerCase(this object expr)
        {
            return new FCall(((Expr)expr).Vmsi())
            {
                FunctionName = "lowerCase",
                Args = new Expr[] {(Expr)expr}
            };
        }

        /// <summary>
        /// Removes only one wrapper, so lowerCase(lowerCase(x)) gives lowerCase(x). Any other value
        /// is returned cast to Expr, and null comes back as null.
        /// </summary>
        public static Expr StripLowerCase(this object a) {
            var fcall = a as FCall;
            if (fcall != null && "lowerCase" == fcall.FunctionName)
            {
                return fcall.GetArg(0);
            }
            return (Expr) a;
        }

        /// <summary>
        /// The name the readable callers (and build C's zT0.calteVex and WidgetStyleComboBox) use
        /// for StripLowerCase: one outer lowerCase wrapper removed.
        /// </summary>
        public static Expr WithoutToLowerCaseWrapper(object a)
        {
            return StripLowerCase(a);
        }

        /// <summary>
        /// Builds the text by recursing through the tree. Nested calls pass resolveLiteral and
        /// strWithQuote but leave forAdaptiveViewRuleName at false, so only a literal at the top
        /// level sees it.
        /// </summary>
        public static string ToDisplayString(this object a, bool resolveLiteral, bool strWithQuote, bool forAdaptiveViewRuleName = false)
        {
            string str = "";
            // Stripping happens at every level of the recursion, so a lowerCase wrapper never
            // shows in the text.
            a = a.StripLowerCase();

            // A comparison becomes left text, operator text and right text, with nothing else
            // placed between them.
            if (a is BinaryExpr o)
            {
                str += o.LeftExpr.ToDisplayString(resolveLiteral, strWithQuote);
                switch (o.Operation)
                {
                    // Only And and Or choose their text by resolveLiteral; an Operation value not
                    // listed here joins the two sides with nothing in between.
                    case LogicalComparison.And:
                        str += resolveLiteral
                            ? Localizer.Instance.Translate(StringTable.Instance.Get(365320))
                            : Localizer.Instance.Translate(StringTable.Instance.Get(92058));
                        break;
                    case LogicalComparison.Or:
                        str += resolveLiteral
                            ? Localizer.Instance.Translate(StringTable.Instance.Get(365344))
                            : Localizer.Instance.Translate(StringTable.Instance.Get(365366));
                        break;
                    case LogicalComparison.Equals:
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365084));
                        break;
                    case LogicalComparison.NotEquals:
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365104));
                        break;
                    case LogicalComparison.LessThan:
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365140));
                        break;
                    case LogicalComparison.LessThanEqualTo:
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365178));
                        break;
                    case LogicalComparison.GreaterThan:
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365210));
                        break;
                    case LogicalComparison.GreaterThanEqualTo:
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365268));
                        break;
                }
                str += o.RightExpr.ToDisplayString(resolveLiteral, strWithQuote);
                return str;
            }

            // A call is laid out as: first argument (list, infix and operator classes only), then
            // caption, then a tail chosen by class. For example, an infix call with arguments x
            // and y gives text(x) + caption + text(y).
            if (a is FCall op1)
            {
                bool isTargetFunction = TargetFunctions.Contains(op1.FunctionName);
                bool isUnaryFunction = UnaryFunctions.Contains(op1.FunctionName);
                bool isListFunction = ListFunctions.Contains(op1.FunctionName);
                bool isInfixFunction = InfixFunctions.Contains(op1.FunctionName);
                bool isOperatorFunction = OperatorFunctions.Contains(op1.FunctionName);

                // The three prefix checks are independent of each other, but the tail below uses
                // the first class that matches.
                if (isListFunction && op1.ArgCount > 0)
                {
                    str += op1.GetArg(0).ToDisplayString(resolveLiteral, strWithQuote);
                }
                if (isInfixFunction && op1.ArgCount > 0)
                {
                    str += op1.GetArg(0).ToDisplayString(resolveLiteral, strWithQuote);
                }
                if (isOperatorFunction && op1.ArgCount > 0)
                {
                    str += op1.GetArg(0).ToDisplayString(resolveLiteral, strWithQuote);
                }

                string functionName = op1.FunctionName;
                // This unary name takes its caption from whether its parent is an
                // InteractionContainer, and its argument is still appended by the unary branch. A
                // null name skips both caption branches, which keeps the null key out of
                // TryGetValue, since that call would throw on it.
                if (functionName == StringTable.Instance.Get(88596))
                {
                    str += op1.GetParent() is InteractionContainer
                        ? Localizer.Instance.Translate(StringTable.Instance.Get(89262))
                        : Localizer.Instance.Translate(StringTable.Instance.Get(365730));
                }
                else if (functionName != null && FunctionCaptions.TryGetValue(functionName, out var caption))
                {
                    str += Localizer.Instance.Translate(caption);
                }

                // A target call shows its literal first; further arguments follow a connector
                // whose text depends on whether that literal is null.
                if (isTargetFunction)
                {
                    if (op1.ArgCount > 0 && op1.GetArg(0) != null)
                    {
                        // strWithQuote is passed as LiteralToString's fullText parameter, so when
                        // it is false, string literals here are cut to 30 characters.
                        str += ((LiteralExpr)op1.GetArg(0)).LiteralToString(strWithQuote, false);
                    }
                    if (op1.ArgCount > 1)
                    {
                        str += op1.GetArg(0) != null
                            ? Localizer.Instance.Translate(StringTable.Instance.Get(366200))
                            : Localizer.Instance.Translate(StringTable.Instance.Get(366224));
                        // Arguments from index 1 on are joined by FormatArgs, so a call with args
                        // (lit, x, y) ends with connector + text(x) + separator + text(y).
                        str += op1.FormatArgs(1, resolveLiteral, strWithQuote);
                    }
                }
                else if (isUnaryFunction)
                {
                    if (op1.ArgCount > 0)
                    {
                        str += op1.GetArg(0).ToDisplayString(resolveLiteral, strWithQuote);
                    }
                }
                else if (isListFunction && op1.ArgCount > 1)
                {
                    // Items are joined with StringTable text 12766, except that the last one
                    // follows the translated text that Or uses when resolveLiteral is false. For
                    // [a, b, c] this gives a + sep + b + orText + c; for [a, b] it gives a +
                    // orText + b; for [a] it gives a.
                    var items = new List<Expr>(((ArrayExpr)op1.GetArg(1)).Items);
                    for (int num = 0; num < items.Count; num++)
                    {
                        if (num == items.Count - 1 && items.Count > 1)
                        {
                            str += Localizer.Instance.Translate(StringTable.Instance.Get(365366));
                        }
                        else if (num != 0)
                        {
                            str += StringTable.Instance.Get(12766);
                        }
                        str += items[num].ToDisplayString(resolveLiteral, strWithQuote);
                    }
                }
                else if (isInfixFunction && op1.ArgCount > 1)
                {
                    // The second argument closes an infix call after its caption; a call with a
                    // single argument shows only the first argument and the caption.
                    str += op1.GetArg(1).ToDisplayString(resolveLiteral, strWithQuote);
                }
                else if (isOperatorFunction && op1.ArgCount > 1)
                {
                    str += op1.GetArg(1).ToDisplayString(resolveLiteral, strWithQuote);
                }
                return str;
            }

            // Leaves are literals or options; any other kind of node that reaches this point adds
            // nothing, so the result is an empty string.
            if (a is LiteralExpr current)
            { 
                str += current.LiteralToString(strWithQuote, forAdaptiveViewRuleName);
            }
            if (a is OptionLiteral option)
            {
                str += option.TextValue;
            }
            return str;
        }

        /// <summary>
        /// The display text of a call's arguments from index first on, each through
        /// ToDisplayString, joined by the separator the list functions put between their items.
        /// </summary>
        public static string FormatArgs(this FCall call, int first, bool resolveLiteral, bool strWithQuote)
        {
            // Starts at index first and places the separator only between items. For args (x, y,
            // z) and first = 1, the result is text(y) + sep + text(z); if first is not below
            // ArgCount, the result is empty.
            string str = "";
            for (int i = first; i < call.ArgCount; i++)
            {
                if (i > first)
                {
                    str += StringTable.Instance.Get(12766);
                }
                str += call.GetArg(i).ToDisplayString(resolveLiteral, strWithQuote);
            }
            return str;
        }

        /// <summary>
        /// The value must be a Block. Its sub-expressions are joined by a connector, and an empty
        /// block gives an empty string.
        /// </summary>
        public static string BlockToDisplayString(this object a, bool resolveLiteral, bool strWithQuote)
        {
            string str = "";
            bool first = true;
            using (var enumerator = ((Block)a).SubExpressions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var exp = enumerator.Current;
                    // With resolveLiteral set, the connector is the same text that ToDisplayString
                    // uses for And; otherwise StringTable text 366246 is used.
                    if (resolveLiteral && !first)
                    {
                        str += Localizer.Instance.Translate(StringTable.Instance.Get(365320));
                    }
                    else if (!first)
                    {
                        str += Localizer.Instance.Translate(Localizer.Instance.Translate(StringTable.Instance.Get(366246)));
                    }

                    // Each sub-expression is always rendered with resolveLiteral false, so any
                    // And/Or inside it uses the unresolved texts whatever the caller asked for.
                    str += exp.ToDisplayString(false, strWithQuote);

                    first = false;
                }
            }
            return str;
        }

        /// <summary>
        /// Produces the text of a single literal, chosen by its runtime type. translate affects
        /// only string and rich text literals, and any type not handled here gets the same
        /// translated fallback text as 366264.
        /// </summary>
        public static string LiteralToString(this object a, bool fullText, bool translate = false)
        {
            if (a is DiagramObjectPathLiteral)
            {
                return ((LiteralExpr)a).LiteralTextValue;
            }
            if (a is DynamicPanelDiagramLiteral)
            {
                return ((LiteralExpr)a).LiteralTextValue;
            }

            GlobalVariableLiteral variableLiteral = a as GlobalVariableLiteral;
            if (variableLiteral != null)
            {
                // A global variable literal that has no value yet calls UpdateByName first. The
                // text it then holds is passed through TextUtil.OrIfEmpty, with the fallback text
                // as the alternative.
                if (((LiteralExpr)a).LiteralValue == null)
                {
                    variableLiteral.UpdateByName();
                }
                return TextUtil.OrIfEmpty(variableLiteral.LiteralTextValue, Localizer.Instance.Translate(StringTable.Instance.Get(366264)));
            }

            if (a is StringLiteral || a is RichTextLiteral)
            {
                string str = translate
                    ? Localizer.Instance.Translate(((LiteralExpr)a).LiteralTextValue)
                    : ((LiteralExpr)a).LiteralTextValue;
                // When fullText is false, the text is cut to 30 characters before line breaks are
                // removed.
                if (!fullText)
                {
                    str = TextUtil.Truncate(str, 30, false);
                }
                // The text is wrapped with StringTable text 37130 on both sides, and its line
                // breaks are replaced with nothing.
                return StringTable.Instance.Get(37130) + TextUtil.ReplaceLineBreaksWith(str, string.Empty) + StringTable.Instance.Get(37130);
            }

            if (a is BooleanLiteral)
            {
                // Unboxes LiteralValue as bool, which throws if the value is null or of another
                // type.
                return (bool)((LiteralExpr)a).LiteralValue
                    ? Localizer.Instance.Translate(StringTable.Instance.Get(1678))
                    : Localizer.Instance.Translate(StringTable.Instance.Get(61196));
            }
            if (a is KeyPressLiteral)
            {
                return ((LiteralExpr)a).LiteralTextValue;
            }
            if (a is AdaptiveViewLiteral)
            {
                return ((LiteralExpr)a).LiteralTextValue;
            }
            return Localizer.Instance.Translate(StringTable.Instance.Get(366264));
        }

        /// <summary>
        /// Gives the references of each sub-expression in order, lazily, and keeps duplicates.
        /// </summary>
        public static IEnumerable<string> GetBlockReferences(object a, object varSet) => ((Block)a).SubExpressions.SelectMany<Expr, string>(e => GetReferences(e, varSet));

        /// <summary>
        /// An iterator, so the casts of input and variables run only when enumeration starts, and
        /// they throw then if the types do not match. Duplicates are kept, so a variable used twice
        /// is yielded twice. Calls in InfixFunctions, OperatorFunctions or in no table yield
        /// nothing.
        /// </summary>
        public static IEnumerable<string> GetReferences(object input, object variables)
        {
            var exp = (Expr)input;
            var varSet = (dml.smr)variables;
            if (exp is BinaryExpr be)
            {
                foreach (string str in GetReferences(be.LeftExpr, varSet))
                    yield return str;
                foreach (string str in GetReferences(be.RightExpr, varSet))
                    yield return str;
            }
            if (exp is FCall fcall)
            {
                // For a target call, the first argument is read as a literal and then only the
                // argument at index 1 is walked.
                if (TargetFunctions.Contains<string>(fcall.FunctionName))
                {
                    if (fcall.ArgCount > 0)
                    {
                        foreach (object obj in GetLiteralReferences(fcall.GetArg(0), varSet))
                            yield return (string)obj;
                    }
                    if (fcall.ArgCount > 1)
                    {
                        foreach (string str in GetReferences(fcall.GetArg(1), varSet))
                            yield return str;
                    }
                }
                else if (UnaryFunctions.Contains<string>(fcall.FunctionName))
                {
                    if (fcall.ArgCount > 0)
                    {
                        foreach (string str in GetReferences(fcall.GetArg(0), varSet))
                            yield return str;
                    }
                }
                else if (ListFunctions.Contains<string>(fcall.FunctionName))
                {
                    // For a list call, the first argument is walked, then each item of the
                    // ArrayExpr held in the second argument.
                    if (fcall.ArgCount > 0)
                    {
                        foreach (string str in GetReferences(fcall.GetArg(0), varSet))
                            yield return str;
                    }
                    if (fcall.ArgCount > 1)
                    {
                        foreach (string str in ((ArrayExpr)fcall.GetArg(1)).Items.SelectMany<Expr, string>(t => GetReferences(t, varSet)))
                            yield return str;
                    }
                }
            }
            // Literal nodes are handed to GetLiteralReferences, which returns plain objects that
            // are cast back to string here.
            if (exp is LiteralExpr literal)
            {
                foreach (object obj in GetLiteralReferences(literal, varSet))
                    yield return (string)obj;
            }
        }

        /// <summary>
        /// Returns a non-generic sequence of strings. Diagram path literals and literal types not
        /// listed give nothing.
        /// </summary>
        private static IEnumerable GetLiteralReferences(object input, object variables)
        {
            var literal = (LiteralExpr)input;
            var varSet = (dml.smr)variables;
            if (literal is DiagramObjectPathLiteral || literal is DynamicPanelDiagramLiteral)
            {
                yield break;
            }
            GlobalVariableLiteral literalVar = literal as GlobalVariableLiteral;
            if (literalVar != null)
            {
                // The variable is looked up by its id; if it is not found, nothing is yielded and
                // the literal ends here.
                XmI.zm1 variable = varSet.SsjK(literalVar.VariableId);
                if (variable != null)
                    yield return variable.Name;
                yield break;
            }
            StringLiteral sl = literal as StringLiteral;
            if (sl != null)
            {
                // Tokens inside string text are extracted by StringLiteral.GetNeutralTokens, using
                // the raw value and the variable set.
                foreach (string str in StringLiteral.GetNeutralTokens(sl.RawValue, varSet))
                    yield return str;
            }
            else
            {
                RichTextLiteral rt = literal as RichTextLiteral;
                if (rt != null)
                {
                    foreach (string str in RichTextLiteral.FormatTextNoSideAffect(rt.RawValue, varSet))
                        yield return str;
                }
            }
        }

        /// <summary>
        /// Lists the expression and every sub-expression in it, each before its parts and left
        /// before right: both sides of a BinaryExpr, the arguments of an FCall, the items of an
        /// ArrayExpr and the sub-expressions of a Block. Null input gives null; null parts are
        /// skipped.
        /// </summary>
        public static List<Expr> FindAllExprs(Expr a)
        {
            if (a == null)
            {
                return null;
            }
            var list = new List<Expr>();
            CollectExprs(a, list);
            return list;
        }

        private static void CollectExprs(Expr a, List<Expr> list)
        {
            if (a == null)
            {
                return;
            }
            // Adding the node before recursing gives pre-order. For example, (a And b) gives
            // [and-node, a, b].
            list.Add(a);
            if (a is BinaryExpr be)
            {
                CollectExprs(be.LeftExpr, list);
                CollectExprs(be.RightExpr, list);
            }
            else if (a is FCall fcall)
            {
                for (int i = 0; i < fcall.ArgCount; i++)
                {
                    CollectExprs(fcall.GetArg(i), list);
                }
            }
            else if (a is ArrayExpr array)
            {
                foreach (Expr item in array.Items)
                {
                    CollectExprs(item, list);
                }
            }
            else if (a is Block block)
            {
                foreach (Expr sub in block.SubExpressions)
                {
                    CollectExprs(sub, list);
                }
            }
        }

        /// <summary>
        /// And/Or nodes are dissolved and their operands are appended left to right. Other
        /// comparisons and non-binary nodes are kept whole. For example, (a And b) Or (c Equals d)
        /// gives [a, b, (c Equals d)], and the And/Or operators are lost.
        /// </summary>
        private static void CollectConditions(object a, List<Expr> list)
        {
            if (!(a is BinaryExpr op1))
            {
                list.Add((Expr)a);
            }
            else
            {
                if (op1.Operation == LogicalComparison.And || op1.Operation == LogicalComparison.Or)
                {
                    CollectConditions(op1.LeftExpr, list);
                    CollectConditions(op1.RightExpr, list);
                }
                else
                {
                    list.Add((Expr)a);
                }
            }
        }

        /// <summary>
        /// Null gives null; a value with no And/Or at the top gives a one-item list holding that
        /// value.
        /// </summary>
        public static List<Expr> SplitConditions(this object a)
        {
            if (a == null)
            {
                return null;
            }
            var list = new List<Expr>();
            CollectConditions(a, list);
            return list;
        }

        /// <summary>
        /// Null or an empty list gives null, and a single item is returned itself without a new
        /// node. Otherwise Count-1 BinaryExpr nodes are built, each with operator b, chained to the
        /// right. For [p, q, r]: at i=0 the root gets Left=p and Right=a new node n; at i=1, n gets
        /// Left=q and Right=r, giving p b (q b r).
        /// </summary>
        public static Expr JoinConditions(List<Expr> a, LogicalComparison b, object c)
        {
            if (a == null || a.Count == 0)
            {
                return null;
            }

            if (a.Count == 1)
            {
                return a[0];
            }

            // c is cast to the constructor's parameter type for each new node, so it must be of
            // that type.
            var binaryExpr = new BinaryExpr((gzw.qzn)c)
            {
                Operation = b
            };

            var expBin = binaryExpr;
            for (var i = 0; i < a.Count - 1; i++)
            {
                expBin.LeftExpr = a[i];
                if (i == a.Count - 2)
                {
                    expBin.RightExpr = a[i + 1];
                }
                else
                {
                    // Each inner node copies its operator from the node above, which is always b.
                    var newExpr = new BinaryExpr((gzw.qzn)c)
                    {
                        Operation = expBin.Operation
                    };

                    expBin.RightExpr = newExpr;
                    expBin = newExpr;
                }
            }
            return binaryExpr;
        }
    }
}
