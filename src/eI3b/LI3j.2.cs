/*
 * Supports placing annotation footnotes over widgets. bIfP pairs one annotation with a shared fIvI
 * group, which holds a prefix, an offset and annotation lists; from these it derives the
 * annotation's root widget, its prefixed footnote text and its absolute location. zIfb records a
 * placed label box with geometry, a widget and a parent. hIfq hands out letter labels in sequence.
 * afl enumerates zIfb values, and its Dispose runs cleanup steps chosen by its state. The small
 * sealed classes hold predicates and projections for filtering widgets, table contents, columns
 * and annotations, some testing against a captured list, widget or set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.DocumentModel.SpecGen;
using bIc;
using cUB;
using dVi;
using EgS;
using EVXj;
using fUx;
using hI3T;
using JcJ;
using LVaf;
using MV8j;
using PV8;
using Qy7;
using SOPd;
using Uy2;
using WIw;
using dAPE = global::Quaratia.Geometry.Vector2D;
using yOb;
using YyTz;
using zVPW;

namespace eI3b
{
	public partial class LI3j : EI3H
	{
		/// <summary>
		/// Mutable label box: the constructor sets label to "", footnote and widget start null, and
		/// placed starts true.
		/// </summary>
		public class zIfb
		{
			private string label;

			private string footnote;

			private ogZ widget;

			private double x;

			private double y;

			private double width;

			private double height;

			private zIfb parent;

			private bool placed = true;

			public string xIfi()
			{
				return label;
			}

			public void TIfB(string a)
			{
				label = a;
			}

			public string Footnote
			{
				get
				{
					return footnote;
				}
				set
				{
					footnote = value;
				}
			}

			public ogZ yIfE()
			{
				return widget;
			}

			public void kIfw(ogZ a)
			{
				widget = a;
			}

			public double bIfd()
			{
				return x;
			}

			public void zIfm(double a)
			{
				x = a;
			}

			public double RIfo()
			{
				return y;
			}

			public void UIfQ(double a)
			{
				y = a;
			}

			public double Width
			{
				get
				{
					return width;
				}
				set
				{
					width = value;
				}
			}

			public double Height
			{
				get
				{
					return height;
				}
				set
				{
					height = value;
				}
			}

			public zIfb eIfW()
			{
				return parent;
			}

			public void BIfX(zIfb a)
			{
				parent = a;
			}

			public bool Placed
			{
				get
				{
					return placed;
				}
				set
				{
					placed = value;
				}
			}

			public zIfb()
			{
				label = "";
			}
		}

		/// <summary>
		/// Puts the counter IIEM between a fixed prefix and a, then increments it, so repeated
		/// calls with the same a give different strings.
		/// </summary>
		private string jIGk(string a)
		{
			return lLQ0.ELQe.ULf1(276248) + IIEM++ + a;
		}

		private BIYY.VIYB OIG7(string a)
		{
			return SIYa.LIYl.VIY5(fIGi(a));
		}

		/// <summary>
		/// Reports whether the shared static Ws0f is unset; gs0n returns it as is, so it may be
		/// null.
		/// </summary>
		internal static bool zs0v()
		{
			return Ws0f == null;
		}

		internal static LI3j gs0n()
		{
			return Ws0f;
		}

		/// <summary>
		/// Views one annotation through its group; root is readonly and is resolved once in the
		/// constructor, never recomputed.
		/// </summary>
		public class bIfP
		{
			private readonly iyJ annotation;

			private readonly fIvI info;

			private readonly ogZ root;

			public iyJ iIf4()
			{
				return annotation;
			}

			public fIvI Info
			{
				get
				{
					return info;
				}
			}

			public ogZ yIf2()
			{
				return root;
			}

			public string Footnote
			{
				get
				{
					// An empty or null footnote gives "" without the prefix; otherwise the group
					// prefix is prepended, e.g. prefix "A" and footnote "note" give "Anote".
					if (StringExtensions.IsNullOrEmpty(iIf4().Footnote))
					{
						return "";
					}
					return Info.PIv1() + iIf4().Footnote;
				}
			}

			public bIfP(iyJ a, fIvI b)
			{
				annotation = a;
				info = b;
				root = GetRoot(iIf4().A1c());
			}

			/// <summary>
			/// Climbs Pg8() until the parent is not an ogZ; null input gives null, and a widget
			/// with no ogZ parent is its own root.
			/// </summary>
			private static ogZ GetRoot(object a)
			{
				if (a == null)
				{
					return null;
				}
				// The as cast gives null when Pg8() returns null or a non-ogZ, and that ends the
				// recursion.
				ogZ parent = (object)((ogZ)a).Pg8() as ogZ;
				if (parent == null)
				{
					return (ogZ)a;
				}
				return GetRoot(parent);
			}

			public dAPE Location
			{
				get
				{
					// Sums the widget's position relative to its root, the root rectangle's
					// location and the group offset, e.g. (5,3) + (100,200) + (0,10) = (105,213).
					dAPE dAPE = iIf4().A1c().Dgk(yIf2());
					BUi rectangle = yIf2().Rectangle;
					return dAPE + rectangle.Location + Info.JIvO();
				}
			}

			/// <summary>
			/// X and Y each recompute the whole Location sum.
			/// </summary>
			public double X
			{
				get
				{
					dAPE location = Location;
					return location.X;
				}
			}

			public double Y
			{
				get
				{
					dAPE location = Location;
					return location.Y;
				}
			}
		}

		/// <summary>
		/// Shared by every bIfP built from it; the constructor stores the list references it is
		/// given rather than copying them.
		/// </summary>
		public class fIvI
		{
			private readonly string prefix;

			private readonly dAPE offset;

			private readonly List<iyJ> allAnnotations;

			private readonly List<iyJ> shownAnnotations;

			public fIvI(string a, dAPE b, List<iyJ> c, List<iyJ> d)
			{
				prefix = a;
				offset = b;
				allAnnotations = c;
				shownAnnotations = d;
			}

			public string PIv1()
			{
				return prefix;
			}

			public dAPE JIvO()
			{
				return offset;
			}

			public List<iyJ> gIvM()
			{
				return allAnnotations;
			}

			public List<iyJ> MIvL()
			{
				return shownAnnotations;
			}

			public bool UIvs()
			{
				return eVaz.mVap.yV7Q<iyJ>(MIvL());
			}

			/// <summary>
			/// Wraps only the shown annotations, not allAnnotations, each paired with this group.
			/// </summary>
			public IEnumerable<bIfP> jIvH()
			{
				return eVaz.mVap.Select<iyJ, bIfP>(MIvL(), new gVah<iyJ, bIfP>(CreateInfo));
			}

			private bIfP CreateInfo(iyJ a)
			{
				return new bIfP(a, this);
			}
		}

		private class hIfq
		{
			private string current;

			private bool holdCurrent;

			/// <summary>
			/// While holdCurrent is set, returns current unchanged, which is null before the first
			/// advance; otherwise it advances: the first advance gives "" and later ones apply
			/// Next.
			/// </summary>
			public string fIfL()
			{
				if (!aIfs())
				{
					if (current != null)
					{
						current = Next(current);
					}
					else
					{
						current = "";
					}
				}
				return current;
			}

			/// <summary>
			/// Looks only at the first character: "C" gives "D" and "BB" gives "CC"; a leading 'Z'
			/// gives all 'A' one longer, so "Z" gives "AA" and "ZZ" gives "AAA". Empty input gives
			/// a fixed string.
			/// </summary>
			private static string Next(object a)
			{
				if (string.IsNullOrEmpty((string)a))
				{
					return lLQ0.ELQe.ULf1(288158);
				}
				if (((string)a)[0] != 'Z')
				{
					return new string((char)((uint)(((string)a)[0] + 1)), ((string)a).Length);
				}
				return new string('A', ((string)a).Length + 1);
			}

			public bool aIfs()
			{
				return holdCurrent;
			}

			public void HIf9(bool a)
			{
				holdCurrent = a;
			}
		}

		/// <summary>
		/// hfj is the single instance whose methods the static delegate fields below can hold.
		/// </summary>
		[Serializable]
		private sealed class afd
		{
			public static readonly afd hfj = new afd();

			public static gVah<fIvI, bool> hfk;

			public static gVah<fIvI, IEnumerable<bIfP>> hfl;

			public static gVah<ogZ, Uyl<ogZ, nOj>> hfm;

			public static gVah<ogZ, Uyl<ogZ, nOj>> hfn;

			public static gVah<ValueTypes.ValuePair<ContentType, object>, bool> hfo;

			public static gVah<ValueTypes.ValuePair<ContentType, object>, tyTp> hfp;

			public static gVah<tyTp, tyTp> hfq;

			public static gVah<IOPt, bool> hfr;

			public static gVah<IOPt, string> hfs;

			public static gVah<fIvI, IEnumerable<bIfP>> hft;

			public static gVah<ogZ, bool> hfu;

			public static gVah<iyJ, bool> hfv;

			internal bool hfw(fIvI dAnns)
			{
				return dAnns.UIvs();
			}

			internal IEnumerable<bIfP> hfx(fIvI dAnns)
			{
				return dAnns.jIvH();
			}

			/// <summary>
			/// hfy and hfz both pair the widget with a new nOj.
			/// </summary>
			internal Uyl<ogZ, nOj> hfy(ogZ obj)
			{
				return new Uyl<ogZ, nOj>(obj, new nOj());
			}

			internal Uyl<ogZ, nOj> hfz(ogZ obj)
			{
				return new Uyl<ogZ, nOj>(obj, new nOj());
			}

			/// <summary>
			/// hga keeps WidgetTable entries, and hgb casts Second to tyTp, which holds only for
			/// entries that hga keeps.
			/// </summary>
			internal bool hga(ValueTypes.ValuePair<ContentType, object> content)
			{
				return content.First == ContentType.WidgetTable;
			}

			internal tyTp hgb(ValueTypes.ValuePair<ContentType, object> content)
			{
				return (tyTp)content.Second;
			}

			internal tyTp hgc(tyTp table)
			{
				return table;
			}

			internal bool hgd(IOPt col)
			{
				return col.Selected;
			}

			internal string hge(IOPt col)
			{
				return col.HOPn();
			}

			internal IEnumerable<bIfP> hgf(fIvI dAnns)
			{
				return dAnns.jIvH();
			}

			/// <summary>
			/// True for Cc8, TreeNodeWidget, jV4, TableCellWidget or KVb; false for any other type.
			/// </summary>
			internal bool hgg(ogZ sub)
			{
				if (!(sub is Cc8))
				{
					if (!(sub is TreeNodeWidget))
					{
						if (sub is jV4)
						{
							return true;
						}
						if (!(sub is TableCellWidget))
						{
							return sub is KVb;
						}
						return true;
					}
					return true;
				}
				return true;
			}

			/// <summary>
			/// Matches annotations that have no widget.
			/// </summary>
			internal bool hgh(iyJ ann)
			{
				return ann.A1c() == null;
			}
		}

		private sealed class afe
		{
			public LI3j hgi;

			public List<string> tableFootnotes;

			public ogZ currObj;

			public gVah<bIfP, bool> hgj;

			/// <summary>
			/// Checks run in order: footnote present, then footnote listed in tableFootnotes when
			/// Options.ryBk() is set, then widget Placed, then the widget is the very same object
			/// as currObj. The footnote test comes first, so the widget is read only for
			/// annotations that have one.
			/// </summary>
			internal bool hgk(bIfP an)
			{
				if (StringExtensions.IsNullOrEmpty(an.iIf4().Footnote))
				{
					return false;
				}
				if (hgi.Options.ryBk() && !tableFootnotes.Contains(an.iIf4().Footnote))
				{
					return false;
				}
				if (!an.iIf4().A1c().Placed)
				{
					return false;
				}
				return (object)an.iIf4().A1c() == (object)currObj;
			}
		}

		private sealed class aff
		{
			public LI3j hgl;

			public List<fIvI> anns;

			/// <summary>
			/// Passes the captured anns list with each table to the owner's bI32.
			/// </summary>
			internal Uyl<List<string>, List<List<object>>> hgm(tyTp table)
			{
				return hgl.bI32(table, anns);
			}
		}

		private sealed class afg
		{
			public List<fIvI> anns;

			/// <summary>
			/// Tests a field name against the captured anns list through sI3z.
			/// </summary>
			internal bool hgn(string field)
			{
				return sI3z(anns, field);
			}
		}

		private sealed class afh
		{
			public string colField;

			internal bool hgo(bIfP info)
			{
				return LI3j.vIGx(info, colField);
			}
		}

		private sealed class afi
		{
			public fIvI dAnns;

			internal bIfP hgp(iyJ ann)
			{
				return new bIfP(ann, dAnns);
			}
		}

		private sealed class afj
		{
			public PVPe<p1z> returnVal;

			internal bool hgq(p1z id)
			{
				// Matches ids that are in the captured returnVal set.
				return returnVal.Contains(id);
			}
		}

		private sealed class afk
		{
			public ogZ widget;

			public gVah<iyJ, bool> hgr;

			internal bool hgs(iyJ a)
			{
				// Compares references, so only the captured widget instance matches, whatever
				// Equals an ogZ defines.
				return (object)a.A1c() == (object)widget;
			}
		}

		private sealed partial class afl : IEnumerable<zIfb>, IEnumerable, IEnumerator<zIfb>, IEnumerator, IDisposable
		{
			/// <summary>
			/// State value that Dispose switches on; the constructor sets its starting value.
			/// </summary>
			private int hgt;

			private zIfb hgu;

			private int hgv;

			/// <summary>
			/// Each public field here pairs with a private field of the same type.
			/// </summary>
			private IEnumerable<ogZ> rpWidgets;

			public IEnumerable<ogZ> hgw;

			private hIfq prefixGen;

			public hIfq hgx;

			private double x;

			public double hgy;

			private double y;

			public double hgz;

			private zIfb parent;

			public zIfb hha;

			public LI3j hhb;

			private bool includeRDOs;

			public bool hhc;

			private bool firstUseOnly;

			public bool hhd;

			private PVPe<p1z> excludedMasters;

			public PVPe<p1z> hhe;

			private List<ogZ> hhf;

			private string hhg;

			private List<ogZ>.Enumerator hhh;

			private ogZ hhi;

			private zIfb hhj;

			private IEnumerator<zIfb> hhk;

			private KVO.BVU hhl;

			[DebuggerHidden]
			public afl(int a)
			{
				hgt = a;
				// Records the creating thread's managed id.
				hgv = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = hgt;
				// num - -6 is num + 6, so cases 0, 1 and 9 are states -6, -5 and 3; cases 2, 3, 7
				// and 8 are states -4, -3, 1 and 2; states -2, -1 and 0, and any other state, do
				// nothing.
				switch (num - -6)
				{
				default:
					return;
				case 0:
				case 1:
				case 9:
					try
					{
						// hho runs for states -6, -5 and 3, while hhp runs only for -6 and 3,
						// before hho.
						if (num != -6 && num != 3)
						{
							break;
						}
						try
						{
							break;
						}
						finally
						{
							hhp();
						}
					}
					finally
					{
						hho();
					}
				case 2:
				case 3:
				case 7:
				case 8:
					try
					{
						// hhm runs for states -4, -3, 1 and 2, while hhn runs only for -4 and 2,
						// before hhm.
						if (num != -4 && num != 2)
						{
							break;
						}
						try
						{
							break;
						}
						finally
						{
							hhn();
						}
					}
					finally
					{
						hhm();
					}
				case 4:
				case 5:
				case 6:
					break;
				}
			}
		}
	}
}
