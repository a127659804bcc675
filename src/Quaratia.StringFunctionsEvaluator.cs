/*
 * Parses expression text into a syntax tree with an FsLexYacc lexer and table-driven parser, then
 * walks that tree recursively and turns each node into an eLxi.mLxb value through calls on
 * uqp8.kqp4. The text comes from regex matches: group 1 of each match is parsed and evaluated, and
 * the result either replaces the match, wraps it or is collected. Any exception during parsing or
 * evaluation is caught in ParseAndEval and returned as a bLrD.BLr7 value, so callers test for that
 * type instead of catching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public abstract class Quaratia_StringFunctionsEvaluator
{
    /// <summary>
    /// Built once and shared by every parse; it adapts the generated lexer's token function to the
    /// FSharpFunc shape that the parser's Interpret call requires.
    /// </summary>
    private static readonly FSharpFunc<LexBuffer<char>, mqZo.TqZh.wqST> Tokenizer =
      FSharpFunc<LexBuffer<char>, mqZo.TqZh.wqST>.FromConverter(lexbuf => ExpressionLexing.Lexer.token(lexbuf));

    /// <summary>
    /// The switch dispatches on node.Tag and casts n to that case's class, so a tag that disagrees
    /// with the runtime type throws InvalidCastException. Child nodes are evaluated before their
    /// parent's call, so evaluation is post-order.
    /// </summary>
    public static eLxi.mLxb Eval(object n)
    {
      Expressions.Ast.Expr node = (Expressions.Ast.Expr)n;
      switch (node.Tag)
      {
        case 1:
          {
            Expressions.Ast.Expr.Variable item = (Expressions.Ast.Expr.Variable)n;
            // Variable and Identifier (tag 0) both go to Item with the name and the node's
            // character offset, and differ only in the flag: true here, false for Identifier.
            return uqp8.kqp4.Item(item.Name, item.Position.pos_cnum, true);
          }
        case 2:
          {
            Expressions.Ast.Expr.Reference id = (Expressions.Ast.Expr.Reference)n;
            return uqp8.kqp4.ID(id.Name, id.Position.pos_cnum);
          }
        case 3:
          {
            Expressions.Ast.Expr.StringLiteral str = (Expressions.Ast.Expr.StringLiteral)n;
            return uqp8.kqp4.String(str.Item);
          }
        case 4:
          {
            Expressions.Ast.Expr.IntegerLiteral lit = (Expressions.Ast.Expr.IntegerLiteral)n;
            // The integer is converted to double before boxing, so the value is tagged Int but
            // carries a double payload; for example 3 is stored as 3.0.
            return new SLxn.xLxv(Quaratia.StringFunctionsParser.Type.Int, (object)(double)lit.Item);
          }
        case 5:
          {
            Expressions.Ast.Expr.NumberLiteral lit = (Expressions.Ast.Expr.NumberLiteral)n;
            return new SLxn.xLxv(Quaratia.StringFunctionsParser.Type.Float, (object)lit.Item);
          }
        case 6:
          {
            Expressions.Ast.Expr.BooleanLiteral lit = (Expressions.Ast.Expr.BooleanLiteral)n;
            return new SLxn.xLxv(Quaratia.StringFunctionsParser.Type.Boolean, (object)lit.Item);
          }
        case 7:
          {
            Expressions.Ast.Expr.Negate op = (Expressions.Ast.Expr.Negate)n;
            return uqp8.kqp4.XqzN(Eval(op.Item));
          }
        case 8:
          {
            Expressions.Ast.Expr.Not op = (Expressions.Ast.Expr.Not)n;
            // Not, Parenthesized and UnaryPlus all call AqzO and differ only in the qqzz.Vqzp
            // value passed.
            return uqp8.kqp4.AqzO(Eval(op.Item), qqzz.Vqzp.MLxr);
          }
        case 9:
          {
            Expressions.Ast.Expr.Parenthesized op = (Expressions.Ast.Expr.Parenthesized)n;
            return uqp8.kqp4.AqzO(Eval(op.Item), qqzz.Vqzp.aLxg);
          }
        case 10:
          {
            Expressions.Ast.Expr.UnaryPlus op = (Expressions.Ast.Expr.UnaryPlus)n;
            return uqp8.kqp4.AqzO(Eval(op.Item), qqzz.Vqzp.OLxN);
          }
        case 11:
          {
            Expressions.Ast.Expr.Add op = (Expressions.Ast.Expr.Add)n;
            // Every binary operator goes through nqzU with an eqzj.NqzT selector. Left is
            // evaluated before Right, and both are evaluated before the call, so And and Or
            // evaluate both sides here.
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.yqzb);
          }
        case 12:
          {
            Expressions.Ast.Expr.Subtract op = (Expressions.Ast.Expr.Subtract)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.yqzi);
          }
        case 13:
          {
            Expressions.Ast.Expr.Multiply op = (Expressions.Ast.Expr.Multiply)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.AqzB);
          }
        case 14:
          {
            Expressions.Ast.Expr.Divide op = (Expressions.Ast.Expr.Divide)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.RqzY);
          }
        case 15:
          {
            Expressions.Ast.Expr.Modulo op = (Expressions.Ast.Expr.Modulo)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.Mqz3);
          }
        case 16:
          {
            Expressions.Ast.Expr.Equal op = (Expressions.Ast.Expr.Equal)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.JqzG);
          }
        case 17:
          {
            Expressions.Ast.Expr.NotEqual op = (Expressions.Ast.Expr.NotEqual)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.nqzE);
          }
        case 18:
          {
            Expressions.Ast.Expr.LessThan op = (Expressions.Ast.Expr.LessThan)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.Cqzw);
          }
        case 19:
          {
            Expressions.Ast.Expr.LessOrEqual op = (Expressions.Ast.Expr.LessOrEqual)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.kqzt);
          }
        case 20:
          {
            Expressions.Ast.Expr.GreaterThan op = (Expressions.Ast.Expr.GreaterThan)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.Aqzd);
          }
        case 21:
          {
            Expressions.Ast.Expr.GreaterOrEqual op = (Expressions.Ast.Expr.GreaterOrEqual)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.Tqzm);
          }
        case 22:
          {
            Expressions.Ast.Expr.And op = (Expressions.Ast.Expr.And)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.Tqzh);
          }
        case 23:
          {
            Expressions.Ast.Expr.Or op = (Expressions.Ast.Expr.Or)n;
            return uqp8.kqp4.nqzU(Eval(op.Left), Eval(op.Right), eqzj.NqzT.lqzo);
          }
        case 24:
          {
            Expressions.Ast.Expr.MethodCall call = (Expressions.Ast.Expr.MethodCall)n;
            // The target is evaluated first, then the name is passed through oqzc, then the
            // arguments are evaluated in list order.
            return uqp8.kqp4.Qqz1(Eval(call.Target), uqp8.kqp4.oqzc(call.Name), EvalArguments(call.Arguments));
          }
        case 25:
          {
            Expressions.Ast.Expr.MemberAccess access = (Expressions.Ast.Expr.MemberAccess)n;
            return uqp8.kqp4.cqzy(Eval(access.Target), uqp8.kqp4.xqzV(access.Name));
          }
        case 0:
        // Tag 0 and any unrecognised tag are both handled as an Identifier, so an unknown tag with
        // a different runtime type fails in the cast below.
        default:
          {
            Expressions.Ast.Expr.Identifier item = (Expressions.Ast.Expr.Identifier)n;
            return uqp8.kqp4.Item(item.Name, item.Position.pos_cnum, false);
          }
      }
    }

    /// <summary>
    /// Copies EvalList's results into a List in the same order; an empty argument list gives an
    /// empty List.
    /// </summary>
    public static List<eLxi.mLxb> EvalArguments(FSharpList<Expressions.Ast.Expr> nodes)
    {
      List<eLxi.mLxb> result = new List<eLxi.mLxb>();
      foreach (eLxi.mLxb code in EvalList(nodes))
      {
        result.Add(code);
      }
      return result;
    }

    public static FSharpList<eLxi.mLxb> EvalList(FSharpList<Expressions.Ast.Expr> nodes)
    {
      if (nodes.IsEmpty)
      {
        return FSharpList<eLxi.mLxb>.Empty;
      }
      // Head is evaluated before the recursive call on Tail, which keeps left-to-right order. The
      // recursion goes one call deeper per element.
      return FSharpList<eLxi.mLxb>.Cons(Eval(nodes.Head), EvalList(nodes.Tail));
    }

    public static eLxi.mLxb ParseAndEval(object source)
    {
      try
      {
        // The cast needs source to be a string; a failed cast is caught below like any other
        // error.
        LexBuffer<char> lexbuf = LexBuffer<char>.FromChars(((string)source).ToCharArray());
        // Interpret starts in parser state 0, pulls tokens from lexbuf through Tokenizer and
        // returns the tree as object.
        object tree = mqZo.TqZh.Tables().Interpret<char>(Tokenizer, lexbuf, 0);
        return Eval((Expressions.Ast.Expr)tree);
      }
      catch (Exception ex)
      {
        // Exceptions from lexing, parsing, the casts in Eval or the uqp8.kqp4 calls all end here.
        return bLrD.BLr7.lLrC(ex);
      }
    }

    public static Regex InvocationPattern
    {
      get
      {
        return LintLib.Lint.InvocationPattern;
      }
    }

    public static string ReplaceInvocation(object match)
    {
      eLxi.mLxb code = ParseAndEval(((Match)match).Groups[1].ToString());
      // On failure the whole match text is returned unchanged, so a bad expression leaves the
      // input as it was.
      if (code is bLrD.BLr7)
      {
        return match.ToString();
      }
      if (code.ToString() != null)
      {
        return string.Concat(lLQ0.ELQe.ULf1(554310), code.ToString(), lLQ0.ELQe.ULf1(554324));
      }
      return lLQ0.ELQe.ULf1(554338);
    }

    /// <summary>
    /// The Select chain is deferred, so each ParseAndEval runs only when the sequence is
    /// enumerated, which depends on lVD1 rather than on the order of the surrounding Nqzr and kqzg
    /// calls.
    /// </summary>
    public static IEnumerable<eLxi.mLxb> EvalAll(object text, object context)
    {
      uqp8.kqp4.Nqzr(context);
      MatchCollection matches = InvocationPattern.Matches((string)text);
      IEnumerable<eLxi.mLxb> results = eVaz.mVap.lVD1<eLxi.mLxb>(
        matches.Cast<Match>()
          .Select(match => match.Groups[1].ToString())
          .Select(source => ParseAndEval(source)));
      uqp8.kqp4.kqzg();
      return results;
    }

    public static string WrapInvocation(object match)
    {
      // nqpz runs before parsing. The evaluated result is discarded, and errors are swallowed by
      // ParseAndEval; the output depends only on kqzI applied to the raw source.
      uqp8.kqp4.nqpz();
      string source = ((Match)match).Groups[1].ToString();
      ParseAndEval(source);
      return string.Concat(lLQ0.ELQe.ULf1(1982), uqp8.kqp4.kqzI(source), lLQ0.ELQe.ULf1(1990));
    }

    public static void Configure(object options)
    {
      // options must be a wqp6.OqpR or the cast throws.
      uqp8.kqp4.Hqp2((wqp6.OqpR)options);
    }

    public static void EnterContext(object context)
    {
      // Makes the same Nqzr call that starts EvalAll, but without the closing kqzg call.
      uqp8.kqp4.Nqzr(context);
    }
}
