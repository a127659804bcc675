/*
 * Holds the per-instance bookkeeping of IxEvaluator: a stack of saved IxState values, maps from
 * actions, indices and widget paths to the paths, event types, guids, sorts, filters and indices
 * collected for them, and a few flags. The nested types carry the data these maps hold. IxState
 * bundles a case, repeater and index with three path collections. Sort and Filter describe entries
 * kept per path. PinInfo answers questions about how an element follows its parent. awv and aww
 * save earlier field values and write them back when their restore method is called. awu holds
 * small operator bodies that return their results as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Common;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Rect = gxqi.Qxqy;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		public IxEvaluator()
		{
			// IxState has fields of the same types as z1VJ, P1V2 and n1IM, so each stacked state
			// can hold those three collections alongside its case, repeater and index.
			s1VX = new Stack<IxState>();
			// A new evaluator starts with every map and stack empty, so lookups on a fresh
			// instance find nothing rather than throwing on null.
			z1VJ = new Dictionary<IxAction, List<WidgetPath>>();
			P1V2 = new Dictionary<int, List<WidgetPath>>();
			// This map and the sort, filter and index maps below are keyed with the comparer from
			// WidgetPath.s0Jq(), so two distinct WidgetPath instances can find the same entry; the
			// action, guid and plain path collections use default equality instead.
			y1Ic = new Dictionary<WidgetPath, List<IxEventType>>(WidgetPath.s0Jq());
			J1IV = new Dictionary<WidgetPath, List<Guid>>();
			I1I1 = new Dictionary<WidgetPath, List<Sort>>(WidgetPath.s0Jq());
			r1IU = new Dictionary<WidgetPath, List<Filter>>(WidgetPath.s0Jq());
			z1IO = new Dictionary<WidgetPath, List<int>>(WidgetPath.s0Jq());
			n1IM = new List<WidgetPath>();
		}

		private readonly Stack<IxState> s1VX;

		/// <summary>
		/// Unlike the readonly maps, this field, P1V2 and n1IM can be reassigned after
		/// construction, so the object behind them can be swapped rather than only edited.
		/// </summary>
		private Dictionary<IxAction, List<WidgetPath>> z1VJ;

		private Dictionary<int, List<WidgetPath>> P1V2;

		private readonly Dictionary<WidgetPath, List<IxEventType>> y1Ic;

		private readonly Dictionary<WidgetPath, List<Guid>> J1IV;

		private readonly Dictionary<WidgetPath, List<Sort>> I1I1;

		private readonly Dictionary<WidgetPath, List<Filter>> r1IU;

		private readonly Dictionary<WidgetPath, List<int>> z1IO;

		private List<WidgetPath> n1IM;

		/// <summary>
		/// Set to true by Error, together with the public t1Vk.
		/// </summary>
		private bool W1Va;

		/// <summary>
		/// Written only through SetRepeatersRefreshed.
		/// </summary>
		private bool z1IA;

		/// <summary>
		/// Public, so code outside the evaluator can read the error state that Error sets.
		/// </summary>
		public bool t1Vk;

		/// <summary>
		/// Sets both error flags to true. It returns a string so a string-returning path can pass
		/// its result straight back.
		/// </summary>
		private string Error()
		{
			W1Va = true;
			t1Vk = true;
			return "";
		}

		public static readonly string[] a1Vp;

		private static readonly string[] k1Ig;

		private static readonly string[] f1IN;

		/// <summary>
		/// Runs once, before the type is first used. It fills three fixed tables of 9, 7 and 12
		/// strings, each fetched by number through lLQ0.ELQe.ULf1.
		/// </summary>
		static IxEvaluator()
		{
			a1Vp = new string[]
			{
				lLQ0.ELQe.ULf1(60558),
				lLQ0.ELQe.ULf1(60642),
				lLQ0.ELQe.ULf1(60372),
				lLQ0.ELQe.ULf1(60460),
				lLQ0.ELQe.ULf1(60820),
				lLQ0.ELQe.ULf1(60736),
				lLQ0.ELQe.ULf1(60006),
				lLQ0.ELQe.ULf1(60184),
				lLQ0.ELQe.ULf1(60090)
			};
			k1Ig = new string[]
			{
				lLQ0.ELQe.ULf1(344516),
				lLQ0.ELQe.ULf1(344532),
				lLQ0.ELQe.ULf1(344548),
				lLQ0.ELQe.ULf1(344566),
				lLQ0.ELQe.ULf1(344588),
				lLQ0.ELQe.ULf1(344608),
				lLQ0.ELQe.ULf1(344624)
			};
			f1IN = new string[]
			{
				lLQ0.ELQe.ULf1(344644),
				lLQ0.ELQe.ULf1(344662),
				lLQ0.ELQe.ULf1(344682),
				lLQ0.ELQe.ULf1(344696),
				lLQ0.ELQe.ULf1(344710),
				lLQ0.ELQe.ULf1(344720),
				lLQ0.ELQe.ULf1(344732),
				lLQ0.ELQe.ULf1(344744),
				lLQ0.ELQe.ULf1(344760),
				lLQ0.ELQe.ULf1(344782),
				lLQ0.ELQe.ULf1(344800),
				lLQ0.ELQe.ULf1(344820)
			};
		}

		private void SetRepeatersRefreshed(bool refreshed)
		{
			z1IA = refreshed;
		}

		/// <summary>
		/// The fields are readonly, but the three collections are references. A copied IxState
		/// therefore shares its lists and dictionaries with the original and with whoever passed
		/// them in, and changes to their contents show through every copy.
		/// </summary>
		struct IxState
		{
			public readonly pJE.tJh Case;
			public readonly Repeater Repeater;
			public readonly int Index;
			public readonly Dictionary<IxAction, List<WidgetPath>> ActionPaths;
			public readonly Dictionary<int, List<WidgetPath>> IndexPaths;
			public readonly List<WidgetPath> Paths;

			public IxState(pJE.tJh c, Repeater r, int i, Dictionary<IxAction, List<WidgetPath>> sa, Dictionary<int, List<WidgetPath>> cs, List<WidgetPath> iws)
			{
				Case = c;
				Repeater = r;
				Index = i;
				ActionPaths = sa;
				IndexPaths = cs;
				Paths = iws;
			}
		}

		/// <summary>
		/// The constructor takes its arguments positionally: t, x, y, w, h and w1 become Vertical,
		/// Edge, Change, Start, End and Path. Callers must pass them in that order.
		/// </summary>
		struct PushPullInfo
		{
			public readonly bool Vertical;
			public readonly double Edge;
			public readonly double Change;
			public readonly double Start;
			public readonly double End;
			public readonly WidgetPath Path;

			public PushPullInfo(bool t, double x, double y, double w, double h, WidgetPath w1)
			{
				Vertical = t;
				Edge = x;
				Change = y;
				Start = w;
				End = h;
				Path = w1;
			}
		}

		/// <summary>
		/// Immutable once built; MakeFixed gives a changed copy rather than altering this one.
		/// </summary>
		public class PinInfo
		{
			readonly Position pinHorizontal;
			readonly Position pinVertical;
			readonly bool fixedWidth;
			readonly bool fixedHeight;
			readonly Rect originalParentRect;
			readonly Rect newParentRect;

			public PinInfo(Position h, Position v, bool fW, bool fH, Rect oldR, Rect newR)
			{
				pinHorizontal = h;
				pinVertical = v;
				fixedWidth = fW;
				fixedHeight = fH;
				originalParentRect = oldR;
				newParentRect = newR;
			}

			public Position PinHorizontal
			{
				get { return pinHorizontal; }
			}

			public Position PinVertical
			{
				get { return pinVertical; }
			}

			public bool FixedWidth
			{
				get { return fixedWidth; }
			}

			public bool FixedHeight
			{
				get { return fixedHeight; }
			}

			public Rect OriginalParentRect
			{
				get { return originalParentRect; }
			}

			public Rect NewParentRect
			{
				get { return newParentRect; }
			}

			/// <summary>
			/// True when height is fixed, even with no vertical pin. For example, FixedHeight false
			/// and PinVertical None gives false, while FixedHeight true gives true whatever the
			/// pin.
			/// </summary>
			public bool Vertical()
			{
				if (FixedHeight)
				{
					return true;
				}
				return PinVertical != Position.None;
			}

			/// <summary>
			/// Mirrors Vertical for the horizontal axis, using FixedWidth and PinHorizontal.
			/// </summary>
			public bool Horizontal()
			{
				if (FixedWidth)
				{
					return true;
				}
				return PinHorizontal != Position.None;
			}

			/// <summary>
			/// Vertical is checked first, and Horizontal is evaluated only when Vertical is false.
			/// </summary>
			public bool VerticalOrHorizontal()
			{
				if (Vertical())
				{
					return true;
				}
				return Horizontal();
			}

			/// <summary>
			/// Looks only at the fixed flags and ignores pins, the reverse of HasPin.
			/// </summary>
			public bool HasFixedSize()
			{
				if (FixedHeight)
				{
					return true;
				}
				return FixedWidth;
			}

			/// <summary>
			/// Ignores FixedWidth and FixedHeight, so a fixed-size element with no pins returns
			/// false here though Vertical and Horizontal return true.
			/// </summary>
			public bool HasPin()
			{
				if (PinVertical != Position.None)
				{
					return true;
				}
				return PinHorizontal != Position.None;
			}

			/// <summary>
			/// The copy keeps both pins and both rectangles but sets both fixed flags. On it,
			/// Vertical, Horizontal and HasFixedSize all return true.
			/// </summary>
			public PinInfo MakeFixed()
			{
				return new PinInfo(PinHorizontal, PinVertical, true, true, OriginalParentRect, NewParentRect);
			}

			/// <summary>
			/// Whether a pin stretches the element with its parent along an axis (pinned to left and
			/// right, or to top and bottom); scaling then does not keep the aspect ratio.
			/// </summary>
			public bool IsStretched()
			{
				return PinHorizontal == Position.FillHorizontal || PinVertical == Position.FillVertical;
			}
		}

		/// <summary>
		/// Column is readonly while Label, Type and Asc have setters. An existing entry can
		/// therefore change its direction or type in place but never the column it sorts on.
		/// </summary>
		class Sort
		{
			string label;
			readonly string column;
			SortType type;
			bool asc;

			public Sort(string label, string column, SortType type, bool asc)
			{
				this.label = label;
				this.column = column;
				this.type = type;
				this.asc = asc;
			}

			public string Label
			{
				get { return label; }
				set { label = value; }
			}

			public string Column
			{
				get { return column; }
			}

			public SortType Type
			{
				get { return type; }
				set { type = value; }
			}

			public bool Asc
			{
				get { return asc; }
				set { asc = value; }
			}
		}

		/// <summary>
		/// Every field is readonly. The stored IxState is a struct copy, yet its collections are
		/// still shared with the state it was copied from.
		/// </summary>
		class Filter
		{
			readonly string label;
			readonly IxState state;
			readonly StringLiteral query;
			readonly bool useCondition;
			readonly Expr condition;
			readonly string columnName;
			readonly FilterComboType filterComboType;

			public Filter(string label, IxState state, StringLiteral stringQuery, bool useCondition, Expr conditionFormula, string columnName, FilterComboType filterComboType)
			{
				this.label = label;
				this.state = state;
				query = stringQuery;
				this.useCondition = useCondition;
				condition = conditionFormula;
				this.columnName = columnName;
				this.filterComboType = filterComboType;
			}

			public string Label
			{
				get { return label; }
			}

			public IxState State
			{
				get { return state; }
			}

			public StringLiteral Query
			{
				get { return query; }
			}

			public bool UseCondition
			{
				get { return useCondition; }
			}

			public Expr Condition
			{
				get { return condition; }
			}

			public string ColumnName
			{
				get { return columnName; }
			}

			public FilterComboType FilterComboType
			{
				get { return filterComboType; }
			}
		}

		/// <summary>
		/// Stores the three parts exactly as given.
		/// </summary>
		struct Date
		{
			public readonly int Year;
			public readonly int Month;
			public readonly int Day;

			public Date(int year, int month, int day)
			{
				Year = year;
				Month = month;
				Day = day;
			}
		}

		[Serializable]
		private sealed class awu
		{
			/// <summary>
			/// The single shared instance whose methods match the signatures of the static delegate
			/// fields below.
			/// </summary>
			public static readonly awu kla = new awu();
			public static Func<XmI.zm1, string> klb;
			public static Func<IxAction, bool> klc;
			public static Func<string, string> klg;
			public static Func<double, double, string> klh;
			public static Func<double, double, string> kli;
			public static Func<double, double, string> klj;
			public static Func<double, double, string> klk;
			public static Func<double, double, string> kll;
			public static Func<object, object, string> klm;
			public static Func<object, object, string> kln;
			public static Func<double, double, string> klo;
			public static Func<double, double, string> klp;
			public static Func<double, double, string> klq;
			public static Func<double, double, string> klr;
			public static Func<bool, bool, string> kls;
			public static Func<bool, bool, string> klt;
			public static Func<double, string> klu;
			public static Func<double, string> klv;
			public static Func<bool, string> klw;
			public static Func<Filter, bool> klz;
			public static Func<Filter, string> kma;
			public static Predicate<int> kmc;

			/// <summary>
			/// The key of a global variable in the evaluator's variable map: its name, lower-cased
			/// (readers look names up lower-cased).
			/// </summary>
			internal string kmd(XmI.zm1 variable) { return variable.Name.ToLower(); }
			/// <summary>
			/// Uses the string != operator, so the match against the fetched type name is ordinal
			/// and case-sensitive.
			/// </summary>
			internal bool kme(IxAction action) { return action.TypeName != lLQ0.ELQe.ULf1(2280); }
			internal string kmi(string s) { return s; }
			/// <summary>
			/// Results go through double.ToString, so the text follows the current culture's number
			/// format.
			/// </summary>
			internal string kmj(double leftNum, double rightNum) { return (leftNum + rightNum).ToString(); }
			internal string kmk(double leftNum, double rightNum) { return (leftNum - rightNum).ToString(); }
			internal string kml(double leftNum, double rightNum) { return (leftNum * rightNum).ToString(); }
			/// <summary>
			/// Division of doubles does not throw on a zero divisor. kmm(1, 0) yields infinity and
			/// kmm(0, 0) yields NaN, each rendered as text.
			/// </summary>
			internal string kmm(double leftNum, double rightNum) { return (leftNum / rightNum).ToString(); }
			/// <summary>
			/// The sign follows the left operand. kmn(-7, 3) gives -1 and kmn(7, -3) gives 1.
			/// </summary>
			internal string kmn(double leftNum, double rightNum) { return (leftNum % rightNum).ToString(); }
			/// <summary>
			/// Calls Equals on the left object, so a null left operand throws
			/// NullReferenceException. Boxed values of different types compare unequal: 1.0 against
			/// 1 gives "False".
			/// </summary>
			internal string kmo(object leftObj, object rightObj) { return leftObj.Equals(rightObj).ToString(); }
			internal string kmp(object leftObj, object rightObj) { return (!leftObj.Equals(rightObj)).ToString(); }
			/// <summary>
			/// Any comparison involving NaN is false, so kmq(NaN, 1) and kms(NaN, 1) both give
			/// "False".
			/// </summary>
			internal string kmq(double leftNum, double rightNum) { return (leftNum < rightNum).ToString(); }
			internal string kmr(double leftNum, double rightNum) { return (leftNum <= rightNum).ToString(); }
			internal string kms(double leftNum, double rightNum) { return (leftNum > rightNum).ToString(); }
			internal string kmt(double leftNum, double rightNum) { return (leftNum >= rightNum).ToString(); }
			/// <summary>
			/// Both operands are already evaluated as arguments, so &amp;&amp; here cannot skip
			/// work on the right side. The result is "True" or "False".
			/// </summary>
			internal string kmu(bool leftBool, bool rightBool) { return (leftBool && rightBool).ToString(); }
			internal string kmv(bool leftBool, bool rightBool) { return (leftBool || rightBool).ToString(); }
			internal string kmw(double stoNum) { return stoNum.ToString(); }
			internal string kmx(double stoNum) { return (-stoNum).ToString(); }
			internal string kmy(bool stoBool) { return (!stoBool).ToString(); }
			/// <summary>
			/// Treats a null and an empty column name alike.
			/// </summary>
			internal bool knb(Filter filter) { return String.IsNullOrEmpty(filter.ColumnName); }
			internal string knc(Filter filter) { return filter.ColumnName; }
			/// <summary>
			/// Any nonzero order counts, negative or positive.
			/// </summary>
			internal bool kne(int order) { return order != 0; }
		}

		private sealed partial class awv
		{
			/// <summary>
			/// The evaluator whose fields Restore writes; it must be set before Restore runs.
			/// </summary>
			public IxEvaluator knf;
			public YJv.oJ2 oldThis;
			public WidgetPath oldPath;

			/// <summary>
			/// Puts back W1VD and B1VC from the values captured earlier. Each call overwrites
			/// whatever the evaluator holds at that moment.
			/// </summary>
			internal void Restore()
			{
				knf.W1VD = oldThis;
				knf.B1VC = oldPath;
			}
		}

		/// <summary>
		/// What m1g7 changes, kept so that disposing its scope puts back the outer repeater, target
		/// and path.
		/// </summary>
		private sealed class aww
		{
			public IxEvaluator knh;
			public Repeater oldRepeater;
			public YJv.oJ2 oldTarget;
			public WidgetPath oldPath;

			/// <summary>
			/// Writes the saved path, target and repeater back into G1V6, h1VR and i1V0. knh must
			/// be set first, or the call throws NullReferenceException.
			/// </summary>
			internal void kni()
			{
				knh.G1V6 = oldPath;
				knh.h1VR = oldTarget;
				knh.i1V0 = oldRepeater;
			}
		}
	}
}
