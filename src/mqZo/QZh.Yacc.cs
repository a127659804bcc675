/*
 * Supplies the semantic actions for a parser built on FSharp.Text.Parsing. Each nested class is a
 * function from the parse state to the value of one grammar rule, built from the values of that
 * rule's right-hand-side symbols. Actions read those values with GetInput, which counts the rule's
 * symbols from 1. They unbox each value to Expressions.Ast.Expr, a string or an F# list, then
 * either return a new Ast node or pass one value through unchanged. Each class keeps one shared
 * instance in a static field, and the actions keep no state of their own.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

#pragma warning disable 1182
#pragma warning disable 162
namespace mqZo
{
public abstract partial class TqZh
{
  [global::System.Serializable]
  internal sealed partial class aqCv : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    /// <summary>
    /// Builds a greater-or-equal node from a three-symbol rule. The operands are symbols 1 and 3,
    /// and symbol 2 lies between them and is never read. For "a &gt;= b", GetInput(1) yields the
    /// Expr for a and GetInput(3) the Expr for b.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // UnboxGeneric throws InvalidCastException if a slot does not hold an Expr, so the rule's
      // symbol order must match these indices.
      return Expressions.Ast.Expr.NewGreaterOrEqual(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(3)));
    }
    /// <summary>
    /// Runs once, before the type is first used, so GqCn holds the single shared instance from then
    /// on.
    /// </summary>
    static aqCv()
    {
      GqCn = new aqCv();
    }
  }
  
  [global::System.Serializable]
  internal sealed class VqCe : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    /// <summary>
    /// Shared instance: the action has no fields, so one object can serve every reduction.
    /// </summary>
    internal static readonly VqCe WqC0 = new VqCe();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Pass-through action for a one-symbol rule. The value of symbol 1 is returned unchanged, so
      // an expression built by another rule is reused without wrapping it in a new node.
      return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1));
    }
  }
  
  [global::System.Serializable]
  internal sealed class IqCW : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly IqCW AqCX = new IqCW();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Uses the same operand slots as the comparison action, left at 1 and right at 3, so "a + b"
      // becomes NewAdd(a, b) and keeps the source's left-to-right order.
      return Expressions.Ast.Expr.NewAdd(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(3)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class VqCZ : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly VqCZ bqCS = new VqCZ();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Operand order matters here: "a - b" gives Subtract(a, b), and swapping indices 1 and 3
      // would reverse the result.
      return Expressions.Ast.Expr.NewSubtract(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(3)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class kqCu : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly kqCu IqCK = new kqCu();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Another pass-through; it returns symbol 1's Expr as is, like the action in VqCe.
      return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1));
    }
  }
  
  [global::System.Serializable]
  internal sealed class OqCl : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly OqCl BqCa = new OqCl();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Reads operand slots 1 and 3, as the additive actions do.
      return Expressions.Ast.Expr.NewMultiply(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(3)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class kqCk : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly kqCk xqC7 = new kqCk();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // As with subtraction, symbol 1 becomes the dividend and symbol 3 the divisor.
      return Expressions.Ast.Expr.NewDivide(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(3)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class aqCD : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly aqCD TqCC = new aqCD();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Symbol 1 is the left operand and symbol 3 the right, so "a % b" gives Modulo(a, b).
      return Expressions.Ast.Expr.NewModulo(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(3)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class iqCR : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly iqCR cqC6 = new iqCR();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Pass-through of symbol 1, with no node added.
      return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1));
    }
  }
  
  [global::System.Serializable]
  internal sealed class WqCP : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly WqCP eqC5 = new WqCP();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // In unary rules the operator is symbol 1, so the operand is read from symbol 2; for "-x",
      // GetInput(2) is the Expr for x.
      return Expressions.Ast.Expr.NewNegate(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(2)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class hqC4 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly hqC4 YqC8 = new hqC4();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Same layout as negation: the operand is symbol 2.
      return Expressions.Ast.Expr.NewNot(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(2)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class UqCJ : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly UqCJ AqC2 = new UqCJ();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Wraps the operand in its own UnaryPlus node rather than returning it unchanged, so the Ast
      // still records the sign.
      return Expressions.Ast.Expr.NewUnaryPlus(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(2)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class EqCp : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly EqCp yqCz = new EqCp();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Reads symbols 1, 3 and 5: the receiver expression, the member name as a string, and the
      // arguments as an F# list of Expr. Symbols 2 and 4 are not read.
      return Expressions.Ast.Expr.NewMethodCall(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), (string)(object)parseState.GetInput(3), Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Expressions.Ast.Expr>>(parseState.GetInput(5)));
    }
  }
  
  [global::System.Serializable]
  internal sealed class CqRx : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly CqRx YqRr = new CqRx();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Uses the same receiver and name slots as the method-call action, with no argument list.
      // The (string)(object) cast throws if symbol 3 holds something other than a string.
      return Expressions.Ast.Expr.NewMemberAccess(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1)), (string)(object)parseState.GetInput(3));
    }
  }
  
  [global::System.Serializable]
  internal sealed class sqRg : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly sqRg QqRN = new sqRg();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // Pass-through of symbol 1.
      return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1));
    }
  }
  
  [global::System.Serializable]
  internal sealed class AqRc : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    internal static readonly AqRc bqRV = new AqRc();
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // The name comes from symbol 1. InputEndPosition(1) adds the position where that symbol ends
      // in the input, so the node carries location data with the name.
      return Expressions.Ast.Expr.NewIdentifier((string)(object)parseState.GetInput(1), parseState.InputEndPosition(1));
    }
  }
  
  [global::System.Serializable]
  internal sealed partial class VqRI : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
  {
    /// <summary>
    /// Shared instance of this action, created by a static readonly initializer like the others.
    /// </summary>
    internal static readonly VqRI WqRy = new VqRI();
  }
}

}
#pragma warning restore 1182
#pragma warning restore 162
