/*
 * Turns parsed expression nodes and literals into strings, and also packs rectangles to and from
 * comma-separated text. The string and rich-text literal expanders replace each `[[...]]`
 * placeholder with the next parsed argument, which they pass to `Evaluate(Expr, OQNamingScope)`.
 * That dispatcher delegates to `EvaluateValue` and `ResolveValue` for data-bound variables. Some
 * results travel through shared fields (`a1Vu`, `A1VK`, `W1Vl`, `H1VS`) rather than the returned
 * string, which is then empty or a fixed marker. Lookups in `f1Ve` set `t1Vk`.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Data;
using System.Collections.Generic;
using Quaratia.Common.Utilities.Date;
using System;
using System.Linq;
using Quaratia.SystemHandler;
using Quaratia.Data.Images2;
using Quaratia.Utilities;
using Quaratia.Date;
using Quaratia.Expression;
using Quaratia.DocumentModel.Objects;
using TextParser.Expressions;
using TextParser;
using Quaratia.Geometry;
using Quaratia.MessageFormatting;
using Rect = global::Geometry.Rect;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        private DiagramObject _targetObject;

        /// <summary>
        /// Accepts only ASCII letters, so accented or other Unicode letters return false.
        /// </summary>
        private bool IsTextChar(char a) => (a >= 'a' && a <= 'z') || (a >= 'A' && a <= 'Z');

        private bool IsNumberChar(char a) => a >= '0' && a <= '9';

        /// <summary>
        /// Writes "X, Y, Width, Height", the four-part form that `Evaluate(string)` splits back
        /// into a `Rect`.
        /// </summary>
        private string Evaluate(Rect a) => string.Format("{0}, {1}, {2}, {3}", a.X, a.Y, a.Width, a.Height);

        private Rect Evaluate(string a)
        {
            // Splits on the comma alone, so the spaces written by `Evaluate(Rect)` stay on each
            // piece. `double.TryParse` with its default style still accepts them as leading
            // whitespace.
            string[] pieces = a.Split(',');
            if (pieces.Length != 4) return Rect.Empty;

            double x, y, w, h;
            // The non-short-circuit `&` runs all four parses, and a failure in any of them yields
            // `Rect.Empty`. For example, "1, 2, 3, 4" gives a rect at (1,2) of size 3×4, while "1,
            // 2, x, 4" gives `Rect.Empty`.
            if (!(double.TryParse(pieces[0], out x)
                & double.TryParse(pieces[1], out y)
                & double.TryParse(pieces[2], out w)
                & double.TryParse(pieces[3], out h)))
            {
                return Rect.Empty;
            }
            return new Rect(x, y, w, h);
        }

        /// <summary>
        /// Returns the result of `IntersectsWith` on the two parsed regions, so overlapping regions
        /// give true. If either string fails to parse, it calls `Error()` and returns false.
        /// </summary>
        private bool IsNotOver(string first, string second)
        {
            Rect Region1 = Evaluate(first);
            Rect Region2 = Evaluate(second);

            if (Region1.IsEmpty() || Region2.IsEmpty())
            {
                Error();
                return false;
            }
            return Region1.IntersectsWith(Region2);
        }

        private string Evaluate(GlobalVariableLiteral gv)
        {
            // Keys in `f1Ve` are matched in lower case. `t1Vk` is set before the lookup, so it is
            // set even when the name is missing.
            string name = gv.LiteralTextValue.ToLower();
            t1Vk = true;
            if (f1Ve.ContainsKey(name)) return f1Ve[name].Value();
            return Error();
        }

        private string Evaluate(OptionLiteral ol)
        {
            return ol.Option.HypString();
        }

        private string Evaluate(RichTextLiteral l)
        {
            TextContainer c = l.LiteralValue as TextContainer;
            if (c == null) return Error();
            c = c.Container();
            // `count` spans every block of the container, so arguments are consumed in document
            // order across blocks rather than restarting per block.
            List<Expr> args = l.LiteralTextValue.ExpressionListSafe(l.Scope);
            int count = 0;
            foreach (TextParser.RichText.FormattedText ft in c.Blocks())
            {
                string text = ft.Text;
                string newText = "";
                int index = 0;

                while (index != -1)
                {
                    int newIndex = text.IndexOf("[[", index, StringComparison.Ordinal);
                    // When no placeholder remains or the arguments run out, the rest of the block
                    // is copied verbatim, including any further `[[...]]`.
                    if (newIndex == -1 || count == args.Count)
                    {
                        newText += text.Substring(index);
                        index = -1;
                    }
                    else
                    {
                        newText += text.Substring(index, newIndex - index);
                        Expr a = args[count];
                        // A null or error argument aborts the whole literal with `Error()`, and
                        // `a1Vu` is left unchanged.
                        if (a == null) return Error();
                        else if (a is ErrorLiteral)
                        {
                            string x = Error();
                            return x;
                        }
                        else
                        {
                            newText += Evaluate(a, l.Scope);
                            count++;
                            // Resumes after the closing "]]". If none is found, `index` becomes
                            // -1, the loop ends, and the remainder of the block is dropped.
                            index = text.IndexOf("]]", newIndex, StringComparison.Ordinal);
                            if (index != -1) index += "]]".Length;
                        }
                    }

                }
                // Writes the expanded text back into the block. For example, "a [[x]] b" with x
                // evaluating to "5" becomes "a 5 b".
                ft.Text = newText;
            }
            // The formatted result is handed over through `a1Vu`, and the returned string is
            // always empty.
            a1Vu = c;
            return "";
        }

        private string Evaluate(StringLiteral l)
        {
            string text = l.LiteralTextValue;
            List<Expr> args = text.ExpressionListSafe(l.Scope);
            int count = 0;
            string result = "";
            int start = 0;
            // Follows the same placeholder walk as the rich-text version but over one plain
            // string. For example, "n=[[v]]!" with v = "3" yields "n=3!". A missing "]]" drops
            // everything after the placeholder.
            while (start != -1)
            {
                int index = text.IndexOf("[[", start, StringComparison.Ordinal);
                if (index == -1 || count == args.Count)
                {
                    result += text.Substring(start);
                    start = -1;
                }
                else
                {
                    result += text.Substring(start, index - start);
                    Expr arg = args[count];
                    if (arg == null || arg is ErrorLiteral) return Error();
                    else result += Evaluate(arg, l.Scope);
                    count++;
                    start = text.IndexOf("]]", index, StringComparison.Ordinal);
                    if (start != -1) start += 2;
                }
            }
            return result;
        }

        private string Evaluate(AdaptiveViewLiteral a)
        {
            return a.LiteralTextValue;
        }

        private string Evaluate(Expr arg, OQNamingScope scope)
        {
            // A null scope falls back to a fresh `RootNamingScope`, so variable lookups below
            // never dereference null.
            if (scope == null) scope = new RootNamingScope();
            switch (arg)
            {
                case ConstantExpr constant: return constant.Text();
                case VariableReference v:
                    {
                        // Resolution order is the naming scope first, then `f1Ve` by lower-cased
                        // name, then the system variable names compared case-insensitively. Any
                        // other name is an error.
                        UserDataHolder holder = scope.GetVarByName(v.Name);
                        string lowerName = v.Name.ToLower();
                        if (holder != null) return EvaluateValue(holder);
                        if (f1Ve.ContainsKey(v.Name.ToLower()))
                        {
                            t1Vk = true;
                            return f1Ve[lowerName].Value();
                        }
                        if (!SystemVariables.Names().Any(x => x.ToLower() == lowerName)) return Error();
                        switch (lowerName)
                        {
                            case "variable1":
                            case "variable2":
                                return FormatDateTime(DateTime.Now, false, false);
                            case "variable3":
                                // These cases return an empty string and pass their result through
                                // `A1VK` and `W1Vl`. They fail with `Error()` when the needed
                                // source object is null.
                                if (h1VR == null) return Error();
                                A1VK = h1VR;
                                W1Vl = G1V6;
                                return "";
                            case "variable4":
                                if (_targetObject == null) return Error();
                                A1VK = _targetObject;
                                W1Vl = B1VC;
                                return "";
                            case "variable5":
                                A1VK = i1V0;
                                return "";
                            case "variable6":
                                return TopDiagram.Current().Name;
                            case "variable7":
                            case "variable8":
                                return "text1";
                            case "variable9":
                                return "text3";
                            case "variable10":
                                return "text2";
                            default: return Error();
                        }
                    }
                case MemberReference m:
                    // Member references need `i1V0` to be set. The name is then looked up in
                    // `Data`, not in the naming scope.
                    if (i1V0 == null) return Error();
                    return EvaluateValue(Data.GetVarByName(m.Name));
                case Parentheses p: return Evaluate(p.Inner(), scope);
                case FunctionReference f: return EvaluateFunction(f, scope);
                case BinaryOperator b: return EvaluateBinary(b, scope);
                case ConditionalOperator c: return EvaluateConditional(c.FirstArg(), c.SecondArg(), c.ThirdArg(), scope);
                case UnaryOperator u: return EvaluateUnary(u.Op(), u.Arg(), scope);
                default: return Error();
            }
        }

        private string EvaluateValue(UserDataHolder a)
        {
            switch (a)
            {
                // Composite values go through `FormatValue`, and column references are resolved
                // against the data table.
                case DataComposite c: return FormatValue(c.Value());
                case ColumnReference r:
                    DataValue value = ResolveValue(r);
                    if (value.IsEmpty()) return Error();
                    // Page values are shown by the page's name. A page id that is not found in
                    // `Data.Pages()` is an error.
                    if (value.Type == DataType.Page)
                    {
                        var page = Data.Pages().Find(value.PageId());
                        if (page == null) return Error();
                        return page.Name();
                    }
                    if (value.Type == DataType.Image)
                    {
                        // Image values hand their reference over through `H1VS` and return a fixed
                        // marker string instead of text.
                        H1VS = value.ImageReference();
                        return "text4";
                    }
                    return value.Text();
                default: return Error();
            }
        }

        private DataValue ResolveValue(ColumnReference reference)
        {
            // The lock from `LockData()` is held only for the column lookup and read. The `using`
            // block releases it even if either call throws.
            using (LockData())
            {
                int column = Data.ColumnIndex(reference.ColumnName());
                // An unknown column name gives index -1 and so `DataValue.Empty`, which
                // `EvaluateValue` turns into `Error()`. Otherwise the value is read with `O1VW`
                // and the column index.
                return column == -1 ? DataValue.Empty : Data.GetValue(O1VW, column);
            }
        }
    }
}
