/*
 * Finds expressions in text with a shared regex and turns each one into a token tree, either
 * returning the tokens or rewriting the text in place. Each expression is lexed and parsed by the
 * F# parser tables, and the resulting syntax node is converted case by case into YxyQ.Token
 * values. Parse failures are caught and returned as an sxyK.UnknownToken instead of being thrown.
 * The entry points share static state in QxbM.axbi, so scope, state and host are set before
 * matching begins and cleared afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace StringFunctions {
	public abstract class ExpressionConverter {
		/// <summary>
		/// Children are converted first, then combined. Unary cases differ only by the Fxb0.rxbt
		/// value they pass to rBp9, and binary cases only by the fxbD.DataType they pass to wBpd. A
		/// null node matches no case and reaches the default branch, where the cast yields null and
		/// reading Item1 throws; any other unlisted node type throws InvalidCastException there.
		/// </summary>
		public static YxyQ.Token ConvertNode(object node) {
			switch (node) {
			case txRG.Syntax.Expr.Variable caseNode:
				// The final argument marks this Item as the Variable form; the Identifier fallback below
				// builds the same Item with false.
				return QxbM.axbi.Item(caseNode.Item1, caseNode.Item2.pos_cnum, true);
			case txRG.Syntax.Expr.Reference caseNode:
				return QxbM.axbi.ID(caseNode.Item1, caseNode.Item2.pos_cnum);
			case txRG.Syntax.Expr.StringLiteral caseNode:
				return QxbM.axbi.String(caseNode.Item);
			case txRG.Syntax.Expr.IntLiteral caseNode:
				// The integer is widened to double, and the Int tag keeps it distinct from floats:
				// for example, 3 becomes 3.0 tagged Int.
				return new Exyq.fxy7(Quaratia.StringFunctionsParser.Type.Int, (double)caseNode.Item);
			case txRG.Syntax.Expr.FloatLiteral caseNode:
				return new Exyq.fxy7(Quaratia.StringFunctionsParser.Type.Float, caseNode.Item);
			case txRG.Syntax.Expr.BoolLiteral caseNode:
				return new Exyq.fxy7(Quaratia.StringFunctionsParser.Type.Boolean, caseNode.Item);
			case txRG.Syntax.Expr.Unary7 caseNode:
				return QxbM.axbi.aBpC(ConvertNode(caseNode.Item));
			case txRG.Syntax.Expr.Unary8 caseNode:
				return QxbM.axbi.rBp9(ConvertNode(caseNode.Item), Fxb0.rxbt.YBpz);
			case txRG.Syntax.Expr.Unary9 caseNode:
				return QxbM.axbi.rBp9(ConvertNode(caseNode.Item), Fxb0.rxbt.YBXw);
			case txRG.Syntax.Expr.Unary10 caseNode:
				return QxbM.axbi.rBp9(ConvertNode(caseNode.Item), Fxb0.rxbt.HBXt);
			case txRG.Syntax.Expr.Binary11 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Empty);
			case txRG.Syntax.Expr.Binary12 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Magic);
			case txRG.Syntax.Expr.Binary13 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Integer);
			case txRG.Syntax.Expr.Binary14 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Boolean);
			case txRG.Syntax.Expr.Binary15 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Float);
			case txRG.Syntax.Expr.Binary16 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.String);
			case txRG.Syntax.Expr.Binary17 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Date);
			case txRG.Syntax.Expr.Binary18 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Timestamp);
			case txRG.Syntax.Expr.Binary19 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Time);
			case txRG.Syntax.Expr.Binary20 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.DateTime);
			case txRG.Syntax.Expr.Binary21 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Image);
			case txRG.Syntax.Expr.Binary22 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Any);
			case txRG.Syntax.Expr.Binary23 caseNode:
				return QxbM.axbi.wBpd(ConvertNode(caseNode.Item1), ConvertNode(caseNode.Item2), fxbD.DataType.Error);
			case txRG.Syntax.Expr.Call caseNode:
				// The callee and every argument are converted recursively, while Item2 goes
				// through BBpb instead.
				return QxbM.axbi.sBp8(ConvertNode(caseNode.Item1), QxbM.axbi.BBpb(caseNode.Item2), ConvertNodeList(caseNode.Item3));
			case txRG.Syntax.Expr.Member caseNode:
				return QxbM.axbi.iBpo(ConvertNode(caseNode.Item1), QxbM.axbi.FBpD(caseNode.Item2));
			default:
				txRG.Syntax.Expr.Identifier reference = (txRG.Syntax.Expr.Identifier)node;
				return QxbM.axbi.Item(reference.Item1, reference.Item2.pos_cnum, false);
			}
		}
		/// <summary>
		/// The tokens are copied into a mutable list in the same order ConvertNodes returns them.
		/// </summary>
		public static List<YxyQ.Token> ConvertNodeList(FSharpList<txRG.Syntax.Expr> nodes) {
			List<YxyQ.Token> results = new List<YxyQ.Token>();
			foreach (YxyQ.Token converted in ConvertNodes(nodes)) {
				results.Add(converted);
			}
			return results;
		}
		/// <summary>
		/// The recursion is not tail-recursive, so it uses one stack frame per element. C#
		/// evaluates arguments left to right, so each head is converted before its tail, and [a; b]
		/// becomes Cons(a', Cons(b', Empty)).
		/// </summary>
		public static FSharpList<YxyQ.Token> ConvertNodes(FSharpList<txRG.Syntax.Expr> nodes) {
			if (nodes.IsEmpty) {
				return FSharpList<YxyQ.Token>.Empty;
			}
			return FSharpList<YxyQ.Token>.Cons(ConvertNode(nodes.Head), ConvertNodes(nodes.Tail));
		}
		/// <summary>
		/// Every exception is caught and turned into an UnknownToken, so callers never see a throw.
		/// That includes lexer and parser errors, the NullReferenceException from null text, and an
		/// InvalidCastException from a non-string argument.
		/// </summary>
		public static YxyQ.Token ParseExpression(object text) {
			YxyQ.Token result;
			try {
				LexBuffer<char> buffer = LexBuffer<char>.FromChars(((string)text).ToCharArray());
				// The parser reads tokens from the buffer through LexerTokenFunc, starting in
				// parser state 0.
				result = ConvertNode((txRG.Syntax.Expr)lx6q.ex67.KBHs().Interpret<char>(new LexerTokenFunc(), buffer, 0));
			} catch (Exception ex) {
				result = sxyK.UnknownToken.Create(ex);
			}
			return result;
		}
		public static Regex ExpressionPattern {
			get {
				return ExpressionPatterns.Pattern;
			}
		}
		/// <summary>
		/// Group 1 of the match holds the expression text. On success, the token's text is placed
		/// between two fixed strings; if ToString returns null, a separate fixed string is used.
		/// </summary>
		public static string EvaluateMatch(object match) {
			YxyQ.Token result = ParseExpression(((Match)match).Groups[1].ToString());
			// A parse failure comes back as an sxyK.UnknownToken result, not as an exception, so the
			// matched text is returned unchanged.
			if ((object)result is sxyK.UnknownToken) {
				return match.ToString();
			}
			if (result.ToString() == null) {
				return wxDc.FxDB.bJku(565266);
			}
			return string.Concat(wxDc.FxDB.bJku(565238), result.ToString(), wxDc.FxDB.bJku(565252));
		}
		public static IEnumerable<YxyQ.Token> ParseAll(object text, object context) {
			// The context scope is entered before any match is parsed, and IBpZ is called once the
			// sequence has been built.
			QxbM.axbi.aBpl(context);
			ParseFunc parse = new ParseFunc();
			GroupTextFunc groupText = new GroupTextFunc();
			MatchCollection matches = ExpressionPattern.Matches((string)text);
			// The pipeline casts each match, takes its group 1 text, and parses that text into a
			// token.
			IEnumerable<YxyQ.Token> results = Wgh.zgc.ITqD<YxyQ.Token>(SeqModule.Map<string, YxyQ.Token>(parse, SeqModule.Map<Match, string>(groupText, SeqModule.Cast<Match>(matches))));
			QxbM.axbi.IBpZ();
			return results;
		}
		public static string FormatMatch(object match) {
			// Per the summary on ABdP, hBpE clears the replacer's tokens before this expression is
			// handled.
			QxbM.axbi.hBpE();
			string text = ((Match)match).Groups[1].ToString();
			ParseExpression(text);
			// The output is the group 1 text passed through JBp7 and placed between two fixed
			// strings.
			return string.Concat(wxDc.FxDB.bJku(1982), QxbM.axbi.JBp7(text), wxDc.FxDB.bJku(1990));
		}
		/// <summary>
		/// The text with the names in its expressions replaced where the replacer has a
		/// replacement for them (build C's callers write LxZ0.jxZt.ABdP): names are looked up in
		/// the variables table, and each expression is rewritten on its own through FormatMatch
		/// (MatchFormatting), which clears the replacer's tokens, records the expression's names at
		/// their places in it and applies the replacements there; the rest of the text is kept.
		/// </summary>
		public static string ABdP(object text, HxbR.mxb6 variables, Uxyx.TokenReplacer replacer) {
			SetState(variables);
			QxbM.axbi.SetHost(replacer);
			// Replace calls MatchFormatting.Format for each match, which reads the variables and
			// host set just above. Because of that, the two setup calls must come before this
			// line.
			string result = ExpressionPattern.Replace((string)text, MatchFormatting.Format);
			// Clearing the host ensures that later calls do not keep using this replacer.
			QxbM.axbi.SetHost(null);
			return result;
		}
		public static void SetState(object state) {
			// An argument that is not an HxbR.mxb6 throws InvalidCastException here.
			QxbM.axbi.SBpQ((HxbR.mxb6)state);
		}
		public static void EnterScope(object context) {
			QxbM.axbi.aBpl(context);
		}
		/// <summary>
		/// Wraps the generated lexer as an FSharpFunc so the parser's Interpret can pull tokens
		/// from the buffer.
		/// </summary>
		internal sealed class LexerTokenFunc : FSharpFunc<LexBuffer<char>, lx6q.ex67.Wx6a> {
			public override lx6q.ex67.Wx6a Invoke(LexBuffer<char> buffer) {
				return wx6d.kx6x.token(buffer);
			}
		}
		/// <summary>
		/// Exposes EvaluateMatch as a static method taking a match.
		/// </summary>
		internal abstract class MatchEvaluation {
			internal static string Evaluate(object match) {
				return ExpressionConverter.EvaluateMatch(match);
			}
		}
		/// <summary>
		/// Lets SeqModule.Map apply ParseExpression to each string.
		/// </summary>
		internal sealed class ParseFunc : FSharpFunc<string, YxyQ.Token> {
			public override YxyQ.Token Invoke(string text) {
				return ExpressionConverter.ParseExpression(text);
			}
		}
		/// <summary>
		/// Lets SeqModule.Map extract the group 1 expression text from each match.
		/// </summary>
		internal sealed class GroupTextFunc : FSharpFunc<Match, string> {
			public override string Invoke(Match match) {
				return match.Groups[1].ToString();
			}
		}
		internal static class MatchFormatting {
			/// <summary>
			/// Its object parameter lets this method group bind to Regex.Replace's MatchEvaluator,
			/// because a reference-type parameter converts contravariantly.
			/// </summary>
			internal static string Format(object match) {
				return ExpressionConverter.FormatMatch(match);
			}
		}
	}
	/// <summary>
	/// Holds the single regex that every entry point uses; its group 1 is read as the expression
	/// text.
	/// </summary>
	internal abstract class ExpressionPatterns {
		// Set in build A's twin LintLib.Lint (ULf1(554352)); build C's id is not known, so it is left unset.
		internal static readonly Regex Pattern;
	}
}
