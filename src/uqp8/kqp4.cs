using System.Collections.Generic;
using System.Globalization;
using bLrD;
using eLxi;
using Type = Quaratia.StringFunctionsParser.Type;

namespace uqp8
{
    /// <summary>
    /// Builds build A's expression nodes for the parser's syntax tree (build B's twin: frMp.SrMM). Names
    /// are bound through a stack of scope tables; an error node passed in is passed on unchanged.
    /// </summary>
    public abstract partial class kqp4
    {
        private static NLr6.nLrR parser = new NLr6.nLrR();

        /// <summary>
        /// Script name to compiled name, keys lower case (readable twin: VariablesMgr).
        /// </summary>
        private static readonly Dictionary<string, string> names = new Dictionary<string, string>();

        /// <summary>
        /// Name occurrences met while parsing that have a compiled name; kqzI rewrites them.
        /// </summary>
        private static readonly List<mLxb> found = new List<mLxb>();

        /// <summary>
        /// Discards the scope stack and starts a new one holding only a, if a is given.
        /// </summary>
        public static void Hqp2(wqp6.OqpR a)
        {
            parser = new NLr6.nLrR();
            if (a != null)
            {
                parser.CLrP(a);
            }
        }

        /// <summary>
        /// Pushes a scope; each call is matched by one kqzg.
        /// </summary>
        public static void Nqzr(object a)
        {
            parser.CLrP((wqp6.OqpR)a);
        }

        public static void kqzg()
        {
            parser.oLr5();
        }

        public static void nqpz()
        {
            found.Clear();
        }

        /// <summary>
        /// Replaces the recorded names from the rightmost one, so earlier offsets stay valid.
        /// </summary>
        public static string kqzI(object a)
        {
            string text = (string)a;
            found.Sort((first, second) => second.Location - first.Location);
            foreach (mLxb node in found)
            {
                text = text.Substring(0, node.Location) + names[node.Name.ToLower()] + text.Substring(node.Location + node.Name.Length);
            }
            return text;
        }

        /// <summary>
        /// loc is the offset just after the name, so the name starts at loc minus its length.
        /// </summary>
        private static void Record(mLxb node, string name, int loc)
        {
            node.Location = loc - name.Length;
            if (names.ContainsKey(name.ToLower()))
            {
                found.Add(node);
            }
        }

        public static mLxb ID(object id, int loc)
        {
            mLxb node = parser.zLr4((string)id);
            Record(node, (string)id, loc);
            return node;
        }

        /// <summary>
        /// An item name is its scope, a dot and a member. A member that binds as a keyword gives a
        /// property of the scope; any other member is an item variable.
        /// </summary>
        public static mLxb Item(object id, int loc, bool isTarget)
        {
            string name = (string)id;
            string scope = name.Substring(0, name.IndexOf('.'));
            string member = name.Substring(scope.Length + 1);
            DLrI.jLrV target = NLr6.nLrR.KLrp(member) as DLrI.jLrV;
            if (target != null)
            {
                return new CLrB.RLri(target.Name, target.Type, "", parser.zLr4(scope), target);
            }
            Record(parser.zLr4(name), name, loc);
            return new fLx5.zLxP(name, member, isTarget);
        }

        /// <summary>
        /// The text keeps its quotes; they are dropped and backslash escapes resolved: n, t, r, b and
        /// f give control characters, u takes four hex digits, any other character stands for itself.
        /// </summary>
        public static mLxb String(object str)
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
            return new SLxn.xLxv(Type.String, text + source.Substring(start));
        }

        public static mLxb XqzN(object a)
        {
            return new OLrr.ALrx((mLxb)a);
        }

        /// <summary>
        /// Built-in function of a method call.
        /// </summary>
        public static mLxb oqzc(object a)
        {
            return NLr6.nLrR.dLr2(a);
        }

        /// <summary>
        /// Keyword member of a member access.
        /// </summary>
        public static mLxb xqzV(object a)
        {
            return NLr6.nLrR.KLrp(a);
        }

        public static mLxb cqzy(object a, object b)
        {
            if (a is BLr7)
            {
                return (mLxb)a;
            }
            if (b is BLr7)
            {
                return (mLxb)b;
            }
            DLrI.jLrV target = (DLrI.jLrV)b;
            ((mLxb)a).SetActualType(target.HLry());
            return new CLrB.RLri(target.Name, target.Type, "", (mLxb)a, target);
        }

        public static mLxb Qqz1(object a, object b, IEnumerable<mLxb> c)
        {
            if (a is BLr7)
            {
                return (mLxb)a;
            }
            if (b is BLr7)
            {
                return (mLxb)b;
            }
            DLrI.jLrV target = (DLrI.jLrV)b;
            ((mLxb)a).SetActualType(target.HLry());
            return new aLrA.xLrO(lLQ0.ELQe.ULf1(297366), target.Type, "", (mLxb)a, target, c);
        }

        /// <summary>
        /// The operator's text is the node's name.
        /// </summary>
        public static mLxb nqzU(object a, object b, object c)
        {
            if (a is BLr7)
            {
                return (mLxb)a;
            }
            if (b is BLr7)
            {
                return (mLxb)b;
            }
            return new hLrm.OLrd(c.ToString(), "", (eqzj.NqzT)c, (mLxb)a, (mLxb)b);
        }

        public static mLxb AqzO(object a, object b)
        {
            if (a is BLr7)
            {
                return (mLxb)a;
            }
            return new mLrZ.LLrX(b.ToString(), "", (qqzz.Vqzp)b, (mLxb)a);
        }
    }
}
