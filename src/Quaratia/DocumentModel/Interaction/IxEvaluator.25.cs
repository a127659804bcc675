using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using WidgetPath = global::CF6.oFZ;

// Build A's lost engine steps of the evaluator, written from their callers and the readable twin
// IxEvaluator.6.cs (Evaluate(Expr, scope), Evaluate(StringLiteral), Evaluate(RichTextLiteral)):
// M1Np evaluates one node of build A's expression tree (eLxi.mLxb, built by
// Quaratia_StringFunctionsEvaluator) in a scope table (wqp6.OqpR); the text literals of the readable
// evaluator (IxEvaluator.5.cs) fill their "[[...]]" parts through it; l1VL and T1g2 are the scope
// and the setup step that ReloadRepeater (IxEvaluator.20.cs) and E1gX (IxEvaluator.21.cs) run.
namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		/// <summary>
		/// The text of one expression node. Literals give their text, names their variable's value
		/// (a local variable of the scope first, then a global variable), item names the current
		/// repeater item's cell, and operators, calls and member accesses go to their own steps.
		/// An error node, or any node kind not listed, is an error.
		/// </summary>
		private string M1Np(eLxi.mLxb node, wqp6.OqpR scope)
		{
			switch (node)
			{
				case SLxn.xLxv literal:
					// Current-culture text, as the number and boolean steps parse it back.
					return literal.sLxK();
				case OLrr.ALrx parentheses:
					return M1Np(parentheses.pLrg(), scope);
				case mLrZ.LLrX unary:
					return EvaluateUnaryOperation(unary.XLrS(), unary.PLrK(), scope);
				case hLrm.OLrd binary:
					return EvaluateBinaryOperation(binary.JLrh(), binary.HLrQ(), binary.DLrv(), scope);
				case aLrA.xLrO call:
					return O1cr(call, scope);
				case CLrB.RLri property:
					return EvaluateItemProperty(property, scope);
				case fLx5.zLxP item:
					return EvaluateItemVariable(item);
				case nLx6.KLxR name:
					return EvaluateName(name.Name, scope);
				default:
					return Error();
			}
		}

		/// <summary>
		/// A scoped variable hides a global one of the same name (as in the readable twin); a
		/// scoped variable's value is its expression's value. Reading a global marks t1Vk.
		/// </summary>
		private string EvaluateName(string name, wqp6.OqpR scope)
		{
			Variables.Variable local = (scope != null ? scope.GetVarByName(name) : null) as Variables.Variable;
			if (local != null)
			{
				return Evaluate(local.GetExpression());
			}
			string lowerName = name.ToLower();
			if (f1Ve.ContainsKey(lowerName))
			{
				t1Vk = true;
				return f1Ve[lowerName].asjO();
			}
			return Error();
		}

		/// <summary>
		/// The cell of the current repeater item (i1V0, row O1VW) in the column the item name's
		/// member part names. Outside a repeater, for an unknown column or an empty cell it is an
		/// error; a page cell gives the current name of the page it links to (an error once that
		/// page is gone), as the readable twin's EvaluateValue does.
		/// </summary>
		private string EvaluateItemVariable(fLx5.zLxP item)
		{
			if (i1V0 == null)
			{
				return Error();
			}
			UJo.BJY data = Data;
			int column = data.Columns.IndexOf(data.hTjH(item.gLxJ()));
			if (column == -1)
			{
				return Error();
			}
			NJk.BJN value = data.eTLs(O1VW, column);
			if (value.Type == (Quaratia.DocumentModel.DataType)(-1) || value.IsEmpty())
			{
				return Error();
			}
			if (value.Type == Quaratia.DocumentModel.DataType.Page)
			{
				vzf.wzO page = data.uCEn().Wm04(value.cTAz());
				return page == null ? Error() : page.rmhH();
			}
			return value.PTAL();
		}

		/// <summary>
		/// The expressions of a text's "[[...]]" parts, parsed with the literal's own scope as the
		/// innermost name table (its named literals become variables).
		/// </summary>
		private static List<eLxi.mLxb> ParseParts(string text, lFX.aFp scope, out wqp6.OqpR table)
		{
			lyIT.IyIH variables = new lyIT.IyIH();
			if (scope != null)
			{
				foreach (NFW.LFD literal in scope)
				{
					variables.iyIj(new Variables.Variable(literal.Name, literal.I04Y()));
				}
			}
			table = variables;
			return Quaratia_StringFunctionsEvaluator.EvalAll(text, variables).ToList();
		}

		/// <summary>
		/// Each "[[...]]" part is replaced by its expression's value; once every parsed expression is
		/// used, the rest is copied unchanged. One bad expression makes the whole text an error.
		/// </summary>
		private string EvaluateString(StringLiteral l)
		{
			string text = l.LiteralTextValue;
			wqp6.OqpR table;
			List<eLxi.mLxb> args = ParseParts(text, l.Scope, out table);
			int count = 0;
			string result = "";
			int start = 0;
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
					eLxi.mLxb arg = args[count];
					if (arg == null || arg is bLrD.BLr7)
					{
						return Error();
					}
					result += M1Np(arg, table);
					count++;
					start = text.IndexOf("]]", index, StringComparison.Ordinal);
					if (start != -1)
					{
						start += 2;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The filled rich text of the last EvaluateRichText (build C's rich text).
		/// </summary>
		private Y2a.I2u richTextResult;

		/// <summary>
		/// Fills a copy of the rich text: each "[[...]]" part becomes its expression's value, from
		/// the last part back so earlier offsets stay valid. The filled text is handed back through
		/// richTextResult; the returned text is empty on success.
		/// </summary>
		private string EvaluateRichText(RichTextLiteral l)
		{
			Y2a.I2u source = l.LiteralValue as Y2a.I2u;
			if (source == null)
			{
				return Error();
			}
			Y2a.I2u copy = source.Ov43();
			string text = copy.Text;
			wqp6.OqpR table;
			List<eLxi.mLxb> args = ParseParts(text, l.Scope, out table);
			List<Tuple<int, int, string>> parts = new List<Tuple<int, int, string>>();
			int count = 0;
			int index = text.IndexOf("[[", 0, StringComparison.Ordinal);
			while (index != -1 && count < args.Count)
			{
				eLxi.mLxb arg = args[count];
				if (arg == null || arg is bLrD.BLr7)
				{
					return Error();
				}
				int end = text.IndexOf("]]", index, StringComparison.Ordinal);
				int length = end == -1 ? text.Length - index : end + 2 - index;
				parts.Add(Tuple.Create(index, length, M1Np(arg, table)));
				count++;
				if (end == -1)
				{
					break;
				}
				index = text.IndexOf("[[", end + 2, StringComparison.Ordinal);
			}
			for (int i = parts.Count - 1; i >= 0; i--)
			{
				copy.Iv4l(parts[i].Item1, parts[i].Item2, parts[i].Item3);
			}
			richTextResult = copy;
			return "";
		}

		/// <summary>
		/// Build A's name table over the run's global variables (f1Ve), which E1gX opens as the
		/// binder's outermost scope: build C's variable set is a HxbR.mxb6, not a wqp6.OqpR. Names
		/// match ignoring case; a global variable is never in error.
		/// </summary>
		private sealed class GlobalVariableTable : wqp6.OqpR
		{
			private readonly Dictionary<string, XmI.zm1> variables;

			public GlobalVariableTable(Dictionary<string, XmI.zm1> variables)
			{
				this.variables = variables;
			}

			public UqpC.AqpD GetVarByName(string name)
			{
				string lowerName = name.ToLower();
				return variables.Keys.Any((string key) => key.ToLower() == lowerName) ? new GlobalVariable() : null;
			}

			private sealed class GlobalVariable : UqpC.AqpD
			{
				public bool zLCj()
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Build A's closure for O1cr's argument list: each argument is evaluated in the call's scope.
		/// </summary>
		private sealed class axx
		{
			public IxEvaluator kpn;

			public wqp6.OqpR scope;

			internal string kpo(eLxi.mLxb argument)
			{
				return kpn.M1Np(argument, scope);
			}
		}

		/// <summary>
		/// While repeater rows are reloaded the evaluator counts as refreshing repeaters (z1IA, which
		/// makes a set-adaptive-view action do nothing); disposing restores the earlier flag.
		/// </summary>
		private IDisposable l1VL()
		{
			bool old = z1IA;
			SetRepeatersRefreshed(true);
			return new YVS5.dVSP(new rVaK.dVau(() => SetRepeatersRefreshed(old)), null);
		}

		/// <summary>
		/// Setup step run after the states are propagated: loads the items of every repeater among
		/// the objects (null: every repeater of the top diagram, through references and panel states),
		/// so a page run and each reloaded row start with their repeaters filled. Both callers pass
		/// false for b, whose other meaning is lost.
		/// </summary>
		private void T1g2(IEnumerable<YJv.oJ2> objects, bool b)
		{
			if (objects == null)
			{
				foreach (ValueTypes.ValuePair<Repeater, WidgetPath> entry in a1gK(null, null))
				{
					ReloadRepeater(entry.Second, entry.First);
				}
				return;
			}
			foreach (Repeater repeater in objects.OfType<Repeater>().ToList())
			{
				WidgetPath path = new WidgetPath(repeater.Vmsi(), null, null, default(Guid));
				path.SetWidgetId(repeater.EmsJ());
				ReloadRepeater(ExtendTrap(path), repeater);
			}
		}
	}
}
