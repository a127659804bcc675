/*
 * Evaluates expressions embedded in text. Each match of the shared invocation pattern supplies its
 * first capture group as source, which is lexed, parsed into a tree and walked by Eval into
 * eLxi.mLxb results. Any exception during parsing or evaluation is returned as a value instead of
 * being thrown. EvalAll brackets its work with uqp8.kqp4.Nqzr and kqzg, and WrapInvocation calls
 * nqpz first, so these helpers rely on state held in uqp8.kqp4.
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
    /// Wraps the lexer's token function as an F# function value, because the parser's Interpret
    /// call takes its tokenizer in that form.
    /// </summary>
    private static readonly FSharpFunc<LexBuffer<char>, mqZo.TqZh.wqST> Tokenizer =
      FSharpFunc<LexBuffer<char>, mqZo.TqZh.wqST>.FromConverter(lexbuf => cqXr.JqXx.token(lexbuf));

    /// <summary>
    /// Dispatches on the node's integer tag, casts the node to the matching subtype and recursively
    /// evaluates its child nodes before handing them to a uqp8.kqp4 helper.
    /// </summary>
    public static eLxi.mLxb Eval(object n)
    {
      dqRK.rqRu.zqRa node = (dqRK.rqRu.zqRa)n;
      switch (node.nq6W)
      {
        case 1:
          {
            dqRK.rqRu.zqRa.MqPZ item = (dqRK.rqRu.zqRa.MqPZ)n;
            return uqp8.kqp4.Item(item.LqP7, item.pqPD.pos_cnum, true);
          }
        case 2:
          {
            dqRK.rqRu.zqRa.gqPC id = (dqRK.rqRu.zqRa.gqPC)n;
            return uqp8.kqp4.ID(id.pqPJ, id.YqP2.pos_cnum);
          }
        case 3:
          {
            dqRK.rqRu.zqRa.XqPp str = (dqRK.rqRu.zqRa.XqPp)n;
            return uqp8.kqp4.String(str.yq5r);
          }
        case 4:
          {
            dqRK.rqRu.zqRa.cq5g lit = (dqRK.rqRu.zqRa.cq5g)n;
            // Integer literals are boxed as double but tagged Int, so a literal 3 yields the value
            // 3.0 with type Int.
            return new SLxn.xLxv(Quaratia.StringFunctionsParser.Type.Int, (object)(double)lit.zq5V);
          }
        case 5:
          {
            dqRK.rqRu.zqRa.Sq5I lit = (dqRK.rqRu.zqRa.Sq5I)n;
            return new SLxn.xLxv(Quaratia.StringFunctionsParser.Type.Float, (object)lit.qq5U);
          }
        case 6:
          {
            dqRK.rqRu.zqRa.Qq5O lit = (dqRK.rqRu.zqRa.Qq5O)n;
            return new SLxn.xLxv(Quaratia.StringFunctionsParser.Type.Boolean, (object)lit.wq5q);
          }
        case 7:
          {
            dqRK.rqRu.zqRa.dq5L op = (dqRK.rqRu.zqRa.dq5L)n;
            // Cases 8 to 10 share AqzO and differ only in the qqzz.Vqzp selector passed with the
            // single evaluated operand.
            return uqp8.kqp4.XqzN(Eval(op.jq59));
          }
        case 8:
          {
            dqRK.rqRu.zqRa.eq5H op = (dqRK.rqRu.zqRa.eq5H)n;
            return uqp8.kqp4.AqzO(Eval(op.Nq5b), qqzz.Vqzp.MLxr);
          }
        case 9:
          {
            dqRK.rqRu.zqRa.Oq5i op = (dqRK.rqRu.zqRa.Oq5i)n;
            return uqp8.kqp4.AqzO(Eval(op.nq53), qqzz.Vqzp.aLxg);
          }
        case 10:
          {
            dqRK.rqRu.zqRa.Oq5G op = (dqRK.rqRu.zqRa.Oq5G)n;
            return uqp8.kqp4.AqzO(Eval(op.Sq5t), qqzz.Vqzp.OLxN);
          }
        case 11:
          {
            dqRK.rqRu.zqRa.Xq5d op = (dqRK.rqRu.zqRa.Xq5d)n;
            // Cases 11 to 23 evaluate the left operand and then the right one, since C# evaluates
            // arguments from left to right, and differ only in the eqzj.NqzT selector.
            return uqp8.kqp4.nqzU(Eval(op.vq5n), Eval(op.Xq5e), eqzj.NqzT.yqzb);
          }
        case 12:
          {
            dqRK.rqRu.zqRa.qq50 op = (dqRK.rqRu.zqRa.qq50)n;
            return uqp8.kqp4.nqzU(Eval(op.wq5l), Eval(op.wq5a), eqzj.NqzT.yqzi);
          }
        case 13:
          {
            dqRK.rqRu.zqRa.Oq5k op = (dqRK.rqRu.zqRa.Oq5k)n;
            return uqp8.kqp4.nqzU(Eval(op.yq55), Eval(op.gq54), eqzj.NqzT.AqzB);
          }
        case 14:
          {
            dqRK.rqRu.zqRa.eq58 op = (dqRK.rqRu.zqRa.eq58)n;
            return uqp8.kqp4.nqzU(Eval(op.cq4g), Eval(op.Bq4N), eqzj.NqzT.RqzY);
          }
        case 15:
          {
            dqRK.rqRu.zqRa.mq4c op = (dqRK.rqRu.zqRa.mq4c)n;
            return uqp8.kqp4.nqzU(Eval(op.Iq4A), Eval(op.zq4M), eqzj.NqzT.Mqz3);
          }
        case 16:
          {
            dqRK.rqRu.zqRa.Aq4q op = (dqRK.rqRu.zqRa.Aq4q)n;
            return uqp8.kqp4.nqzU(Eval(op.iq4j), Eval(op.Lq4b), eqzj.NqzT.JqzG);
          }
        case 17:
          {
            dqRK.rqRu.zqRa.Nq4i op = (dqRK.rqRu.zqRa.Nq4i)n;
            return uqp8.kqp4.nqzU(Eval(op.dq4t), Eval(op.tq4d), eqzj.NqzT.nqzE);
          }
        case 18:
          {
            dqRK.rqRu.zqRa.Dq4m op = (dqRK.rqRu.zqRa.Dq4m)n;
            return uqp8.kqp4.nqzU(Eval(op.zq4e), Eval(op.Cq40), eqzj.NqzT.Cqzw);
          }
        case 19:
          {
            dqRK.rqRu.zqRa.Mq4W op = (dqRK.rqRu.zqRa.Mq4W)n;
            return uqp8.kqp4.nqzU(Eval(op.cq4a), Eval(op.Uq4k), eqzj.NqzT.kqzt);
          }
        case 20:
          {
            dqRK.rqRu.zqRa.Sq47 op = (dqRK.rqRu.zqRa.Sq47)n;
            return uqp8.kqp4.nqzU(Eval(op.xq44), Eval(op.Mq48), eqzj.NqzT.Aqzd);
          }
        case 21:
          {
            dqRK.rqRu.zqRa.rq4J op = (dqRK.rqRu.zqRa.rq4J)n;
            return uqp8.kqp4.nqzU(Eval(op.bq8N), Eval(op.hq8c), eqzj.NqzT.Tqzm);
          }
        case 22:
          {
            dqRK.rqRu.zqRa.eq8V op = (dqRK.rqRu.zqRa.eq8V)n;
            return uqp8.kqp4.nqzU(Eval(op.pq8M), Eval(op.Iq8q), eqzj.NqzT.Tqzh);
          }
        case 23:
          {
            dqRK.rqRu.zqRa.Mq8L op = (dqRK.rqRu.zqRa.Mq8L)n;
            return uqp8.kqp4.nqzU(Eval(op.Dq8b), Eval(op.mq8i), eqzj.NqzT.lqzo);
          }
        case 24:
          {
            dqRK.rqRu.zqRa.Mq8B call = (dqRK.rqRu.zqRa.Mq8B)n;
            // The call target and the arguments are evaluated, while Sq8Q is converted by oqzc
            // rather than evaluated.
            return uqp8.kqp4.Qqz1(Eval(call.lq8o), uqp8.kqp4.oqzc(call.Sq8Q), EvalArguments(call.Sq8f));
          }
        case 25:
          {
            dqRK.rqRu.zqRa.Jq8v access = (dqRK.rqRu.zqRa.Jq8v)n;
            return uqp8.kqp4.cqzy(Eval(access.gq8S), uqp8.kqp4.xqzV(access.Vq8u));
          }
        // Tag 0 and any unknown tag land here; a node of an unknown tag that is not an XqPo makes
        // the cast throw, and ParseAndEval then returns the error value.
        case 0:
        default:
          {
            dqRK.rqRu.zqRa.XqPo item = (dqRK.rqRu.zqRa.XqPo)n;
            // Cases 0 and 1 both reach Item and differ only in the boolean flag and in which
            // fields supply the value and position.
            return uqp8.kqp4.Item(item.fqPW, item.YqPX.pos_cnum, false);
          }
      }
    }

    /// <summary>
    /// Copies the evaluated list into a List so that callers get an indexable collection in the
    /// original order.
    /// </summary>
    public static List<eLxi.mLxb> EvalArguments(FSharpList<dqRK.rqRu.zqRa> nodes)
    {
      List<eLxi.mLxb> result = new List<eLxi.mLxb>();
      foreach (eLxi.mLxb code in EvalList(nodes))
      {
        result.Add(code);
      }
      return result;
    }

    /// <summary>
    /// Recurses once per element, so the stack depth grows with the argument count; an empty list
    /// gives an empty result.
    /// </summary>
    public static FSharpList<eLxi.mLxb> EvalList(FSharpList<dqRK.rqRu.zqRa> nodes)
    {
      if (nodes.IsEmpty)
      {
        return FSharpList<eLxi.mLxb>.Empty;
      }
      return FSharpList<eLxi.mLxb>.Cons(Eval(nodes.Head), EvalList(nodes.Tail));
    }

    public static eLxi.mLxb ParseAndEval(object source)
    {
      try
      {
        // A null source makes ToCharArray throw, and a non-string source makes the cast throw;
        // both are caught below.
        LexBuffer<char> lexbuf = LexBuffer<char>.FromChars(((string)source).ToCharArray());
        // Parsing starts in parser state 0.
        object tree = mqZo.TqZh.RqZK().Interpret<char>(Tokenizer, lexbuf, 0);
        return Eval((dqRK.rqRu.zqRa)tree);
      }
      catch (Exception ex)
      {
        return bLrD.BLr7.lLrC(ex);
      }
    }

    /// <summary>
    /// Returns the single Regex instance held by LintLib.Lint, so both classes match with the same
    /// pattern.
    /// </summary>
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
      // When evaluation produced a bLrD.BLr7, the matched text is returned unchanged, so
      // invocations that fail to evaluate stay in the output as written.
      if (code is bLrD.BLr7)
      {
        return match.ToString();
      }
      if (code.ToString() != null)
      {
        // A non-null string form of the result is placed between two fixed strings; otherwise a
        // third fixed string replaces the match.
        return string.Concat(lLQ0.ELQe.ULf1(554310), code.ToString(), lLQ0.ELQe.ULf1(554324));
      }
      return lLQ0.ELQe.ULf1(554338);
    }

    public static IEnumerable<eLxi.mLxb> EvalAll(object text, object context)
    {
      uqp8.kqp4.Nqzr(context);
      MatchCollection matches = InvocationPattern.Matches((string)text);
      // Select is deferred, so ParseAndEval runs only when lVD1 or the caller enumerates the
      // matches.
      IEnumerable<eLxi.mLxb> results = eVaz.mVap.lVD1<eLxi.mLxb>(
        matches.Cast<Match>()
          .Select(match => match.Groups[1].ToString())
          .Select(source => ParseAndEval(source)));
      uqp8.kqp4.kqzg();
      return results;
    }

    public static string WrapInvocation(object match)
    {
      uqp8.kqp4.nqpz();
      string source = ((Match)match).Groups[1].ToString();
      // The result is discarded; the call is made before the source is passed through kqzI and
      // placed between two fixed strings.
      ParseAndEval(source);
      return string.Concat(lLQ0.ELQe.ULf1(1982), uqp8.kqp4.kqzI(source), lLQ0.ELQe.ULf1(1990));
    }

    public static void Configure(object options)
    {
      // Options of any type other than wqp6.OqpR make this cast throw.
      uqp8.kqp4.Hqp2((wqp6.OqpR)options);
    }

    public static void EnterContext(object context)
    {
      // Makes the same call that EvalAll makes before it matches.
      uqp8.kqp4.Nqzr(context);
    }
}
