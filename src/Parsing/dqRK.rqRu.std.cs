/*
 * Supplies the parse tables and callbacks that the FSharp.Text.Parsing table interpreter needs to
 * turn a lexer's wqST tokens into an Expressions.Ast.Expr. Token tags map to Uqln ids, and
 * production indexes map to zq76 nonterminals. The table arrays themselves come from CqRo.pqRh,
 * which the static constructor touches before any of them is read. Tables() bundles these arrays
 * with the 38 reductions and the token callbacks, and start runs the interpreter from state 0.
 * Each call to Tables() builds a fresh Tables object and a fresh reduction array.
 */
using System;
using System.Collections;
using System.Diagnostics;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

namespace mqZo
{
	public abstract partial class TqZh
	{
		/// <summary>
		/// Translates a numeric token tag into its Uqln id. Tags 0 to 26 and 28 each have a case,
		/// so 27, a negative tag or anything above 28 falls to the default and throws.
		/// </summary>
		public static Uqln TokenTagToTokenId(int tokenTag)
		{
			switch (tokenTag)
			{
			case 0:
				return Uqln.mqav;
			case 1:
				return Uqln.MqaW;
			case 2:
				return Uqln.Gqau;
			case 3:
				return Uqln.Lqak;
			case 4:
				return Uqln.cqaR;
			case 5:
				return Uqln.Pqa4;
			case 6:
				return Uqln.Mqap;
			case 7:
				return Uqln.hqkg;
			case 8:
				return Uqln.rqkI;
			case 9:
				return Uqln.bqkO;
			case 10:
				return Uqln.XqkL;
			case 11:
				return Uqln.hqkH;
			case 12:
				return Uqln.sqki;
			case 13:
				return Uqln.XqkG;
			case 14:
				return Uqln.Tqkd;
			case 15:
				return Uqln.gqkQ;
			case 16:
				return Uqln.aqke;
			case 17:
				return Uqln.iqkZ;
			case 18:
				return Uqln.rqkl;
			case 19:
				return Uqln.HqkD;
			case 20:
				return Uqln.xqkP;
			case 21:
				return Uqln.rqkJ;
			case 22:
				return Uqln.Oq7x;
			case 23:
				return Uqln.qq7c;
			case 24:
				return Uqln.oq71;
			case 25:
				return Uqln.Aq7M;
			case 26:
				return Uqln.Hq7j;
			case 28:
				return Uqln.Tq7s;
			default:
				throw new Exception(lLQ0.ELQe.ULf1(554408));
			}
		}

		/// <summary>
		/// Groups production indexes 0 to 37 into consecutive runs that share a nonterminal; for
		/// example, 27 through 34 all yield MqDP. An index outside 0 to 37 throws, and these ranges
		/// must stay in step with the order of the Reductions array.
		/// </summary>
		public static zq76 ProdIdxToNonTerminal(int prodIdx)
		{
			switch (prodIdx)
			{
			case 0:
				return zq76.mqDH;
			case 1:
				return zq76.UqDi;
			case 2:
			case 3:
			case 4:
				return zq76.hqDG;
			case 5:
			case 6:
			case 7:
				return zq76.pqDd;
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
				return zq76.qqDQ;
			case 13:
			case 14:
			case 15:
				return zq76.KqDe;
			case 16:
			case 17:
			case 18:
			case 19:
				return zq76.zqDZ;
			case 20:
			case 21:
			case 22:
			case 23:
				return zq76.oqDl;
			case 24:
			case 25:
			case 26:
				return zq76.AqDD;
			case 27:
			case 28:
			case 29:
			case 30:
			case 31:
			case 32:
			case 33:
			case 34:
				return zq76.MqDP;
			case 35:
			case 36:
			case 37:
				return zq76.yqDJ;
			default:
				throw new Exception(lLQ0.ELQe.ULf1(554468));
			}
		}

		/// <summary>
		/// Must equal the end-of-input literal 28 passed to the Tables constructor below.
		/// </summary>
		public static int EndOfInputTag()
		{
			return 28;
		}

		/// <summary>
		/// Must equal the error-terminal literal 26 passed to the Tables constructor; tag 26 also
		/// maps to Hq7j in TokenTagToTokenId.
		/// </summary>
		public static int TagOfErrorTerminal()
		{
			return 26;
		}

		/// <summary>
		/// Switches on the token's yquM kind and returns a looked-up name for each kind from 1 to
		/// 25. Kind 0 and any kind above 25 share the default string, and the cast throws
		/// InvalidCastException if token is not a wqST.
		/// </summary>
		public static string TokenToString(object token)
		{
			switch (((wqST)token).yquM)
			{
			case 1:
				return lLQ0.ELQe.ULf1(554566);
			case 2:
				return lLQ0.ELQe.ULf1(554582);
			case 3:
				return lLQ0.ELQe.ULf1(554598);
			case 4:
				return lLQ0.ELQe.ULf1(554608);
			case 5:
				return lLQ0.ELQe.ULf1(554622);
			case 6:
				return lLQ0.ELQe.ULf1(554632);
			case 7:
				return lLQ0.ELQe.ULf1(554640);
			case 8:
				return lLQ0.ELQe.ULf1(554650);
			case 9:
				return lLQ0.ELQe.ULf1(554658);
			case 10:
				return lLQ0.ELQe.ULf1(554668);
			case 11:
				return lLQ0.ELQe.ULf1(554676);
			case 12:
				return lLQ0.ELQe.ULf1(554686);
			case 13:
				return lLQ0.ELQe.ULf1(554696);
			case 14:
				return lLQ0.ELQe.ULf1(554704);
			case 15:
				return lLQ0.ELQe.ULf1(554716);
			case 16:
				return lLQ0.ELQe.ULf1(554730);
			case 17:
				return lLQ0.ELQe.ULf1(554744);
			case 18:
				return lLQ0.ELQe.ULf1(554760);
			case 19:
				return lLQ0.ELQe.ULf1(554776);
			case 20:
				return lLQ0.ELQe.ULf1(554794);
			case 21:
				return lLQ0.ELQe.ULf1(554808);
			case 22:
				return lLQ0.ELQe.ULf1(108898);
			case 23:
				return lLQ0.ELQe.ULf1(554818);
			case 24:
				return lLQ0.ELQe.ULf1(554830);
			case 25:
				return lLQ0.ELQe.ULf1(554856);
			default:
				return lLQ0.ELQe.ULf1(554556);
			}
		}

		/// <summary>
		/// Only kinds 19 to 25 carry a value: 19 gives its oqKl field, 20 a number, 21 an integer
		/// and 22 to 25 text. Every other kind yields null, so a reduction must not expect data
		/// from those tokens.
		/// </summary>
		public static object DataOfToken(object token)
		{
			switch (((wqST)token).yquM)
			{
			case 19:
				return ((wqST.IqKS)token).oqKl;
			case 20:
				return ((wqST.DoubleCase)token).number;
			case 21:
				return ((wqST.IntCase)token).integer;
			case 22:
				return ((wqST.StringCase22)token).text;
			case 23:
				return ((wqST.StringCase23)token).text;
			case 24:
				return ((wqST.StringCase24)token).text;
			case 25:
				return ((wqST.StringCase25)token).text;
			default:
				return null;
			}
		}

		public static ushort[] Gotos => CqRo.pqRh.Gotos;

		public static ushort[] SparseGotoTableRowOffsets => CqRo.pqRh.SparseGotoTableRowOffsets;

		public static ushort[] StateToProdIdxsTableElements => CqRo.pqRh.StateToProductionIndexesTableElements;

		public static ushort[] StateToProdIdxsTableRowOffsets => CqRo.pqRh.StateToProductionIndexesTableRowOffsets;

		public static int ActionRows()
		{
			return 60;
		}

		public static ushort[] ActionTableElements => CqRo.pqRh.ActionTableElements;

		public static ushort[] ActionTableRowOffsets => CqRo.pqRh.ActionTableRowOffsets;

		public static ushort[] ReductionSymbolCounts => CqRo.pqRh.ReductionSymbolCounts;

		public static ushort[] ProductionToNonTerminalTable => CqRo.pqRh.ProductionToNonTerminalTable;

		public static ushort[] ImmediateActions => CqRo.pqRh.ImmediateActions;

		/// <summary>
		/// The interpreter picks a reduction by its position in this array, so entry n must be the
		/// action for production n. There are 38 entries for productions 0 to 37, matching
		/// ProdIdxToNonTerminal, and a new array is built on every call.
		/// </summary>
		public static FSharpFunc<IParseState, object>[] Reductions()
		{
			return new FSharpFunc<IParseState, object>[]
			{
				QqCM.jqCq, DqCL.OqCF, TqCs.LqC9, nqCH.LqCT, lqCj.UqCb, qqCi.rqCB, RqCY.bqC3, gqCG.wqCE,
				eqCw.SqCt, rqCd.CqCm, AqCh.hqCo, MqCQ.TqCf, aqCv.GqCn, VqCe.WqC0, IqCW.AqCX, VqCZ.bqCS,
				kqCu.IqCK, OqCl.BqCa, kqCk.xqC7, aqCD.TqCC, iqCR.cqC6, WqCP.eqC5, hqC4.YqC8, UqCJ.AqC2,
				EqCp.yqCz, CqRx.YqRr, sqRg.QqRN, AqRc.bqRV, VqRI.WqRy, StringTokenReduction.Instance, IntTokenReduction.Instance, DoubleTokenReduction.Instance,
				BoolTokenReduction.Instance, StringValueReduction.Instance, ParenthesizedReduction.Instance, EmptyListReduction.Instance, SingletonListReduction.Instance, ConsListReduction.Instance
			};
		}

		/// <summary>
		/// Arguments follow the Tables record order: 28 is the end-of-input tag, 29 is the terminal
		/// count covering tags 0 to 28, and 26 is the error terminal tag.
		/// </summary>
		public static Tables<wqST> Tables()
		{
			return new Tables<wqST>(Reductions(), 28, TagOfTokenFunction.Instance, DataOfTokenFunction.Instance, ActionTableElements, ActionTableRowOffsets, ReductionSymbolCounts, ImmediateActions, Gotos, SparseGotoTableRowOffsets, StateToProdIdxsTableElements, StateToProdIdxsTableRowOffsets, ProductionToNonTerminalTable, ParseErrorFunction.Instance, 29, 26);
		}

		/// <summary>
		/// startState selects the entry state in the tables, and the untyped result is whatever the
		/// final reduction returned.
		/// </summary>
		public static object Engine<TChar>(FSharpFunc<LexBuffer<TChar>, wqST> lexer, LexBuffer<TChar> lexbuf, int startState)
		{
			return Tables().Interpret<TChar>(lexer, lexbuf, startState);
		}

		/// <summary>
		/// Starts from state 0 and casts the result to Expr, so a top-level reduction that returns
		/// anything else throws InvalidCastException.
		/// </summary>
		public static Expressions.Ast.Expr start<TChar>(FSharpFunc<LexBuffer<TChar>, wqST> lexer, LexBuffer<TChar> lexbuf)
		{
			return (Expressions.Ast.Expr)Tables().Interpret<TChar>(lexer, lexbuf, 0);
		}

		/// <summary>
		/// Writing and then reading vqRS touches CqRo.pqRh, which makes that type's static
		/// initialization run while TqZh initializes, before any table property reads it.
		/// </summary>
		static TqZh()
		{
			dLvA.DLvO.MTTr();
			CqRo.pqRh.vqRS = 0;
			_ = CqRo.pqRh.vqRS;
		}

		[Serializable]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public partial class wqST : IEquatable<wqST>, IStructuralEquatable, IComparable<wqST>, IComparable, IStructuralComparable
		{
			/// <summary>
			/// wqST kind; the tag used by TokenToString, DataOfToken and the Is* properties.
			/// </summary>
			internal readonly int vqKi;

			/// <summary>
			/// EOF, LPAREN, RPAREN and DOT return these readonly fields, so repeated reads of one
			/// of those properties give the same reference.
			/// </summary>
			internal static readonly wqST _uniqueEOF;

			internal static readonly wqST _uniqueLPAREN;

			internal static readonly wqST _uniqueRPAREN;

			internal static readonly wqST _uniqueDOT;

			internal static readonly wqST _uniqueTag4;

			internal static readonly wqST _uniqueTag5;

			internal static readonly wqST _uniqueTag6;

			internal static readonly wqST _uniqueTag7;

			internal static readonly wqST _uniqueTag8;

			internal static readonly wqST _uniqueTag9;

			internal static readonly wqST _uniqueTag10;

			internal static readonly wqST _uniqueTag11;

			internal static readonly wqST _uniqueTag12;

			internal static readonly wqST _uniqueTag13;

			internal static readonly wqST _uniqueTag14;

			internal static readonly wqST _uniqueTag15;

			internal static readonly wqST _uniqueTag16;

			internal static readonly wqST _uniqueTag17;

			internal static readonly wqST _uniqueTag18;

			/// <summary>
			/// Stores the caller's tag in vqKi as given; no range check is made.
			/// </summary>
			internal wqST(int tag)
			{
				dLvA.DLvO.MTTr();
				vqKi = tag;
			}

			public static wqST EOF => _uniqueEOF;

			/// <summary>
			/// The Is* properties compare yquM, the same kind number that TokenToString and
			/// DataOfToken switch on.
			/// </summary>
			public bool IsEOF => yquM == 0;

			public static wqST LPAREN => _uniqueLPAREN;

			public bool IsLPAREN => yquM == 1;

			public static wqST RPAREN => _uniqueRPAREN;

			public bool IsRPAREN => yquM == 2;

			public static wqST DOT => _uniqueDOT;

			public bool IsDOT => yquM == 3;
		}
	}
}
