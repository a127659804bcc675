/*
 * Supplies text values that are all produced from integer keys: each key goes to lLQ0.ELQe.ULf1,
 * and through Lookup the result goes on to AIVB.sIVi.UIVh. The static constructor fills the static
 * readonly fields once, before the type is first used. Each new instance fills its own three
 * arrays. The Format methods pass one value and a template to AIVB.sIVi.CIVm, and both
 * constructors call dLvA.DLvO.MTTr before doing any lookups.
 */
using System.Linq;
namespace GIVS {
	public class SharedStrings  {

		/// <summary>
		/// Holds 34 values in key order; keys such as 243350 appear more than once, so equal values
		/// sit at several positions.
		/// </summary>
		public readonly string[] Entries;
		public static readonly string Text01;
		public static readonly string Text02;
		public static readonly string Text03;
		public static readonly string Text04;
		public static readonly string Text05;
		public static readonly string Text06;
		public static readonly string Text07;
		public static readonly string Text08;
		public static readonly string Text09;
		public static readonly string Text10;
		public static readonly string Text11;
		public static readonly string Text12;
		public static readonly string Text13;
		public static readonly string Text14;
		public static readonly string Text15;
		public static readonly string Text16;
		public static readonly string DefaultTemplate;
		public static readonly string Text17;
		public static readonly string Text18;
		public static readonly string Text19;
		public static readonly string Text20;
		public static readonly string Text21;
		public static readonly string Text22;
		public static readonly string Text23;
		public static readonly string Text24;
		public static readonly string Text25;
		public static readonly string DefaultTemplateCopy;
		public static readonly string Text26;
		public static readonly string Text27;
		public static readonly string Text28;
		public static readonly string Text29;
		public static readonly string Text30;
		public static readonly string Text31;
		public static readonly string Text32;
		public static readonly string Text33;
		public static readonly string Text34;
		public static readonly string Text35;
		public static readonly string Text36;
		public static readonly string Text37;
		public static readonly string Text38;
		public static readonly string Text39;
		public static readonly string Text40;
		public static readonly string Text41;
		public static readonly string Text42;
		public static readonly string Text43;
		public static readonly string Text44;
		public static readonly string Text45;
		public static readonly string Text46;
		public static readonly string Text47;
		public static readonly string Text48;
		public static readonly string Text49;
		public static readonly string Text50;
		public static readonly string Text51;
		public static readonly string Text52;
		public static readonly string Text53;
		public static readonly string Text54;
		public static readonly string Text55;
		public static readonly string Text56;
		public static readonly string Text57;
		public static readonly string Text58;
		public static readonly string Text59;
		public static readonly string Text60;
		public static readonly string Text61;
		public static readonly string Text62;
		private readonly string[] secondaryEntries;
		private readonly string[] tertiaryEntries;
		internal static SharedStrings instance;

		[System.Runtime.CompilerServices.SpecialName]
		public static bool IsTextUnchanged() {
			return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(242978)) == lLQ0.ELQe.ULf1(242978);
		}

		/// <summary>
		/// Joins items with the key 243024 text as separator S and wraps the result in the key
		/// 92130 text E on both sides, so items a and b give E + a + S + b + E and an empty list
		/// gives E + E. A null array makes string.Join throw ArgumentNullException.
		/// </summary>
		public static string JoinEnclosed(params string[] items) { return lLQ0.ELQe.ULf1(92130) + string.Join(lLQ0.ELQe.ULf1(243024), items) + lLQ0.ELQe.ULf1(92130); }

		/// <summary>
		/// Uses the static DefaultTemplate; calling this first triggers the static constructor, so
		/// the template is set before CIVm runs.
		/// </summary>
		public static string FormatDefault(object value){ return AIVB.sIVi.CIVm(DefaultTemplate, new object[] { value }); }

		/// <summary>
		/// FormatA to FormatD repeat this shape, each with a fixed template key and one value, and
		/// fetch their template text from ULf1 on every call instead of storing it.
		/// </summary>
		public static string FormatA(object value){ return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(243036), new object[] { value }); }

		public static string FormatB(object value){ return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(243118), new object[] { value }); }

		public static string FormatC(object value){ return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(243148), new object[] { value }); }

		public static string FormatD(object value){ return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(243170), new object[] { value }); }

		/// <summary>
		/// Unlike the Format methods, the raw key text goes through UIVh before use; Text01 shows
		/// both forms side by side.
		/// </summary>
		private static string Lookup(int key) {
			return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(key));
		}

		/// <summary>
		/// Builds three arrays in a fixed order, 34, 18 and 75 entries long; inserting or removing
		/// a Lookup shifts the index of every later entry.
		/// </summary>
		public SharedStrings() {
			// Called before any lookup, matching the start of the static constructor.
			dLvA.DLvO.MTTr();
			Entries = new string[] {
				Lookup(237328), Lookup(243192), Lookup(237684), Lookup(243228), Lookup(243292),
				Lookup(243350), Lookup(243378), Lookup(243428), Lookup(243504), Lookup(243652),
				Lookup(243820), Lookup(243870), Lookup(243980), Lookup(243350), Lookup(244036),
				Lookup(244104), Lookup(243350), Lookup(243378), Lookup(243820), Lookup(243870),
				Lookup(244166), Lookup(244220), Lookup(244286), Lookup(244332), Lookup(244372),
				Lookup(244512), Lookup(244602), Lookup(243980), Lookup(244650), Lookup(244710),
				Lookup(74154), Lookup(244744), Lookup(244782), Lookup(244862)
			};
			secondaryEntries = new string[] {
				Lookup(244908), Lookup(244930), Lookup(244968), Lookup(245006), Lookup(245040),
				Lookup(245078), Lookup(245096), Lookup(245108), Lookup(245136), Lookup(245154),
				Lookup(177330), Lookup(245178), Lookup(245200), Lookup(245218), Lookup(245236),
				Lookup(245266), Lookup(245280), Lookup(84232)
			};
			tertiaryEntries = new string[] {
				Lookup(245300), Lookup(84232), Lookup(245316), Lookup(154654), Lookup(154654),
				Lookup(245562), Lookup(154676), Lookup(154676), Lookup(245708), Lookup(108906),
				Lookup(108906), Lookup(245858), Lookup(246074), Lookup(246096), Lookup(246870),
				Lookup(244908), Lookup(247020), Lookup(247278), Lookup(247304), Lookup(247638),
				Lookup(247666), Lookup(247682), Lookup(247942), Lookup(247976), Lookup(248140),
				Lookup(248170), Lookup(84322), Lookup(248330), Lookup(84246), Lookup(248624),
				Lookup(248640), Lookup(89982), Lookup(249180), Lookup(35498), Lookup(249432),
				Lookup(249862), Lookup(84468), Lookup(249876), Lookup(84518), Lookup(250142),
				Lookup(84564), Lookup(250332), Lookup(84606), Lookup(250606), Lookup(84706),
				Lookup(84706), Lookup(250902), Lookup(84650), Lookup(84650), Lookup(251288),
				Lookup(84750), Lookup(102026), Lookup(251822), Lookup(252074), Lookup(252108),
				Lookup(252120), Lookup(252136), Lookup(252156), Lookup(252176), Lookup(252196),
				Lookup(154772), Lookup(252422), Lookup(252442), Lookup(252462), Lookup(252482),
				Lookup(252930), Lookup(245096), Lookup(83036), Lookup(252984), Lookup(252996),
				Lookup(253256), Lookup(252120), Lookup(253306), Lookup(253322), Lookup(253338)
			};
		}

		/// <summary>
		/// Runs once per application domain before first use of the type; an exception here
		/// surfaces as TypeInitializationException on every later use of SharedStrings.
		/// </summary>
		static SharedStrings() {
			dLvA.DLvO.MTTr();
			// Only the first part goes through Lookup; the appended key 253604 text is used as
			// ULf1 returns it.
			Text01 = Lookup(253594) + lLQ0.ELQe.ULf1(253604);
			Text02 = Lookup(253674);
			Text03 = Lookup(135506);
			Text04 = Lookup(135498);
			// Text05 and Text06 are formatted with values read from xIFu.xIFS at initialization,
			// so later changes there do not reach them.
			Text05 = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(253742), new object[] { xIFu.xIFS.QIsv });
			Text06 = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(51946), new object[] { xIFu.xIFS.RIFk() });
			Text07 = Lookup(253870);
			Text08 = Lookup(253924);
			Text09 = Lookup(254030);
			Text10 = Lookup(254156);
			Text11 = Lookup(254200);
			Text12 = Lookup(254256);
			Text13 = Lookup(254310);
			Text14 = Lookup(254362);
			Text15 = Lookup(254454);
			Text16 = Lookup(254514);
			DefaultTemplate = Lookup(254572);
			Text17 = Lookup(254626);
			Text18 = Lookup(254686);
			Text19 = Lookup(254750);
			Text20 = Lookup(254808);
			Text21 = Lookup(254866);
			Text22 = Lookup(254962);
			Text23 = Lookup(255032);
			Text24 = Lookup(255090);
			Text25 = Lookup(255214);
			// Must follow the DefaultTemplate assignment above; moved earlier it would copy null.
			DefaultTemplateCopy = DefaultTemplate;
			Text26 = Lookup(255276);
			Text27 = Lookup(39502);
			Text28 = Lookup(255364);
			Text29 = Lookup(255440);
			Text30 = Lookup(255532);
			Text31 = Lookup(255560);
			Text32 = Lookup(79702);
			Text33 = Lookup(255582);
			Text34 = Lookup(255604);
			Text35 = Lookup(255618);
			Text36 = Lookup(255660);
			Text37 = Lookup(255684);
			Text38 = Lookup(255702);
			Text39 = Lookup(255734);
			Text40 = Lookup(255780);
			Text41 = Lookup(67902);
			Text42 = Lookup(255798);
			Text43 = Lookup(255810);
			Text44 = Lookup(255868);
			Text45 = Lookup(255906);
			Text46 = Lookup(255920);
			Text47 = Lookup(255964);
			Text48 = Lookup(256032);
			Text49 = Lookup(256094);
			Text50 = Lookup(256142);
			Text51 = Lookup(256204);
			Text52 = Lookup(256296);
			Text53 = Lookup(256430);
			Text54 = Lookup(256558);
			Text55 = Lookup(256672);
			Text56 = Lookup(256832);
			Text57 = Lookup(241844);
			Text58 = Lookup(256874);
			Text59 = Lookup(256898);
			Text60 = Lookup(102082);
			Text61 = Lookup(102042);
			Text62 = Lookup(102870);
		}

		/// <summary>
		/// Both helpers only read the static instance field; GetInstance returns it as is, null
		/// included.
		/// </summary>
		internal static bool HasNoInstance() {
			return instance == null;
		}

		internal static SharedStrings GetInstance() {
			return instance;
		}
	}
}
