using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using YxyQ;
using Type = Quaratia.StringFunctionsParser.Type;

namespace QxbM
{
    /// <summary>
    /// Builds build C's expression tokens for the parser's syntax tree (build B's twin: frMp.SrMM,
    /// build A's: uqp8.kqp4). Names are bound through a stack of variable tables; an error token
    /// passed in is passed on unchanged.
    /// </summary>
    public abstract class axbi
    {
        private static Binder parser = new Binder();

        /// <summary>
        /// Collects the name tokens met while parsing, so JBp7 can rewrite them (B's host). The
        /// expression rewrite (StringFunctions' ABdP) sets it for its length; while it is null ID and
        /// Item record nothing, and hBpE and JBp7 throw, as B's do before its host is set.
        /// </summary>
        private static Uxyx.TokenReplacer host;

        /// <summary>
        /// Always discards the previous scope stack, even when a is null; a, if given, becomes its
        /// only table.
        /// </summary>
        public static void SBpQ(HxbR.mxb6 a)
        {
            parser = new Binder();
            if (a != null)
            {
                parser.Push(a);
            }
        }

        /// <summary>
        /// Pushes a scope; each call is matched by one IBpZ.
        /// </summary>
        public static void aBpl(object a)
        {
            parser.Push((HxbR.mxb6)a);
        }

        public static void IBpZ()
        {
            parser.Pop();
        }

        /// <summary>
        /// Sets (or, with null, drops) the host that ID and Item record name tokens into (B's
        /// SrMM.vIBK); ExpressionConverter.ABdP sets it for one rewrite.
        /// </summary>
        public static void SetHost(Uxyx.TokenReplacer a)
        {
            host = a;
        }

        public static void hBpE()
        {
            host.Clear();
        }

        public static string JBp7(object a)
        {
            return host.Apply((string)a);
        }

        public static Token ID(object id, int loc)
        {
            Token token = parser.Lookup((string)id);
            if (host != null)
            {
                // loc is the position just after the name, so the name starts at loc minus its
                // length.
                token.Location = loc - ((string)id).Length;
                host.AddToken(token);
            }
            return token;
        }

        /// <summary>
        /// The text keeps its quotes; they are dropped and backslash escapes resolved: n, t, r, b
        /// and f give control characters, u takes four hex digits, any other character stands for
        /// itself.
        /// </summary>
        public static Token String(object str)
        {
            string source = ((string)str).Substring(1, ((string)str).Length - 2);
            string text = "";
            int start = 0;
            int slash;
            while ((slash = source.IndexOf('\\', start)) != -1)
            {
                text += source.Substring(start, slash - start);
                char c = source[slash + 1];
                start = slash + 2;
                switch (c)
                {
                    case 'n': text += "\n"; break;
                    case 't': text += "\t"; break;
                    case 'r': text += "\r"; break;
                    case 'b': text += "\b"; break;
                    case 'f': text += "\f"; break;
                    case 'u':
                        text += char.ConvertFromUtf32(int.Parse(source.Substring(slash + 2, 4), NumberStyles.HexNumber));
                        start = slash + 6;
                        break;
                    default: text += c; break;
                }
            }
            return new Exyq.fxy7(Type.String, text + source.Substring(start));
        }

        /// <summary>
        /// An item name is the item scope (with the target prefix for a target item), a dot and a
        /// member. A member that binds as a keyword gives a property of the scope; any other member
        /// is an item variable, which keeps the member's own casing.
        /// </summary>
        public static Token Item(object id, int loc, bool isTarget)
        {
            string name = (string)id;
            string scope = wxDc.FxDB.bJku(289568);
            if (isTarget)
            {
                scope = wxDc.FxDB.bJku(284038) + scope;
            }
            string prefix = scope + wxDc.FxDB.bJku(1512);
            string member = name.Substring(prefix.Length).ToLower();
            xxyL.TypedToken target = Binder.Keyword(member) as xxyL.TypedToken;
            if (target != null)
            {
                return new pxyR.sxy6(wxDc.FxDB.bJku(289748), target.Type, "", parser.Lookup(scope), target);
            }
            Token reference = parser.Lookup(name);
            if (host != null)
            {
                reference.Location = loc - name.Length;
                host.AddToken(reference);
            }
            return new YxyG.IdentifierToken(name, name.Substring(prefix.Length), isTarget);
        }

        public static Token aBpC(object a)
        {
            return new oxyC.WrapperToken((Token)a);
        }

        /// <summary>
        /// Built-in function of a method call.
        /// </summary>
        public static Token BBpb(object a)
        {
            return Binder.Function(a);
        }

        /// <summary>
        /// Keyword member of a member access.
        /// </summary>
        public static Token FBpD(object a)
        {
            return Binder.Keyword(a);
        }

        /// <summary>
        /// Error tokens pass through unchanged, with a taking priority over b.
        /// </summary>
        public static Token iBpo(object a, object b)
        {
            if (a is sxyK.UnknownToken)
            {
                return (Token)a;
            }
            if (b is sxyK.UnknownToken)
            {
                return (Token)b;
            }
            xxyL.TypedToken target = (xxyL.TypedToken)b;
            ((Token)a).SetResolvedType(target.GetSecondaryType());
            return new pxyR.sxy6(wxDc.FxDB.bJku(289748), target.Type, "", (Token)a, target);
        }

        public static Token sBp8(object a, object b, IEnumerable<Token> c)
        {
            if (a is sxyK.UnknownToken)
            {
                return (Token)a;
            }
            if (b is sxyK.UnknownToken)
            {
                return (Token)b;
            }
            xxyL.TypedToken target = (xxyL.TypedToken)b;
            ((Token)a).SetResolvedType(target.GetSecondaryType());
            return new LxyZ.cxy4(wxDc.FxDB.bJku(289634), target.Type, "", (Token)a, target, c);
        }

        /// <summary>
        /// The operator's text is the token's name.
        /// </summary>
        public static Token wBpd(object a, object b, object c)
        {
            if (a is sxyK.UnknownToken)
            {
                return (Token)a;
            }
            if (b is sxyK.UnknownToken)
            {
                return (Token)b;
            }
            return new yxyy.OperatorToken(c.ToString(), "", (fxbD.DataType)c, (Token)a, (Token)b);
        }

        public static Token rBp9(object a, object b)
        {
            if (a is sxyK.UnknownToken)
            {
                return (Token)a;
            }
            return new vxyM.oxyi(b.ToString(), "", (Fxb0.rxbt)b, (Token)a);
        }

        /// <summary>
        /// Binds names while expressions are built: variables through a stack of variable tables,
        /// built-in functions through Function and fixed keywords through Keyword (build A's
        /// NLr6.nLrR, whose tables these are).
        /// </summary>
        private sealed class Binder
        {
            /// <summary>
            /// Keys are all lower case, because Function lowercases both the looked-up name and each
            /// key before comparing. The first type is the binding's type, the second the type it
            /// applies to.
            /// </summary>
            private static readonly Dictionary<string, Tuple<Type, Type>> functionTypes = new Dictionary<string, Tuple<Type, Type>>();

            private readonly List<HxbR.mxb6> symbolTables = new List<HxbR.mxb6>();

            static Binder()
            {
                Add(Type.String, Type.Date, "todate", "today", "urlencode", "urldecode", "getsvg", "gethtml", "geticondata", "getfocus", "totitle", "tocolor");
                Add(Type.Int, Type.Date, "date", "format", "getiup", "getiover", "getidown", "getidisabled", "getiselected", "getiselecteddisabled", "getimageobjectid", "getiwireframe", "currentdate", "currenttime", "fromcharcode", "day", "month", "year", "hour", "minute", "second");
                Add(Type.Date, Type.Date, "formatdate", "datetoformattedstring", "tofixed", "getimagedimension", "stringtodate", "stringtodatetime", "replace");
                Add(Type.Int, Type.String, "str", "inttofloatstring", "inttostring");
                Add(Type.Float, Type.Class, "floattofloatstring", "floatformat", "gettopmost", "getloaded", "getdata", "getdisabled", "getselected", "getheight", "getx", "gety", "getangle", "height", "x", "getwidth", "y", "width", "floattostring");
                Add(Type.String, Type.Float, "f", "stringtofloat", "tonumber");
                Add(Type.String, Type.String, "substr", "substring", "slice", "length", "visible", "tolowercase", "touppercase", "text", "gettext", "getltext");
                Add(Type.Int, Type.Class, "getimageindex", "getitemlinked");
                Add(Type.String, Type.Unknown, "array");
            }

            private static void Add(Type type, Type appliesTo, params string[] names)
            {
                foreach (string name in names)
                {
                    functionTypes[name] = Tuple.Create(type, appliesTo);
                }
            }

            /// <summary>
            /// Pushes a scope. Each push must be matched by one Pop.
            /// </summary>
            public void Push(HxbR.mxb6 a)
            {
                symbolTables.Add(a);
            }

            /// <summary>
            /// Pops the most recently added scope; on an empty stack RemoveAt(-1) throws.
            /// </summary>
            public void Pop()
            {
                symbolTables.RemoveAt(symbolTables.Count - 1);
            }

            /// <summary>
            /// The innermost table that holds the name wins; null entries are skipped. A name
            /// missing from every table, or bound to a variable in error, binds to error code V107.
            /// </summary>
            public Token Lookup(string name)
            {
                foreach (HxbR.mxb6 symtab in Enumerable.Reverse(symbolTables))
                {
                    VxbZ.vxb4 variable = symtab?.GetVarByName(name);
                    if (variable != null)
                    {
                        return variable.HasError() ? new sxyK.UnknownToken(name, Type.Error, "V107") : (Token)new bxya.kxyu(name);
                    }
                }
                return new sxyK.UnknownToken(name, Type.Error, "V107");
            }

            /// <summary>
            /// The match ignores case, and the binding carries the stored key, not the caller's
            /// spelling; an unknown name binds to error code V106 with the lowercased name.
            /// </summary>
            public static Token Function(object a)
            {
                string funcName = ((string)a).ToLower();
                foreach (KeyValuePair<string, Tuple<Type, Type>> pair in functionTypes)
                {
                    if (funcName == pair.Key.ToLower())
                    {
                        return new xxyL.TypedToken(pair.Key, pair.Value.Item1, pair.Key, pair.Value.Item2);
                    }
                }
                return new sxyK.UnknownToken(funcName, Type.Error, "V106");
            }

            /// <summary>
            /// This table is separate from the function table: names such as getheight are in both
            /// with different types. Any name not listed becomes error code V108.
            /// </summary>
            public static Token Keyword(object a)
            {
                string name = ((string)a).ToLower();
                switch (name)
                {
                    case "concat":
                        return new xxyL.TypedToken(name, Type.Int, name, Type.String);
                    case "getheight":
                    case "getwidth":
                        return new xxyL.TypedToken(name, Type.Float, name, Type.Widget);
                    case "getimageobjectid":
                    case "getiwireframe":
                    case "getidown":
                    case "getiover":
                    case "getiselected":
                    case "getiselecteddisabled":
                    case "getdata":
                    case "getdisabled":
                    case "getselected":
                    case "getwireframe":
                    case "getmasterobjectid":
                    case "getpanelfocus":
                    case "getlinkfocus":
                        return new xxyL.TypedToken(name, Type.Int, name, Type.Widget);
                    case "today":
                    case "date":
                    case "format":
                    case "stringtodate":
                    case "day":
                    case "month":
                    case "year":
                    case "hour":
                        return new xxyL.TypedToken(name, Type.Int, name, Type.Unknown);
                    case "getwidgetnote_ll":
                    case "selectedvalue":
                    case "getwidgetvalue_ll":
                        return new xxyL.TypedToken(name, Type.String, name, Type.Widget);
                    case "this":
                        return new xxyL.TypedToken(name, Type.Widget, name, Type.Unknown);
                    case "shift":
                    case "ctrl":
                    case "alt":
                    case "leftmouse":
                    case "middlemouse":
                    case "rightmouse":
                        return new xxyL.TypedToken(name, Type.Boolean, name, Type.Item);
                    case "rowcount":
                        return new xxyL.TypedToken(name, Type.Int, name, Type.Item);
                    case "row":
                    case "column":
                        return new xxyL.TypedToken(name, Type.String, name, Type.ItemProp);
                }
                return new sxyK.UnknownToken(name, Type.Error, "V108");
            }
        }
    }
}
