/*
 * Defines expression-tree operator and node types, a name-substitution helper and a mouse-event
 * wrapper. Eight boolean operator classes derive from orM0, each reporting itself as non-numeric
 * and taking its display text from xraI.qESJ with its own fixed number. Three unary operators
 * exist as shared static instances on UnaryOperator. Node classes derived from orpe hold
 * constants, references, member targets and binary or unary operations. NameReplacer works in a
 * fixed order: register replacements, record matching tokens, then splice the replacements into
 * the source text from the end backwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Brph;
using erpN;
using fraD;
using krMQ;
using Lraj;
using prMB;
using Expressions.Unary;
using Expressions.UnaryA;
using Expressions.UnaryB;
using Expressions.UnaryC;
using TokenType = Quaratia.StringFunctionsParser.Type;

namespace Expressions.OperatorA
{
    public class BooleanOperatorA : orM0
    {
        /// <summary>
        /// Every constructor in this document calls eraw.uYtZJ6() as its first step, with no
        /// arguments and an ignored result.
        /// </summary>
        internal BooleanOperatorA()
        {
            eraw.uYtZJ6();
        }

        /// <summary>
        /// Fixed at false, so this operator always reports itself to its base class as non-numeric.
        /// </summary>
        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The text comes from xraI.qESJ with a constant argument, so every instance returns the
        /// same string. Each boolean operator class passes a different number.
        /// </summary>
        public override string ToString()
        {
            return xraI.qESJ(83162);
        }
    }
}
namespace Expressions.OperatorB
{
    public class BooleanOperatorB : orM0
    {
        internal BooleanOperatorB()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            return xraI.qESJ(83170);
        }
    }
}
namespace Expressions.OperatorC
{
    public class BooleanOperatorC : orM0
    {
        internal BooleanOperatorC()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            return xraI.qESJ(83178);
        }
    }
}
namespace Expressions.OperatorD
{
    public class BooleanOperatorD : orM0
    {
        internal BooleanOperatorD()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            return xraI.qESJ(83184);
        }
    }
}
namespace Expressions.OperatorE
{
    public class BooleanOperatorE : orM0
    {
        internal BooleanOperatorE()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            return xraI.qESJ(83192);
        }
    }
}
namespace Expressions.OperatorF
{
    public class BooleanOperatorF : orM0
    {
        internal BooleanOperatorF()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            return xraI.qESJ(83198);
        }
    }
}
namespace Expressions.OperatorG
{
    public class BooleanOperatorG : orM0
    {
        internal BooleanOperatorG()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike its sibling operators, this class passes a number outside the 83162–83206 range.
        /// </summary>
        public override string ToString()
        {
            return xraI.qESJ(79840);
        }
    }
}
namespace Expressions.OperatorH
{
    public class BooleanOperatorH : orM0
    {
        internal BooleanOperatorH()
        {
            eraw.uYtZJ6();
        }

        protected override bool Numeric
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            return xraI.qESJ(83206);
        }
    }
}
namespace Expressions.Unary
{
    /// <summary>
    /// The subclass constructors are internal, so code outside this assembly can only use the three
    /// shared instances below.
    /// </summary>
    public abstract class UnaryOperator : MrMm
    {
        /// <summary>
        /// Assigned once in the static constructor and readonly afterwards, so these instances can
        /// be compared by reference.
        /// </summary>
        public static readonly UnaryOperatorA OperatorA;

        public static readonly UnaryOperatorB OperatorB;

        public static readonly UnaryOperatorC OperatorC;

        /// <summary>
        /// Returns the operand's own Type unchanged. A null operand throws NullReferenceException.
        /// </summary>
        public TokenType GetOperandType(orpe operand)
        {
            return operand.Type;
        }

        protected UnaryOperator()
        {
            eraw.uYtZJ6();
        }

        /// <summary>
        /// Runs once before UnaryOperator is first used, and creates the instances in the order A,
        /// B, C.
        /// </summary>
        static UnaryOperator()
        {
            eraw.uYtZJ6();
            OperatorA = new UnaryOperatorA();
            OperatorB = new UnaryOperatorB();
            OperatorC = new UnaryOperatorC();
        }
    }
}
namespace Expressions.UnaryA
{
    public class UnaryOperatorA : UnaryOperator
    {
        internal UnaryOperatorA()
        {
            eraw.uYtZJ6();
        }

        public override string ToString()
        {
            return xraI.qESJ(81492);
        }
    }
}
namespace Expressions.UnaryB
{
    public class UnaryOperatorB : UnaryOperator
    {
        internal UnaryOperatorB()
        {
            eraw.uYtZJ6();
        }

        public override string ToString()
        {
            return xraI.qESJ(19750);
        }
    }
}
namespace Expressions.UnaryC
{
    public class UnaryOperatorC : UnaryOperator
    {
        internal UnaryOperatorC()
        {
            eraw.uYtZJ6();
        }

        public override string ToString()
        {
            return xraI.qESJ(320302);
        }
    }
}
namespace Expressions.Replacement
{
    public class NameReplacer
    {
        /// <summary>
        /// Keys are stored in lower case using the current culture's ToLower. Every lookup lowers
        /// the token name the same way, which makes matching case-insensitive.
        /// </summary>
        private readonly Dictionary<string, string> replacements;

        /// <summary>
        /// Holds only tokens whose names had a registered replacement when they were added.
        /// </summary>
        private readonly List<orpe> occurrences;

        public NameReplacer()
        {
            eraw.uYtZJ6();
            replacements = new Dictionary<string, string>();
            occurrences = new List<orpe>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, and names that differ only
        /// by case collide, e.g. "Rate" then "rate". A null name throws NullReferenceException.
        /// </summary>
        public void AddReplacement(string name, string replacement)
        {
            replacements.Add(name.ToLower(), replacement);
        }

        /// <summary>
        /// The replacement must be registered before this call, or the token is silently skipped.
        /// Adding the same token twice stores it twice.
        /// </summary>
        public void AddOccurrence(orpe token)
        {
            if (replacements.ContainsKey(token.Name.ToLower()))
            {
                occurrences.Add(token);
            }
        }

        /// <summary>
        /// Only the recorded tokens are dropped, and the replacements stay, so the replacer can be
        /// reused on another text.
        /// </summary>
        public void ClearOccurrences()
        {
            occurrences.Clear();
        }

        /// <summary>
        /// Occurrences are sorted by Location in descending order, so each splice happens to the
        /// right of the ones still pending and their offsets stay valid. Example: text "a+bb" with
        /// a→"xyz" at 0 and bb→"c" at 2. Splicing at 2 first gives "a+c", then at 0 gives "xyz+c".
        /// The sort reorders the stored list itself.
        /// </summary>
        public string Apply(string text)
        {
            occurrences.Sort((orpe first, orpe second) => second.Location - first.Location);
            foreach (orpe token in occurrences)
            {
                // Removes exactly Name.Length characters at Location, whatever case the source
                // text uses there. A token lying past the end of the text makes Substring throw
                // ArgumentOutOfRangeException.
                text = text.Substring(0, token.Location) + replacements[token.Name.ToLower()] + text.Substring(token.Location + token.Name.Length);
            }
            return text;
        }
    }
}
namespace Expressions.Constants
{
    public class ConstantNode : orpe
    {
        private readonly object value;

        /// <summary>
        /// Doubles and bools are formatted with the invariant culture, so 1.5 becomes "1.5" even
        /// where the current culture would write "1,5", and true becomes "True". Other types use
        /// their own ToString, and a null item throws.
        /// </summary>
        private static string FormatValue(object item)
        {
            if (item is double)
            {
                return ((double)item).ToString(CultureInfo.InvariantCulture);
            }
            if (item is bool)
            {
                return ((bool)item).ToString(CultureInfo.InvariantCulture);
            }
            return item.ToString();
        }

        public object Value
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// This is an unboxing cast, so it throws InvalidCastException unless Value holds a boxed
        /// double. A boxed int also fails, so check IsNumber first.
        /// </summary>
        public double NumberValue
        {
            get
            {
                return (double)Value;
            }
        }

        /// <summary>
        /// Throws InvalidCastException unless Value is a boxed bool, so check IsBoolean first.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                return (bool)Value;
            }
        }

        /// <summary>
        /// Uses plain ToString, so a double is formatted with the current culture, not the
        /// invariant one used in FormatValue.
        /// </summary>
        public string TextValue
        {
            get
            {
                return Value.ToString();
            }
        }

        /// <summary>
        /// True only for a boxed double. An integer value reports false.
        /// </summary>
        public bool IsNumber
        {
            get
            {
                return Value is double;
            }
        }

        public bool IsBoolean
        {
            get
            {
                return Value is bool;
            }
        }
    }
}
namespace Expressions.Plain
{
    public class PlainNode : orpe
    {
        public PlainNode(string name, TokenType type, string text) : base(name, type, text)
        {
            eraw.uYtZJ6();
        }
    }
}
namespace Expressions.References
{
    public class ReferenceNode : orpe
    {
        private readonly bool flag;

        private readonly string tag;

        /// <summary>
        /// Passes the name to the base as both name and text, with type TokenType.Unknown.
        /// </summary>
        public ReferenceNode(string name, string tag, bool flag) : base(name, TokenType.Unknown, name)
        {
            eraw.uYtZJ6();
            this.flag = flag;
            this.tag = tag;
        }

        public bool Flag
        {
            get
            {
                return flag;
            }
        }

        public string Tag
        {
            get
            {
                return tag;
            }
        }
    }
}
namespace Expressions.Targeted
{
    public class TargetedNode : orpe
    {
        private readonly orpe target;

        private readonly rrpk member;

        /// <summary>
        /// Stores target and member exactly as given, with no null check.
        /// </summary>
        public TargetedNode(string name, TokenType type, string text, orpe target, rrpk member) : base(name, type, text)
        {
            eraw.uYtZJ6();
            this.target = target;
            this.member = member;
        }

        public orpe Target
        {
            get
            {
                return target;
            }
        }

        public rrpk Member
        {
            get
            {
                return member;
            }
        }
    }
}
namespace Expressions.Binary
{
    /// <summary>
    /// Exposes the operator and its two operand subtrees as read-only properties.
    /// </summary>
    public class BinaryOperationNode : orpe
    {
        private readonly orM0 binaryOperator;

        private readonly orpe left;

        private readonly orpe right;

        public orM0 Operator
        {
            get
            {
                return binaryOperator;
            }
        }

        public orpe Left
        {
            get
            {
                return left;
            }
        }

        public orpe Right
        {
            get
            {
                return right;
            }
        }
    }
}
namespace Expressions.UnaryOperations
{
    /// <summary>
    /// Exposes one operator and a single operand subtree as read-only properties.
    /// </summary>
    public class UnaryOperationNode : orpe
    {
        private readonly UnaryOperator unaryOperator;

        private readonly orpe operand;

        public UnaryOperator Operator
        {
            get
            {
                return unaryOperator;
            }
        }

        public orpe Operand
        {
            get
            {
                return operand;
            }
        }
    }
}
namespace Expressions.Mouse
{
    /// <summary>
    /// Wraps MouseEventArgs with a Handled flag that starts false and can be set by any code
    /// holding the instance. The arguments themselves cannot be replaced.
    /// </summary>
    public class MouseEventInfo
    {
        private readonly MouseEventArgs args;

        private bool handled;

        public MouseEventInfo(MouseEventArgs args)
        {
            eraw.uYtZJ6();
            this.args = args;
        }

        public MouseEventArgs Args
        {
            get
            {
                return args;
            }
        }

        public bool Handled
        {
            get
            {
                return handled;
            }
            set
            {
                handled = value;
            }
        }
    }
}
