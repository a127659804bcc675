/*
 * Holds rich text as an ordered list of paragraphs, each made of inline runs, and builds, edits,
 * copies, compares and measures it. The static factories read marked-up strings with regexes. A
 * loop reads a plain chunk and then a link or highlighted chunk, moving a shared position forward
 * until both reads come back empty. The runs it collects are then wrapped in one paragraph through
 * M17b. Editing works on character offsets counted across the runs of every paragraph in YL5R
 * order, so Text, Length, M17l, Replace and w177 all use the same flattened numbering. Text from
 * strings is split on '\n' into paragraphs, and b17Z then puts a separator back on paragraphs
 * after the first one that eVaz.mVap.vVRd yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using g1kx;
using TextRendering;
using J1aX;
using Size2D = global::Geometry.Size2D;
using M1k1;
using M1kH;
using nIFf;
using pLxA;
using q1a2;
using wqp6;
using Y1ko;

namespace c17M
{
	/// <summary>
	/// The explicit Paragraphs property further down gives e1ao.x1ah the same list that the public
	/// Paragraphs property returns.
	/// </summary>
	public sealed class P17A : e1ao.x1ah, z1am.J1ad
	{
		/// <summary>
		/// Uses the same pattern source as G1Dq, but without Multiline, so ^ and $ match only at
		/// the ends of the whole input.
		/// </summary>
		public static readonly Regex w1DM = new Regex(lLQ0.ELQe.ULf1(375040));

		public static readonly Regex G1Dq = new Regex(lLQ0.ELQe.ULf1(375040), RegexOptions.Multiline);

		/// <summary>
		/// o173 uses this to find spans that get wrapped in link delimiters before K17G parses
		/// them.
		/// </summary>
		private static readonly Regex bareLinkPattern = new Regex(lLQ0.ELQe.ULf1(375068));

		/// <summary>
		/// Singleline lets '.' match newlines, so a plain chunk read by ReadPlainText can cover
		/// several lines.
		/// </summary>
		private static readonly Regex plainTextPattern = new Regex(lLQ0.ELQe.ULf1(375268), RegexOptions.Singleline);

		private static readonly Regex textBeforeLinkPattern = new Regex(lLQ0.ELQe.ULf1(375302), RegexOptions.Singleline);

		/// <summary>
		/// Same pattern source as the regex that ReadLinkText builds on each call, but this one has
		/// no Singleline option.
		/// </summary>
		public static readonly Regex r1DH = new Regex(lLQ0.ELQe.ULf1(374954));

		/// <summary>
		/// n17a uses this; each match is rewritten with its own value.
		/// </summary>
		public static readonly Regex t1DT = new Regex(lLQ0.ELQe.ULf1(375336));

		/// <summary>
		/// Owned list. The constructor fills it with ToList, so later changes to the source
		/// sequence do not reach it, but the paragraph objects themselves are shared.
		/// </summary>
		private List<V1k9> paragraphs;

		private P17A(params V1k9[] paragraphs) : this((IEnumerable<V1k9>)paragraphs)
		{
		}

		/// <summary>
		/// Projects each link inline through U1kN; RemoveLinks passes these objects back to n17F.
		/// </summary>
		public IEnumerable<object> Links
		{
			get
			{
				return from link in F178()
				select link.U1kN();
			}
		}

		public IEnumerable<e1az> F178()
		{
			return from par in Paragraphs
				from link in par.i1k3()
				select link;
		}

		/// <summary>
		/// Shifts each paragraph's positions by the total Length of the paragraphs before it. With
		/// a first paragraph of length 5, a position at 2 in the second paragraph is yielded as
		/// position + 5.
		/// </summary>
		public IEnumerable<A1ky> t172()
		{
			int offset = 0;
			foreach (V1k9 paragraph in Paragraphs)
			{
				foreach (A1ky position in paragraph.n1kE())
				{
					yield return position + offset;
				}
				offset += paragraph.Length;
			}
		}

		public bool s17q()
		{
			return Links.Any();
		}

		/// <summary>
		/// True only for non-empty content that has no links and exactly one paragraph.
		/// </summary>
		public bool j17L()
		{
			if (IsEmpty() || s17q())
			{
				return false;
			}
			return Paragraphs.Count == 1;
		}

		/// <summary>
		/// Stops at the first paragraph whose a1kT returns true, so each call handles at most one
		/// paragraph.
		/// </summary>
		public void n17F(object link)
		{
			foreach (V1k9 paragraph in Paragraphs)
			{
				if (paragraph.a1kT(link))
				{
					break;
				}
			}
		}

		/// <summary>
		/// ToList takes a snapshot first, because Links reads the paragraphs' inlines lazily and
		/// removing links changes them during the loop.
		/// </summary>
		private void RemoveLinks()
		{
			foreach (object link in Links.ToList())
			{
				n17F(link);
			}
		}

		/// <summary>
		/// Removes the links from a clone made by t170, so this instance keeps its links.
		/// </summary>
		public P17A M179()
		{
			P17A copy = t170();
			copy.RemoveLinks();
			return copy;
		}

		IEnumerable<e1af.C1aQ> e1ao.x1ah.Paragraphs
		{
			get
			{
				return Paragraphs;
			}
		}

		public List<V1k9> Paragraphs
		{
			get
			{
				return paragraphs;
			}
			private set
			{
				paragraphs = value;
			}
		}

		/// <summary>
		/// First() throws InvalidOperationException when there are no paragraphs; w1DN does the
		/// same through Last().
		/// </summary>
		public V1k9 F1Dr()
		{
			return Paragraphs.First();
		}

		public V1k9 w1DN()
		{
			return Paragraphs.Last();
		}

		/// <summary>
		/// The run style the Text setter, P17X and GetHashCode build on, taken from the first
		/// paragraph.
		/// </summary>
		public g1kh oL56()
		{
			return F1Dr().oL56();
		}

		/// <summary>
		/// Reads QL4O of the last paragraph, the same member that b17Z extends and w177 clears.
		/// </summary>
		public g1kh v1DV()
		{
			return w1DN().QL4O();
		}

		public P17A(IEnumerable<V1k9> paragraphs)
		{
			Paragraphs = paragraphs.ToList();
		}

		/// <summary>
		/// Applies the style to every paragraph and always returns true.
		/// </summary>
		public bool w17H(global::Contracts.ITypefaceSource style)
		{
			foreach (V1k9 paragraph in Paragraphs)
			{
				paragraph.mLea(style);
			}
			return true;
		}

		/// <summary>
		/// Line endings are normalized before splitting on '\n', so "a\r\nb" becomes two
		/// paragraphs, "a" and "b". b17Z(false) then restores the separator on the paragraphs it
		/// visits.
		/// </summary>
		public static P17A g17T(object text, global::Contracts.ITypefaceSource style = null)
		{
			P17A result = new P17A(EVXj.StringExtensions.NormalizeNewLines(text).Split('\n').Select((string line) => new V1k9(line, style)));
			result.b17Z(false);
			return result;
		}

		public static P17A N17j(params q1aW[] inlines)
		{
			return M17b(inlines, false);
		}

		/// <summary>
		/// Without keepParagraphFormat, all inlines go into one unstyled paragraph. With it,
		/// alignment, line spacing and list info are copied from the first inline's paragraph;
		/// First() throws on an empty sequence.
		/// </summary>
		public static P17A M17b(IEnumerable<q1aW> inlines, bool keepParagraphFormat = false)
		{
			if (!keepParagraphFormat)
			{
				return new P17A(new V1k9(inlines, (global::Contracts.ITypefaceSource)null));
			}
			List<q1aW> source = inlines.ToList();
			V1k9 p = source.First().Paragraph;
			V1k9 paragraph;
			if (p != null)
			{
				paragraph = new V1k9(source, p.HorizontalAlignment, p.LineSpacing, p.ListInfo);
			}
			else
			{
				paragraph = new V1k9(source, (global::Contracts.ITypefaceSource)null);
			}
			return new P17A(paragraph);
		}

		/// <summary>
		/// Each argument is escaped before formatting, and h17Y undoes the same three replacements
		/// when ReadLinkText or ReadHighlightedText read the text back.
		/// </summary>
		public static string q17i(object format, params string[] args)
		{
			object[] escaped = args.Select((string arg) => (object)EscapeFormatArgument(arg)).ToArray();
			return string.Format((string)format, escaped);
		}

		private static string EscapeFormatArgument(object text)
		{
			return ((string)text).Replace(lLQ0.ELQe.ULf1(31118), lLQ0.ELQe.ULf1(328250)).Replace(lLQ0.ELQe.ULf1(82650), lLQ0.ELQe.ULf1(328264)).Replace(lLQ0.ELQe.ULf1(82664), lLQ0.ELQe.ULf1(328276));
		}

		public static string h17Y(object text)
		{
			return ((string)text).Replace(lLQ0.ELQe.ULf1(328264), lLQ0.ELQe.ULf1(82650)).Replace(lLQ0.ELQe.ULf1(328276), lLQ0.ELQe.ULf1(82664)).Replace(lLQ0.ELQe.ULf1(328250), lLQ0.ELQe.ULf1(31118));
		}

		/// <summary>
		/// Wraps each bare-link match in the delimiters that K17G reads, and skips matches that
		/// already contain K17G's target separator. When a match starts and ends with the two
		/// checked strings, one character is trimmed from each end before wrapping. item.Index is
		/// passed so ReplaceFirst works on that occurrence.
		/// </summary>
		public static P17A o173(object text, Dictionary<KIFQ, string> links, object textStyle, object linkStyle)
		{
			foreach (Match item in eVaz.mVap.JVRQ(bareLinkPattern.Matches((string)text).Cast<Match>()))
			{
				string value = item.Value;
				if (value.Contains(lLQ0.ELQe.ULf1(82678)))
				{
					continue;
				}
				if (value.StartsWith(lLQ0.ELQe.ULf1(52480)) && value.EndsWith(lLQ0.ELQe.ULf1(21124)))
				{
					value = value.Substring(1, value.Length - 2);
				}
				text = EVXj.StringExtensions.ReplaceFirst(text, value, lLQ0.ELQe.ULf1(142850) + value + lLQ0.ELQe.ULf1(142860), item.Index);
			}
			return K17G(text, links, textStyle, linkStyle);
		}

		/// <summary>
		/// Each link's key is KIFQ(offset, link length), where the offset is the total length of
		/// the runs added before it. For "see " followed by link "docs", the key is KIFQ(4,
		/// link.Length). The loop ends when both reads return empty; a failed link read leaves the
		/// position unchanged because a failed Match has length 0.
		/// </summary>
		public static P17A K17G(object text, Dictionary<KIFQ, string> links, object textStyle, object linkStyle)
		{
			List<q1aW> list = new List<q1aW>();
			int position = 0;
			string plainText;
			string linkText;
			do
			{
				plainText = ReadTextBeforeLink(text, position, out position);
				if (plainText.Length > 0)
				{
					list.Add(CreateRun(plainText, textStyle));
				}
				linkText = ReadLinkText(text, position, out position);
				if (linkText.Length <= 0)
				{
					continue;
				}
				string displayText = linkText;
				string target = linkText;
				// The text before the separator becomes the target. The display text starts two
				// characters after the separator's index, so those two characters are dropped.
				if (linkText.Contains(lLQ0.ELQe.ULf1(82678)))
				{
					int separatorIndex = linkText.IndexOf(lLQ0.ELQe.ULf1(82678), StringComparison.Ordinal);
					target = linkText.Substring(0, separatorIndex);
					displayText = linkText.Substring(separatorIndex + 2);
				}
				e1az link = CreateLink(displayText, linkStyle);
				links[new KIFQ(list.Sum((q1aW run) => run.Length), link.Length)] = NormalizeLinkTarget(target);
				list.Add(link);
			}
			while (plainText.Length != 0 || linkText.Length != 0);
			return M17b(list, false);
		}

		/// <summary>
		/// Same loop as K17G, but the whole link text is used both as the display text and as the
		/// target.
		/// </summary>
		public static P17A w17E(object text, Dictionary<KIFQ, string> links, object textStyle, object linkStyle)
		{
			List<q1aW> list = new List<q1aW>();
			int position = 0;
			string plainText;
			string linkText;
			do
			{
				plainText = ReadTextBeforeLink(text, position, out position);
				if (plainText.Length > 0)
				{
					list.Add(CreateRun(plainText, textStyle));
				}
				linkText = ReadLinkText(text, position, out position);
				if (linkText.Length <= 0)
				{
					continue;
				}
				e1az link = CreateLink(linkText, linkStyle);
				links[new KIFQ(list.Sum((q1aW run) => run.Length), link.Length)] = NormalizeLinkTarget(linkText);
				list.Add(link);
			}
			while (plainText.Length != 0 || linkText.Length != 0);
			return M17b(list, false);
		}

		/// <summary>
		/// One run with the theme typeface and size, character spacing 0.1, and a colour chosen by
		/// enabled.
		/// </summary>
		public static P17A f17w(object text, bool enabled = true)
		{
			List<q1aW> list = new List<q1aW>();
			list.Add(new g1kh((string)text, null)
			{
				Typeface = B12G.C123.v128().cUYj().HAQ1(),
				Color = (enabled ? gUig.yUir.zUBD().IxTreeNodeTextColor : gUig.yUir.zUBD().DisabledTextColor),
				Size = B12G.C123.v128().DUYg(),
				CharacterSpacing = 0.1
			});
			return M17b(list, false);
		}

		/// <summary>
		/// Highlighted chunks always use the oL87 colour, even when enabled is false; plain chunks
		/// follow enabled.
		/// </summary>
		public static P17A U17t(object text, bool enabled = true)
		{
			List<q1aW> list = new List<q1aW>();
			int position = 0;
			string plainText;
			string highlightedText;
			do
			{
				plainText = ReadPlainText(text, position, out position);
				if (plainText.Length > 0)
				{
					list.Add(new g1kh(plainText, null)
					{
						Typeface = B12G.C123.v128().TUYB().HAQ1(),
						Color = (enabled ? gUig.yUir.zUBD().IxTreeNodeTextColor : gUig.yUir.zUBD().DisabledTextColor),
						Size = B12G.C123.v128().DUYg()
					});
				}
				highlightedText = ReadHighlightedText(text, position, out position);
				if (highlightedText.Length > 0)
				{
					list.Add(new g1kh(highlightedText, null)
					{
						Typeface = B12G.C123.v128().TUYB().HAQ1(),
						Color = gUig.yUir.zUBD().oL87(),
						Size = B12G.C123.v128().DUYg()
					});
				}
			}
			while (plainText.Length != 0 || highlightedText.Length != 0);
			return M17b(list, false);
		}

		/// <summary>
		/// On a match, end moves past the whole match even though only one named group is returned.
		/// With no match, the rest of the string is returned and end is set to its length.
		/// </summary>
		private static string ReadPlainText(object text, int start, out int end)
		{
			Match match = plainTextPattern.Match((string)text, start);
			if (!match.Success)
			{
				end = ((string)text).Length;
				return ((string)text).Substring(start, ((string)text).Length - start);
			}
			end = start + match.Length;
			return match.Groups[lLQ0.ELQe.ULf1(79990)].Value;
		}

		/// <summary>
		/// Builds the regex on every call. A failed match has Length 0, so end equals start and an
		/// empty string is returned.
		/// </summary>
		private static string ReadHighlightedText(object text, int start, out int end)
		{
			Match match = new Regex(lLQ0.ELQe.ULf1(374908), RegexOptions.Singleline).Match((string)text, start);
			end = start + match.Length;
			if (!match.Success)
			{
				return "";
			}
			return h17Y(match.Groups[lLQ0.ELQe.ULf1(327638)].Value);
		}

		private static e1az CreateLink(object text, object style)
		{
			return new e1az(eVaz.mVap.yVDZ(CreateRun(text, style)), e1az.U1kV, null);
		}

		/// <summary>
		/// Adds a prefix only when the target starts with the checked string; other targets are
		/// returned unchanged.
		/// </summary>
		private static string NormalizeLinkTarget(object target)
		{
			if (!((string)target).StartsWith(lLQ0.ELQe.ULf1(374944)))
			{
				return (string)target;
			}
			return lLQ0.ELQe.ULf1(208590) + (string)target;
		}

		private static g1kh CreateRun(object text, object style)
		{
			return new g1kh((string)text, (global::Contracts.ITypefaceSource)style);
		}

		private static string ReadTextBeforeLink(object text, int start, out int end)
		{
			Match match = textBeforeLinkPattern.Match((string)text, start);
			if (!match.Success)
			{
				end = ((string)text).Length;
				return ((string)text).Substring(start, ((string)text).Length - start);
			}
			end = start + match.Length;
			return match.Groups[lLQ0.ELQe.ULf1(79990)].Value;
		}

		private static string ReadLinkText(object text, int start, out int end)
		{
			Match match = new Regex(lLQ0.ELQe.ULf1(374954), RegexOptions.Singleline).Match((string)text, start);
			end = start + match.Length;
			if (!match.Success)
			{
				return "";
			}
			return h17Y(match.Groups[lLQ0.ELQe.ULf1(327638)].Value);
		}

		/// <summary>
		/// Two nulls are equal; otherwise the check goes to R17n with flag false.
		/// </summary>
		public static bool operator ==(P17A left, P17A right)
		{
			if ((object)left != null)
			{
				return left.R17n(right, false);
			}
			return (object)right == null;
		}

		public static bool operator !=(P17A left, P17A right)
		{
			return !(left == right);
		}

		public override bool Equals(object obj)
		{
			return R17n(obj as P17A, false);
		}

		/// <summary>
		/// Paragraph counts must match, and each pair must pass f1kj with the given flag.
		/// </summary>
		public bool R17n(P17A other, bool flag = false)
		{
			if ((object)other == null || Paragraphs.Count != other.Paragraphs.Count)
			{
				return false;
			}
			for (int i = 0; i < Paragraphs.Count; i++)
			{
				if (!Paragraphs[i].f1kj(other.Paragraphs[i], flag))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Starts from oL56's hash and XORs in the hash of every YL5R run after the first. Content
		/// with no paragraphs throws through First().
		/// </summary>
		public override int GetHashCode()
		{
			return YL5R().Skip(1).Aggregate(oL56().GetHashCode(), (int x, g1kh y) => x ^ y.GetHashCode());
		}

		/// <summary>
		/// Builds per-paragraph formatting and inline lists, trimming the trailing ';' and ' ' from
		/// each. The result is prefixed with Text, whose line breaks are escaped.
		/// </summary>
		public override string ToString()
		{
			string text = lLQ0.ELQe.ULf1(44724);
			foreach (V1k9 paragraph in Paragraphs)
			{
				text += string.Format(lLQ0.ELQe.ULf1(374990), paragraph.HorizontalAlignment, paragraph.LineSpacing, paragraph.ListInfo);
				foreach (q1aW inline in paragraph.Inlines)
				{
					text = text + inline?.ToString() + lLQ0.ELQe.ULf1(312588);
				}
				text = text.TrimEnd(';', ' ') + lLQ0.ELQe.ULf1(375022);
			}
			text = text.TrimEnd(' ', '[', '\n');
			return lLQ0.ELQe.ULf1(37130) + EVXj.StringExtensions.EscapeLineBreaks(Text) + lLQ0.ELQe.ULf1(375032) + text;
		}

		/// <summary>
		/// Flattens runs in paragraph order. Every offset-based edit counts characters in this
		/// order.
		/// </summary>
		public IEnumerable<g1kh> YL5R()
		{
			return from par in Paragraphs
				from run in par.YL5R()
				select run;
		}

		/// <summary>
		/// M17l calls this after every edit.
		/// </summary>
		public void j17e()
		{
			foreach (V1k9 paragraph in Paragraphs)
			{
				paragraph.tL4s();
			}
		}

		public P17A t170()
		{
			return new P17A(Paragraphs.Select((V1k9 par) => (V1k9)par.Clone()));
		}

		public P17A W17W(bool toUpper)
		{
			return new P17A(Paragraphs.Select((V1k9 par) => (V1k9)par.mL4q(toUpper)));
		}

		public string Text
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder();
				foreach (V1k9 paragraph in Paragraphs)
				{
					paragraph.NL4F(stringBuilder);
				}
				return stringBuilder.ToString();
			}
			// oL56 must be read before Paragraphs is replaced, because it reads the current first
			// paragraph. Each new line paragraph takes that run as its style source.
			set
			{
				g1kh firstRun = oL56();
				Paragraphs = EVXj.StringExtensions.NormalizeNewLines(value).Split('\n').Select((string line) => new V1k9(line, firstRun)).ToList();
				b17Z(false);
			}
		}

		/// <summary>
		/// When normalize is true, line breaks in Text are replaced before the content is rebuilt
		/// through g17T with the first run's style.
		/// </summary>
		public P17A P17X(bool normalize = true)
		{
			string text;
			if (!normalize)
			{
				text = Text;
			}
			else
			{
				text = EVXj.StringExtensions.ReplaceNewLines(Text, lLQ0.ELQe.ULf1(3272));
			}
			return g17T(text, oL56());
		}

		/// <summary>
		/// Appends a separator string to QL4O's text on each paragraph that vVRd yields after its
		/// first. When padLinks is set and a paragraph ends in a link, an empty run styled from
		/// that link is attached first through R1aS.
		/// </summary>
		public void b17Z(bool padLinks = false)
		{
			foreach (V1k9 item in eVaz.mVap.vVRd(Paragraphs).Skip(1))
			{
				if (padLinks)
				{
					e1az link = item.Inlines.Last() as e1az;
					if (link != null)
					{
						List<q1aW> inlines = item.Inlines;
						g1kh emptyRun = new g1kh("", link.QL4O());
						emptyRun.R1aS(item);
						inlines.Add(emptyRun);
					}
				}
				g1kh lastRun = item.QL4O();
				lastRun.Text = lastRun.Text + lLQ0.ELQe.ULf1(2700);
			}
		}

		/// <summary>
		/// Removes trailing '\n' characters, after normalizing line endings, from the same runs
		/// that b17Z extends.
		/// </summary>
		public void y17S()
		{
			foreach (V1k9 item in eVaz.mVap.vVRd(Paragraphs).Skip(1))
			{
				item.QL4O().Text = EVXj.StringExtensions.NormalizeNewLines(item.QL4O().Text).TrimEnd('\n');
			}
		}

		public int Length
		{
			get
			{
				return Paragraphs.Sum((V1k9 par) => par.Length);
			}
		}

		public bool IsEmpty()
		{
			return Paragraphs.All((V1k9 par) => par.IsEmpty());
		}

		public int g1DO()
		{
			return Paragraphs.Count;
		}

		/// <summary>
		/// Finds the run's index in YL5R and returns the element after it, enumerating YL5R twice.
		/// </summary>
		private g1kh NextRun(g1kh run)
		{
			return eVaz.mVap.yVRs(YL5R(), eVaz.mVap.UVR3(YL5R(), run) + 1);
		}

		/// <summary>
		/// The search resumes after the inserted text, so Replace("a","aa") on "a" ends at
		/// startIndex 2 instead of looping. Text is recomputed each pass because M17l changes the
		/// runs.
		/// </summary>
		public void Replace(string oldValue, string newValue)
		{
			if (string.IsNullOrEmpty(oldValue))
			{
				return;
			}
			int startIndex = 0;
			int index;
			while ((index = Text.IndexOf(oldValue, startIndex, StringComparison.Ordinal)) >= 0)
			{
				M17l(index, oldValue.Length, newValue);
				startIndex = index + newValue.Length;
			}
		}

		/// <summary>
		/// Moves every inline of the later paragraphs into the first one, reparenting each through
		/// R1aS, and then drops the emptied paragraph. ToList is needed because paragraphs are
		/// removed during the loop.
		/// </summary>
		public P17A R17K()
		{
			P17A copy = t170();
			copy.y17S();
			V1k9 firstPar = copy.F1Dr();
			foreach (V1k9 paragraph in copy.Paragraphs.Skip(1).ToList())
			{
				paragraph.Inlines.ForEach(delegate(q1aW inline)
				{
					inline.R1aS(firstPar);
					firstPar.Inlines.Add(inline);
				});
				eVaz.mVap.FVDY(copy.Paragraphs, paragraph);
			}
			return copy;
		}

		/// <summary>
		/// Finds the first run whose running end is past start. remaining is how many characters to
		/// delete beyond that run; a negative value means the deletion ends inside it. Runs "abc"
		/// and "def" with start 1 and length 3 give offset 1, run "a", remaining 1. The next run
		/// then becomes "ef", and the replacement is inserted at offset 1.
		/// </summary>
		public void M17l(int start, int length, string replacement)
		{
			int position = 0;
			g1kh run = null;
			int remaining = 0;
			int offset = 0;
			foreach (g1kh item in YL5R())
			{
				position += item.Length;
				if (position <= start)
				{
					continue;
				}
				run = item;
				remaining = length - (position - start);
				offset = start - (position - item.Length);
				run.Text = run.Text.Substring(0, offset) + ((remaining < 0) ? run.Text.Substring(run.Length + remaining) : "");
				break;
			}
			while (remaining > 0)
			{
				g1kh next = NextRun(run);
				// A fully covered run is removed from its own paragraph's inlines, so a deletion
				// can reach into later paragraphs.
				if (remaining >= next.Length)
				{
					remaining -= next.Length;
					eVaz.mVap.FVDY(next.C1aZ().Inlines, next);
					continue;
				}
				next.Text = next.Text.Substring(remaining);
				remaining = 0;
			}
			run.Text = run.Text.Insert(offset, replacement);
			j17e();
		}

		/// <summary>
		/// Match offsets come from Text before any edit. Since each replacement is the matched
		/// value, lengths stay the same and later offsets remain valid. Changes this instance and
		/// returns it.
		/// </summary>
		public P17A n17a()
		{
			foreach (Match match in t1DT.Matches(Text))
			{
				M17l(match.Index, match.Length, match.Value);
			}
			return this;
		}

		public void G17k(OqpR options, ALxO context)
		{
			foreach (g1kh item in YL5R())
			{
				item.Text = XqWo.IqWh.lqWZ(item.Text, options, context);
			}
		}

		/// <summary>
		/// length is clamped to the end; for example, Length 10, start 7, length 5 gives 3. The cut
		/// is made on a t170 copy, so this instance is unchanged.
		/// </summary>
		public P17A w177(int start, int length)
		{
			if (start < Length)
			{
				length = Math.Min(Length - start, length);
				A1aJ editor = new A1aJ(t170());
				editor.GL4A(start);
				editor.TL4M(editor.Length - length);
				return new P17A(editor.Paragraphs);
			}
			// When start is at or beyond the end, the result keeps the last paragraph's
			// formatting: only its final inline is kept, and QL4O's text is cleared.
			V1k9 lastParagraph = (V1k9)w1DN().Clone();
			while (lastParagraph.Inlines.Count > 1)
			{
				lastParagraph.Inlines.RemoveAt(0);
			}
			lastParagraph.QL4O().Text = "";
			return new P17A(lastParagraph);
		}

		public P17A d17D(long start, long length)
		{
			return w177((int)start, (int)length);
		}

		public void g17C(bool value)
		{
			foreach (g1kh item in YL5R())
			{
				item.r1k0(value);
			}
		}

		/// <summary>
		/// Links are dropped unless the Links capability is present. Each style property whose
		/// capability is present is set to null before w17H applies the style to every paragraph.
		/// </summary>
		public void C17R(Capabilities capabilities, iO8F.FilledTextStyle style)
		{
			if (!StyleSupport.CapabilityExtensions.Links(capabilities))
			{
				RemoveLinks();
			}
			if (StyleSupport.CapabilityExtensions.FontFamily(capabilities))
			{
				style[PName.FONT_NAME] = null;
				style[PName.FONT_WEIGHT] = null;
				style[PName.FONT_STYLE] = null;
				style[PName.FONT_STRETCH] = null;
			}
			if (StyleSupport.CapabilityExtensions.FontSize(capabilities))
			{
				style[PName.FONT_SIZE] = null;
			}
			if (StyleSupport.CapabilityExtensions.Bold(capabilities))
			{
				style[PName.BOLD] = null;
			}
			if (StyleSupport.CapabilityExtensions.Italic(capabilities))
			{
				style[PName.ITALIC] = null;
			}
			if (StyleSupport.CapabilityExtensions.Underline(capabilities))
			{
				style[PName.UNDERLINE] = null;
			}
			if (StyleSupport.CapabilityExtensions.Strikethrough(capabilities))
			{
				style[PName.STRIKETHROUGH] = null;
			}
			if (StyleSupport.CapabilityExtensions.TextBaseline(capabilities))
			{
				style[PName.TEXT_BASELINE] = null;
			}
			if (StyleSupport.CapabilityExtensions.FontFill(capabilities))
			{
				style[PName.FORE_GROUND_FILL] = null;
			}
			if (StyleSupport.CapabilityExtensions.HasAllHorizontalAlign(capabilities))
			{
				style[PName.HORIZONTAL_ALIGNMENT] = null;
			}
			if (StyleSupport.CapabilityExtensions.LineSpacing(capabilities))
			{
				style[PName.LINE_SPACING] = null;
			}
			if (StyleSupport.CapabilityExtensions.BulletedList(capabilities))
			{
				style[PName.BULLETED_LIST] = null;
			}
			if (StyleSupport.CapabilityExtensions.LetterCase(capabilities))
			{
				style[PName.LETTER_CASE] = null;
			}
			w17H(style);
		}

		/// <summary>
		/// Each layout call builds a new renderer through g12o with the given options.
		/// </summary>
		public TextRendererBase.LayoutResult w176(double width, LineHeightOptions options)
		{
			return B12G.C123.g12o(this, options).Layout(width, true);
		}

		public Size2D y17P(double width, LineHeightOptions options)
		{
			return B12G.C123.g12o(this, options).MeasureSize(width, true);
		}

		public Size2D g175(LineHeightOptions options)
		{
			return B12G.C123.g12o(this, options).GetNaturalSize(true);
		}
	}
}
