/*
 * Parses a text value into a WrKo colour, trying several written forms in a fixed order: a
 * keyword, '#' hex codes, the two patterned functional forms, and finally a table of named
 * colours. The static constructor fills that table and compiles both patterns once, before mciG
 * first runs. mciG hands the parts of a functional form to TryParseComponents, which parses each
 * one with TryParseComponent and clamps it to a byte range. Malformed input in a recognised form
 * throws ArgumentException, while text that matches no form returns false with a default colour.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using hUM;
using erSr;
using XrKJ;
using MathUtilities;
using DfF;
using fraD;
using Lraj;

namespace erS4
{
	/// <summary>
	/// Holds only static members, so being abstract just keeps it from being created; callers use
	/// mciG directly.
	/// </summary>
	public abstract class grSE
	{
		/// <summary>
		/// Lookup table from colour name to colour; it is filled once in the static constructor and
		/// only read afterwards.
		/// </summary>
		private static readonly Dictionary<string, WrKo> NamedColors;
		/// <summary>
		/// Matched against trimmed text in mciG; group 1 holds the three-part component list.
		/// </summary>
		private static readonly Regex RgbPattern;
		/// <summary>
		/// Tried only after RgbPattern fails; group 1 holds the four-part component list.
		/// </summary>
		private static readonly Regex RgbaPattern;

		/// <summary>
		/// Runs once before the first use of grSE, so the table and both patterns exist before mciG
		/// runs.
		/// </summary>
		static grSE()
		{
			eraw.uYtZJ6();
			NamedColors = new Dictionary<string, WrKo>();
			RgbPattern = new Regex(xraI.qESJ(534330));
			RgbaPattern = new Regex(xraI.qESJ(534376));
			// Entries are set through the indexer, so a key that is set again replaces the earlier
			// value instead of throwing.
			NamedColors[xraI.qESJ(317320)] = WrKo.znLg();
			NamedColors[xraI.qESJ(270794)] = WrKo.znLg();
			NamedColors[xraI.qESJ(534424)] = WrKo.vnhQ();
			NamedColors[xraI.qESJ(534436)] = WrKo.NnLO();
			NamedColors[xraI.qESJ(317320)] = WrKo.znLg();
			NamedColors[xraI.qESJ(534450)] = WrKo.InLY();
			NamedColors[xraI.qESJ(534472)] = WrKo.InLc();
			NamedColors[xraI.qESJ(534500)] = WrKo.cnLE();
			NamedColors[xraI.qESJ(534512)] = WrKo.LnL1();
			NamedColors[xraI.qESJ(534536)] = WrKo.SnLl();
			NamedColors[xraI.qESJ(534550)] = WrKo.bnLi();
			NamedColors[xraI.qESJ(534564)] = WrKo.YnLF();
			NamedColors[xraI.qESJ(530404)] = WrKo.Black;
			NamedColors[xraI.qESJ(534580)] = WrKo.inLy();
			NamedColors[xraI.qESJ(534612)] = WrKo.qnL4();
			NamedColors[xraI.qESJ(534624)] = WrKo.jnLk();
			NamedColors[xraI.qESJ(534648)] = WrKo.anL6();
			NamedColors[xraI.qESJ(534662)] = WrKo.anLx();
			NamedColors[xraI.qESJ(534684)] = WrKo.tnLm();
			NamedColors[xraI.qESJ(534706)] = WrKo.QnLQ();
			NamedColors[xraI.qESJ(534730)] = WrKo.unLh();
			NamedColors[xraI.qESJ(534752)] = WrKo.JnLK();
			NamedColors[xraI.qESJ(534766)] = WrKo.InLT();
			NamedColors[xraI.qESJ(534798)] = WrKo.VnLP();
			NamedColors[xraI.qESJ(534818)] = WrKo.snLw();
			NamedColors[xraI.qESJ(534836)] = WrKo.lnLa();
			NamedColors[xraI.qESJ(534848)] = WrKo.TnLV();
			NamedColors[xraI.qESJ(534868)] = WrKo.DnLp();
			NamedColors[xraI.qESJ(534888)] = WrKo.WnLX();
			NamedColors[xraI.qESJ(534918)] = WrKo.lnLb();
			NamedColors[xraI.qESJ(534940)] = WrKo.AnL0();
			NamedColors[xraI.qESJ(534962)] = WrKo.WnL8();
			NamedColors[xraI.qESJ(534988)] = WrKo.LnLz();
			NamedColors[xraI.qESJ(535020)] = WrKo.Jnhj();
			NamedColors[xraI.qESJ(535044)] = WrKo.TnhG();
			NamedColors[xraI.qESJ(535068)] = WrKo.Unh2();
			NamedColors[xraI.qESJ(535086)] = WrKo.jnhq();
			NamedColors[xraI.qESJ(535110)] = WrKo.unhn();
			NamedColors[xraI.qESJ(535138)] = WrKo.MnhI();
			NamedColors[xraI.qESJ(535168)] = WrKo.Hnhe();
			NamedColors[xraI.qESJ(535198)] = WrKo.Snhu();
			NamedColors[xraI.qESJ(535222)] = WrKo.cnhR();
			NamedColors[xraI.qESJ(535242)] = WrKo.Xnh3();
			NamedColors[xraI.qESJ(535268)] = WrKo.OnhS();
			NamedColors[xraI.qESJ(535292)] = WrKo.Lnhy();
			NamedColors[xraI.qESJ(535314)] = WrKo.Anh4();
			NamedColors[xraI.qESJ(535340)] = WrKo.onhk();
			NamedColors[xraI.qESJ(535366)] = WrKo.lnh6();
			NamedColors[xraI.qESJ(535384)] = WrKo.nnhx();
			NamedColors[xraI.qESJ(535406)] = WrKo.Mnhm();
			NamedColors[xraI.qESJ(534424)] = WrKo.vnhQ();
			NamedColors[xraI.qESJ(535430)] = WrKo.Dnhh();
			NamedColors[xraI.qESJ(535452)] = WrKo.pnhK();
			NamedColors[xraI.qESJ(535466)] = WrKo.FnhT();
			NamedColors[xraI.qESJ(535492)] = WrKo.ynhP();
			NamedColors[xraI.qESJ(535512)] = WrKo.mnhw();
			NamedColors[xraI.qESJ(535530)] = WrKo.Lnha();
			NamedColors[xraI.qESJ(535552)] = WrKo.InhV();
			NamedColors[xraI.qESJ(535568)] = WrKo.Tnhp();
			NamedColors[xraI.qESJ(535582)] = WrKo.InhX();
			NamedColors[xraI.qESJ(535596)] = WrKo.nnhb();
			NamedColors[xraI.qESJ(535616)] = WrKo.Xnh0();
			NamedColors[xraI.qESJ(535646)] = WrKo.Pnh8();
			NamedColors[xraI.qESJ(535668)] = WrKo.knhz();
			NamedColors[xraI.qESJ(535696)] = WrKo.xnoj();
			NamedColors[xraI.qESJ(535718)] = WrKo.jnoG();
			NamedColors[xraI.qESJ(535742)] = WrKo.Eno2();
			NamedColors[xraI.qESJ(535764)] = WrKo.onoq();
			NamedColors[xraI.qESJ(535808)] = WrKo.Hnon();
			NamedColors[xraI.qESJ(535832)] = WrKo.GnoI();
			NamedColors[xraI.qESJ(535854)] = WrKo.Rnoe();
			NamedColors[xraI.qESJ(535880)] = WrKo.vnou();
			NamedColors[xraI.qESJ(535910)] = WrKo.wnoR();
			NamedColors[xraI.qESJ(535938)] = WrKo.cno3();
			NamedColors[xraI.qESJ(535970)] = WrKo.QnoS();
			NamedColors[xraI.qESJ(535996)] = WrKo.anoy();
			NamedColors[xraI.qESJ(536008)] = WrKo.ino4();
			NamedColors[xraI.qESJ(536030)] = WrKo.Knok();
			NamedColors[xraI.qESJ(536044)] = WrKo.Ano6();
			NamedColors[xraI.qESJ(536062)] = WrKo.Onox();
			NamedColors[xraI.qESJ(536078)] = WrKo.ynom();
			NamedColors[xraI.qESJ(536114)] = WrKo.XnoQ();
			NamedColors[xraI.qESJ(536138)] = WrKo.Tnoh();
			NamedColors[xraI.qESJ(536166)] = WrKo.qnoK();
			NamedColors[xraI.qESJ(536194)] = WrKo.YnoT();
			NamedColors[xraI.qESJ(536226)] = WrKo.TnoP();
			NamedColors[xraI.qESJ(536260)] = WrKo.Tnow();
			NamedColors[xraI.qESJ(536298)] = WrKo.Jnoa();
			NamedColors[xraI.qESJ(536332)] = WrKo.cnoV();
			NamedColors[xraI.qESJ(536366)] = WrKo.Lnop();
			NamedColors[xraI.qESJ(536394)] = WrKo.fnoX();
			NamedColors[xraI.qESJ(536416)] = WrKo.fnob();
			NamedColors[xraI.qESJ(536438)] = WrKo.ono0();
			NamedColors[xraI.qESJ(536458)] = WrKo.Pno8();
			NamedColors[xraI.qESJ(536484)] = WrKo.inoz();
			NamedColors[xraI.qESJ(536496)] = WrKo.VnKj();
			NamedColors[xraI.qESJ(536514)] = WrKo.unKG();
			NamedColors[xraI.qESJ(536528)] = WrKo.enK2();
			NamedColors[xraI.qESJ(536550)] = WrKo.cnKq();
			NamedColors[xraI.qESJ(536566)] = WrKo.unKn();
			NamedColors[xraI.qESJ(536588)] = WrKo.jnKI();
			NamedColors[xraI.qESJ(536604)] = WrKo.ynKe();
			NamedColors[xraI.qESJ(536634)] = WrKo.rnKu();
			NamedColors[xraI.qESJ(536656)] = WrKo.inKR();
			NamedColors[xraI.qESJ(536686)] = WrKo.YnK3();
			NamedColors[xraI.qESJ(536716)] = WrKo.WnKS();
			NamedColors[xraI.qESJ(536740)] = WrKo.YnKy();
			NamedColors[xraI.qESJ(536762)] = WrKo.cnK4();
			NamedColors[xraI.qESJ(536774)] = WrKo.WnKk();
			NamedColors[xraI.qESJ(536786)] = WrKo.rnK6();
			NamedColors[xraI.qESJ(536798)] = WrKo.fnKx();
			NamedColors[xraI.qESJ(536822)] = WrKo.ynKm();
			NamedColors[xraI.qESJ(536838)] = WrKo.GnKQ();
			NamedColors[xraI.qESJ(536848)] = WrKo.ynKh();
			NamedColors[xraI.qESJ(536870)] = WrKo.CnKK();
			NamedColors[xraI.qESJ(536892)] = WrKo.anKT();
			NamedColors[xraI.qESJ(536918)] = WrKo.JnKP();
			NamedColors[xraI.qESJ(536934)] = WrKo.YnKw();
			NamedColors[xraI.qESJ(536958)] = WrKo.cnKa();
			NamedColors[xraI.qESJ(536978)] = WrKo.GnKV();
			NamedColors[xraI.qESJ(536998)] = WrKo.qnKp();
			NamedColors[xraI.qESJ(537014)] = WrKo.wnKX();
			NamedColors[xraI.qESJ(537030)] = WrKo.UnKb();
			NamedColors[xraI.qESJ(537048)] = WrKo.enK0();
			NamedColors[xraI.qESJ(537070)] = WrKo.TnK8();
			NamedColors[xraI.qESJ(537082)] = WrKo.YnKz();
			NamedColors[xraI.qESJ(537108)] = WrKo.Fnfj();
			NamedColors[xraI.qESJ(334884)] = WrKo.qnfG();
			NamedColors[xraI.qESJ(537130)] = WrKo.fnf2();
			NamedColors[xraI.qESJ(537142)] = WrKo.Snfq();
			NamedColors[xraI.qESJ(537160)] = WrKo.Lnfn();
			NamedColors[xraI.qESJ(537176)] = WrKo.onfI();
			NamedColors[xraI.qESJ(537198)] = WrKo.infe();
			NamedColors[xraI.qESJ(537214)] = WrKo.Enfu();
			NamedColors[xraI.qESJ(530418)] = WrKo.WnfR();
			NamedColors[xraI.qESJ(537228)] = WrKo.dnf3();
			NamedColors[xraI.qESJ(537252)] = WrKo.JnfS();
			NamedColors[xraI.qESJ(537268)] = WrKo.lnfy();
			NamedColors[xraI.qESJ(537294)] = WrKo.Pnf4();
			NamedColors[xraI.qESJ(537334)] = WrKo.Jnfk();
			NamedColors[xraI.qESJ(537364)] = WrKo.fnfz();
			NamedColors[xraI.qESJ(537386)] = WrKo.knf6();
			NamedColors[xraI.qESJ(537404)] = WrKo.unfx();
			NamedColors[xraI.qESJ(537416)] = WrKo.unfx();
			NamedColors[xraI.qESJ(537428)] = WrKo.Hnf8();
			NamedColors[xraI.qESJ(537448)] = WrKo.qnfm();
			NamedColors[xraI.qESJ(537476)] = WrKo.QnfQ();
			NamedColors[xraI.qESJ(537514)] = WrKo.Cnfh();
			NamedColors[xraI.qESJ(537546)] = WrKo.FnfK();
			NamedColors[xraI.qESJ(537568)] = WrKo.enfT();
		}

		/// <summary>
		/// Returns true with a parsed colour, false with WrKo.znLg() when the text is blank or
		/// unrecognised, and throws ArgumentException when text starts a known form but is
		/// malformed. The argument is cast to string, so a non-string throws InvalidCastException.
		/// </summary>
		public static bool mciG(object o, out WrKo Value)
		{
			if (string.IsNullOrWhiteSpace((string)o))
			{
				Value = WrKo.znLg();
				return false;
			}
			// Trimming first means text[0] below is safe: blank input has already returned, so at
			// least one character remains.
			string text = ((string)o).Trim();
			// This keyword, compared in lower case, short-circuits to WrKo.Black before any other
			// form is tried.
			if (text.ToLower().Equals(xraI.qESJ(532548)))
			{
				Value = WrKo.Black;
				return true;
			}
			// Once text starts with '#', it never falls through to the later forms: any length
			// other than 7 or 4, or a digit that fails to parse, ends in the throw below.
			if (text[0] == '#')
			{
				if (text.Length == 7)
				{
					// The non-short-circuit & makes all three parses run, so red, green and blue
					// are all assigned before Value is built from them.
					bool result = hUM.aUs.r2Y1(text.Substring(1, 2), out int red) & hUM.aUs.r2Y1(text.Substring(3, 2), out int green) & hUM.aUs.r2Y1(text.Substring(5, 2), out int blue);
					Value = WrKo.snU8(byte.MaxValue, red, green, blue);
					if (result)
					{
						return true;
					}
				}
				else if (text.Length == 4)
				{
					// Each single digit becomes a fraction of 15 for DnUt; a digit value of 15
					// gives 1.0 and 8 gives about 0.533.
					bool result = hUM.aUs.r2Y1(text.Substring(1, 1), out int red) & hUM.aUs.r2Y1(text.Substring(2, 1), out int green) & hUM.aUs.r2Y1(text.Substring(3, 1), out int blue);
					Value = WrKo.DnUt(1.0, (double)red / 15.0, (double)green / 15.0, (double)blue / 15.0);
					if (result)
					{
						return true;
					}
				}
				throw new ArgumentException(DfF.nf1.i2JE(xraI.qESJ(537598) + text));
			}
			// A pattern match that fails the part count or component parsing throws instead of
			// trying the next form, so the order of these checks decides which form wins.
			Match rgbMatch = RgbPattern.Match(text);
			if (rgbMatch.Success)
			{
				string inner = rgbMatch.Groups[1].Value.Trim();
				// Exactly three parts from BrSy.jcl0 are required; two or four parts reach the
				// throw.
				string[] array = BrSy.jcl0(inner);
				if (array.Length == 3)
				{
					bool result = TryParseComponents(array, out int[] components);
					Value = WrKo.snU8(byte.MaxValue, components[0], components[1], components[2]);
					if (result)
					{
						return true;
					}
				}
				throw new ArgumentException(DfF.nf1.i2JE(xraI.qESJ(537632) + inner));
			}
			Match rgbaMatch = RgbaPattern.Match(text);
			if (rgbaMatch.Success)
			{
				string inner = rgbaMatch.Groups[1].Value.Trim();
				string[] array = BrSy.jcl0(inner);
				if (array.Length == 4)
				{
					// The fourth component goes through the same parsing and clamping as the
					// colour parts, so the alpha passed to WithAlpha is 0 to 255.
					bool result = TryParseComponents(array, out int[] components);
					WrKo color = WrKo.snU8(byte.MaxValue, components[0], components[1], components[2]);
					Value = color.WithAlpha(components[3]);
					if (result)
					{
						return true;
					}
				}
				throw new ArgumentException(DfF.nf1.i2JE(xraI.qESJ(537674) + inner));
			}
			// Input is lower-cased before lookup, so a table key is found only if it is stored in
			// lower case.
			if (NamedColors.TryGetValue(text.ToLowerInvariant(), out WrKo namedColor))
			{
				Value = namedColor;
				return true;
			}
			// Unrecognised text is not an error here: callers get false and the default colour,
			// unlike the throwing paths above.
			Value = WrKo.znLg();
			return false;
		}

		/// <summary>
		/// Parses every element even after one fails, since &amp; does not short-circuit, so Value
		/// is always fully filled; an empty array returns true with an empty result. The argument
		/// must be an object[], and a string[] passes because array covariance allows the cast.
		/// </summary>
		private static bool TryParseComponents(object o, out int[] Value)
		{
			Value = new int[((Array)o).Length];
			bool result = true;
			for (int i = 0; i < ((Array)o).Length; i++)
			{
				result = result & TryParseComponent(((object[])o)[i], out Value[i]);
			}
			return result;
		}

		/// <summary>
		/// Chooses one of three scales by the text's shape and always clamps the result to 0 to
		/// 255, even when parsing failed.
		/// </summary>
		private static bool TryParseComponent(object o, out int Value)
		{
			bool result;
			if (((string)o).EndsWith(xraI.qESJ(19288)))
			{
				// One trailing character is dropped and the rest is read as a double, then scaled
				// by 2.56: 50 gives 128, and 100 gives 256, which the clamp lowers to 255.
				result = hUM.aUs.v2Ye(((string)o).Substring(0, ((string)o).Length - 1), out double percent);
				Value = (int)(percent * 2.56);
			}
			else if (((string)o).Contains(xraI.qESJ(1512)))
			{
				// Text containing this marker is read as a double and scaled by 256, so 0.5 gives
				// 128 and 1.0 gives 256, clamped to 255.
				result = hUM.aUs.v2Ye(o, out double fraction);
				Value = (int)(fraction * 256.0);
			}
			else
			{
				// Any other text is read as an integer directly, so 300 is clamped to 255 and -5
				// to 0.
				result = hUM.aUs.p2Yu(o, out Value);
			}
			Value = global::MathUtilities.MathExtensions.Clamp(Value, 0, byte.MaxValue);
			return result;
		}
	}
}
