/*
 * Provides one debugger view class for each Expr case, named in that case's DebuggerTypeProxy
 * attribute. When the debugger inspects a case object, it builds the matching proxy around it and
 * shows the proxy's public properties in place of the case's own fields, which are marked
 * DebuggerBrowsable Never. Each proxy keeps the inspected node in _obj and reads its internal
 * fields directly, so it shows the same values as the case's public accessors. The
 * CompilationMapping indexes on each property mirror those on the matching case class.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Expressions;

public abstract partial class Ast
{
    public abstract partial class Expr
    {
        /// <summary>
        /// View of an Identifier (case 0); the debugger shows Name and Position, read from the
        /// node, in place of its hidden fields.
        /// </summary>
        [SpecialName]
        internal class IdentifierDebugProxy
        {
            /// <summary>
            /// The node under inspection, assigned once by the constructor. The properties read
            /// through it on demand, so nothing is copied into the proxy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Identifier _obj;

            /// <summary>
            /// The debugger calls this with the Identifier it is displaying, because the
            /// DebuggerTypeProxy attribute on Identifier names this class.
            /// </summary>
            [DebuggerNonUserCode]
            public IdentifierDebugProxy(Identifier obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Mapped as field 0 of case 0, the same indexes Identifier.Name carries, so F#
            /// reflection pairs the two.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    // Reads the internal field directly; a null name shows as null.
                    return _obj.name;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode]
            public FSharp.Text.Lexing.Position Position
            {
                [DebuggerNonUserCode]
                get
                {
                    // Shows the lexer's Position value, which the debugger can expand into its
                    // parts.
                    return _obj.position;
                }
            }
        }

        [SpecialName]
        internal partial class VariableDebugProxy
        {
            /// <summary>
            /// The node behind the Variable (case 1) view; Name and Position read its internal
            /// fields each time they are evaluated.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Variable _obj;

            /// <summary>
            /// Mapped as field 0 of case 1, the same index Variable.Name carries.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.name;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            public FSharp.Text.Lexing.Position Position
            {
                [DebuggerNonUserCode]
                get
                {
                    // Shows, through the lexer Position, where in the lexed input the variable was
                    // read.
                    return _obj.position;
                }
            }
        }

        /// <summary>
        /// View of a Reference (case 2), with the same shape as the Identifier and Variable views:
        /// Name, then Position.
        /// </summary>
        [SpecialName]
        internal class ReferenceDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Reference _obj;

            /// <summary>
            /// Receives from the debugger the Reference being inspected.
            /// </summary>
            [DebuggerNonUserCode]
            public ReferenceDebugProxy(Reference obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Field 0 of case 2; these indexes have to match the ones on Reference so that
            /// reflection-based tools see one layout.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.name;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
            public FSharp.Text.Lexing.Position Position
            {
                [DebuggerNonUserCode]
                get
                {
                    // Position is the second mapped field of case 2.
                    return _obj.position;
                }
            }
        }

        /// <summary>
        /// View of a StringLiteral (case 3), with its single string field shown as Item.
        /// </summary>
        [SpecialName]
        internal class StringLiteralDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal StringLiteral _obj;

            [DebuggerNonUserCode]
            public StringLiteralDebugProxy(StringLiteral obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Field 0 of case 3: the literal text.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Shows the stored string as it is; a null literal appears as null.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of an IntegerLiteral (case 4), whose only member is the int Item.
        /// </summary>
        [SpecialName]
        internal class IntegerLiteralDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IntegerLiteral _obj;

            [DebuggerNonUserCode]
            public IntegerLiteralDebugProxy(IntegerLiteral obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Field 0 of case 4, typed int like the node's field.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Evaluated from the node's readonly field each time the debugger refreshes.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of a NumberLiteral (case 5), showing the double value, NaN and infinities included.
        /// </summary>
        [SpecialName]
        internal class NumberLiteralDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NumberLiteral _obj;

            [DebuggerNonUserCode]
            public NumberLiteralDebugProxy(NumberLiteral obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public double Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Reads the raw double; this proxy does no rounding or formatting.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of a BooleanLiteral (case 6); Item shows the bool itself, not the 1/0 form that
        /// hashing and ordering use.
        /// </summary>
        [SpecialName]
        internal class BooleanLiteralDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BooleanLiteral _obj;

            [DebuggerNonUserCode]
            public BooleanLiteralDebugProxy(BooleanLiteral obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public bool Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of a Negate (case 7); Item is the child expression, which the debugger opens
        /// through that child's own proxy.
        /// </summary>
        [SpecialName]
        internal class NegateDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Negate _obj;

            [DebuggerNonUserCode]
            public NegateDebugProxy(Negate obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Typed as Expr, so the debugger picks the child's proxy from the runtime case class
            /// of the operand.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode]
            public Expr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Returns the child node reference, so expanding it walks the tree one level
                    // deeper.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of a Not (case 8), showing its single operand as Item.
        /// </summary>
        [SpecialName]
        internal class NotDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Not _obj;

            [DebuggerNonUserCode]
            public NotDebugProxy(Not obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode]
            public Expr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Returns the operand wrapped by the Not node.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of a Parenthesized (case 9); Item is the enclosed expression.
        /// </summary>
        [SpecialName]
        internal class ParenthesizedDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Parenthesized _obj;

            [DebuggerNonUserCode]
            public ParenthesizedDebugProxy(Parenthesized obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode]
            public Expr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // The enclosed expression is the node's only data, so this one property is the
                    // whole view.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of a UnaryPlus (case 10), with its operand as Item.
        /// </summary>
        [SpecialName]
        internal class UnaryPlusDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UnaryPlus _obj;

            [DebuggerNonUserCode]
            public UnaryPlusDebugProxy(UnaryPlus obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            public Expr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Operand of the UnaryPlus node, read from its internal field.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// View of an Add (case 11). Each binary-operator view from here down to Or has the same
        /// shape: a Left and a Right property over the node's left and right fields.
        /// </summary>
        [SpecialName]
        internal class AddDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Add _obj;

            [DebuggerNonUserCode]
            public AddDebugProxy(Add obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Field 0 of case 11, matching Add.Left.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    // The left operand, which the debugger expands through its own proxy.
                    return _obj.left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
            [DebuggerNonUserCode]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    // Right operand of the Add node; together with Left it shows the whole node.
                    return _obj.right;
                }
            }
        }

        [SpecialName]
        internal partial class SubtractDebugProxy
        {
            /// <summary>
            /// The Subtract (case 12) node whose operands Left and Right expose.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Subtract _obj;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    // Read from the Subtract node's internal left field.
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        [SpecialName]
        internal partial class MultiplyDebugProxy
        {
            /// <summary>
            /// The Multiply (case 13) node behind this view.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Multiply _obj;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of a Divide (case 14); Left and Right keep the node's operand order.
        /// </summary>
        [SpecialName]
        internal class DivideDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Divide _obj;

            [DebuggerNonUserCode]
            public DivideDebugProxy(Divide obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    // Left operand of the Divide node.
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of a Modulo (case 15), showing both operands.
        /// </summary>
        [SpecialName]
        internal class ModuloDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Modulo _obj;

            [DebuggerNonUserCode]
            public ModuloDebugProxy(Modulo obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
            [DebuggerNonUserCode]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of an Equal (case 16), with the two compared expressions shown as Left and Right.
        /// </summary>
        [SpecialName]
        internal class EqualDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Equal _obj;

            [DebuggerNonUserCode]
            public EqualDebugProxy(Equal obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    // Left side of the Equal node.
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        [SpecialName]
        internal partial class NotEqualDebugProxy
        {
            /// <summary>
            /// The NotEqual (case 17) node shown by this view.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NotEqual _obj;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
            [DebuggerNonUserCode]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of a LessThan (case 18); Left is field 0 and Right is field 1 of that case.
        /// </summary>
        [SpecialName]
        internal class LessThanDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LessThan _obj;

            [DebuggerNonUserCode]
            public LessThanDebugProxy(LessThan obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    // Right side of the LessThan node.
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of a LessOrEqual (case 19), with its two operands.
        /// </summary>
        [SpecialName]
        internal class LessOrEqualDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LessOrEqual _obj;

            [DebuggerNonUserCode]
            public LessOrEqualDebugProxy(LessOrEqual obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of a GreaterThan (case 20), with its two operands.
        /// </summary>
        [SpecialName]
        internal class GreaterThanDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GreaterThan _obj;

            [DebuggerNonUserCode]
            public GreaterThanDebugProxy(GreaterThan obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
            [DebuggerNonUserCode]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
            [DebuggerNonUserCode]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        [SpecialName]
        internal partial class GreaterOrEqualDebugProxy
        {
            /// <summary>
            /// The GreaterOrEqual (case 21) node shown through Left and Right.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GreaterOrEqual _obj;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of an And (case 22), with both operand expressions.
        /// </summary>
        [SpecialName]
        internal class AndDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal And _obj;

            [DebuggerNonUserCode]
            public AndDebugProxy(And obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
            [DebuggerNonUserCode]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
            [DebuggerNonUserCode]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        [SpecialName]
        internal partial class OrDebugProxy
        {
            /// <summary>
            /// The Or (case 23) node shown through Left and Right.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Or _obj;

            [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
            [DebuggerNonUserCode]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
            [DebuggerNonUserCode]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.right;
                }
            }
        }

        /// <summary>
        /// View of a MethodCall (case 24): Target, Name and Arguments mirror the node's fields at
        /// indexes 0, 1 and 2.
        /// </summary>
        [SpecialName]
        internal class MethodCallDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MethodCall _obj;

            [DebuggerNonUserCode]
            public MethodCallDebugProxy(MethodCall obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Field 0 of case 24.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
            [DebuggerNonUserCode]
            public Expr Target
            {
                [DebuggerNonUserCode]
                get
                {
                    // Target expression, which the debugger expands through its own proxy.
                    return _obj.target;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    // Method name string as stored in the node.
                    return _obj.name;
                }
            }

            /// <summary>
            /// Field 2 of case 24; this is the only proxy property typed as an F# list.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
            [DebuggerNonUserCode]
            public FSharpList<Expr> Arguments
            {
                [DebuggerNonUserCode]
                get
                {
                    // Returns the node's own F# list, which the debugger lists element by element;
                    // an empty list shows no elements.
                    return _obj.arguments;
                }
            }
        }

        /// <summary>
        /// View of a MemberAccess (case 25), the highest-numbered case, showing Target and Name.
        /// </summary>
        [SpecialName]
        internal class MemberAccessDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MemberAccess _obj;

            [DebuggerNonUserCode]
            public MemberAccessDebugProxy(MemberAccess obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
            [DebuggerNonUserCode]
            public Expr Target
            {
                [DebuggerNonUserCode]
                get
                {
                    // Target expression, read from the node.
                    return _obj.target;
                }
            }

            /// <summary>
            /// Field 1 of case 25.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 25, 1)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    // Member name, read from the node's internal field.
                    return _obj.name;
                }
            }
        }
    }
}
