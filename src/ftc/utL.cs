/*
 * Turns arbitrary strings into lowercase name tokens and escapes text, and renders rich-text
 * paragraphs into markup strings built from looked-up fragments. IgHS wraps dgH5, which runs a
 * fixed pipeline of regex and literal substitutions. lgHk and qgHm walk paragraphs in order and
 * share a list-depth counter that WriteListLevel and CloseListLevels keep in step with each
 * paragraph's indent level. Run text passes through qgHJ or GgHd, and both end in EncodeText.
 * Style dictionaries from wtR.HtY are flattened by JoinProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace ftc
  {
  public static class utL
    {
    /// <summary>
    /// Checked by IgHS against the already-cleaned result; when it fails to match, a fixed prefix
    /// is prepended.
    /// </summary>
    static readonly Regex validStartRegex = new Regex(fraD.xraI.qESJ(321476), RegexOptions.IgnoreCase);
    static readonly Regex invalidCharsRegex = new Regex(fraD.xraI.qESJ(321494),
        RegexOptions.IgnoreCase);
    /// <summary>
    /// Each key is the replacement text and each value is the pattern it replaces, so the entries
    /// apply in the order dgH5 enumerates them.
    /// </summary>
    static readonly Dictionary<string, Regex> replacements =
      new Dictionary<string, Regex>
          {
            { fraD.xraI.qESJ(281348), new Regex(fraD.xraI.qESJ(321520)) },
            { fraD.xraI.qESJ(33154), new Regex(fraD.xraI.qESJ(321538)) },
            { fraD.xraI.qESJ(321556), new Regex(fraD.xraI.qESJ(321562)) },
            { fraD.xraI.qESJ(321578), new Regex(fraD.xraI.qESJ(321584)) },
            { fraD.xraI.qESJ(321600), new Regex(fraD.xraI.qESJ(321606)) },
            { fraD.xraI.qESJ(271042), new Regex(fraD.xraI.qESJ(321622)) },
            { fraD.xraI.qESJ(321638), new Regex(fraD.xraI.qESJ(321644)) },
            { fraD.xraI.qESJ(223656), new Regex(fraD.xraI.qESJ(321662)) },
            { fraD.xraI.qESJ(321680), new Regex(fraD.xraI.qESJ(321686)) },
            { fraD.xraI.qESJ(271024), new Regex(fraD.xraI.qESJ(321702)) },
            { fraD.xraI.qESJ(31706), new Regex(fraD.xraI.qESJ(321718)) },
            { fraD.xraI.qESJ(80446), new Regex(fraD.xraI.qESJ(321730)) },
            { fraD.xraI.qESJ(49976), new Regex(fraD.xraI.qESJ(321742)) },
            { fraD.xraI.qESJ(74370), new Regex(fraD.xraI.qESJ(321752)) },
          };
    /// <summary>
    /// A match here short-circuits dgH5 before any other substitution.
    /// </summary>
    private static readonly Regex reservedNameRegex = new Regex(
        fraD.xraI.qESJ(321762),
        RegexOptions.IgnoreCase);
    /// <summary>
    /// Runs dgH5 first, so the start check sees the cleaned, lowercased token.
    /// </summary>
    public static string IgHS(object a)
      {
      string b = dgH5(a);
      if (validStartRegex.IsMatch(b))
        return b;
      else
        return fraD.xraI.qESJ(68370) + b;
      }

    /// <summary>
    /// The argument must be a string: the casts throw on other types, and Regex.IsMatch throws
    /// ArgumentNullException on null.
    /// </summary>
    public static string dgH5(object a)
      {
      // Reserved names get only the prefix and keep their original case, because this return skips
      // the lowercasing at the end.
      if (reservedNameRegex.IsMatch((string)a))
        return fraD.xraI.qESJ(68370) + (string)a;
      foreach (var e in replacements)
        a = e.Value.Replace((string)a, e.Key);

      // f is the candidate result; the fallback below ignores f and works from a, the text before
      // this invalid-character pass.
      string f = invalidCharsRegex.Replace((string)a, fraD.xraI.qESJ(68370));
      // The candidate is kept only when underscores make up less than half of it. For example, 4
      // underscores in 10 characters gives 4 < 5, so f is kept, while 5 gives 5 < 5, which is
      // false. An empty f gives 0 < 0 and also falls through.
      if (FHt.jHD.Count<char>(f.ToCharArray(), ch => ch == '_') < f.Length / 2)
        return f.ToLowerInvariant();
      // The set of invalid file-name characters depends on the platform, so this fallback can give
      // different tokens on different systems.
      var b = Path.GetInvalidFileNameChars();
      for (int c = 0; c < b.Length; c++)
        {
        char d = b[c];
        a = ((string)a).Replace(d, '_');
        }
      // Each listed substring is replaced with the same looked-up text used for invalid
      // characters, one after another in this order.
      a = ((string)a).Replace(fraD.xraI.qESJ(53272), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(22070), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(3272), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(92696), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(1512), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(34416), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(320296), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(19288), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(260634), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(32078), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(204158), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(320302), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(45554), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(46354), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(210470), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(79654), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(81492), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(105606), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(320308), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(45608), fraD.xraI.qESJ(68370))
          .Replace(fraD.xraI.qESJ(45786), fraD.xraI.qESJ(68370));
      return ((string)a).ToLowerInvariant();
      }

    public static string agHy(this object a)
      {
      // The chained replacements run left to right, so later ones also see text produced by
      // earlier ones.
      return hUM.aUs.v2q6(a).Replace(fraD.xraI.qESJ(32078), fraD.xraI.qESJ(320314)).Replace(fraD.xraI.qESJ(83178), fraD.xraI.qESJ(320328)).Replace(fraD.xraI.qESJ(83192), fraD.xraI.qESJ(320340)).Replace(fraD.xraI.qESJ(37912), fraD.xraI.qESJ(320352)).Replace(fraD.xraI.qESJ(32714), fraD.xraI.qESJ(320368)).Replace(fraD.xraI.qESJ(2700), fraD.xraI.qESJ(318922)).Replace(fraD.xraI.qESJ(320384), fraD.xraI.qESJ(318922));
      }

    /// <summary>
    /// b is passed to EncodeText and decides whether a leading match gets the special handling
    /// there.
    /// </summary>
    public static string qgHJ(this object a, bool b = true)
      {
      return EncodeText(agHy(a), b);
      }
    private static string EncodeText(this object a, bool b)
      {
      // Only a string that starts with the looked-up text is rewritten through hUM.aUs.E2qD,
      // called with a final argument of 0.
      if (b)
        if (((string)a).StartsWith(fraD.xraI.qESJ(3272)))
          a = hUM.aUs.E2qD(a, fraD.xraI.qESJ(3272), fraD.xraI.qESJ(320390), 0);
      return ((string)a).Replace(fraD.xraI.qESJ(90136), fraD.xraI.qESJ(320406)).Replace(fraD.xraI.qESJ(90136), fraD.xraI.qESJ(320406));
      }
    public static string GgHd(object a, bool b = true)
      {
      // Unlike qgHJ, this skips hUM.aUs.v2q6 and applies a longer substitution chain, including
      // one that deletes its match, before EncodeText.
      return EncodeText(((string)a)
          .Replace(fraD.xraI.qESJ(29814), fraD.xraI.qESJ(220564))
          .Replace(fraD.xraI.qESJ(32078), fraD.xraI.qESJ(320314)).Replace(fraD.xraI.qESJ(83178), fraD.xraI.qESJ(320328)).Replace(fraD.xraI.qESJ(83192), fraD.xraI.qESJ(320340)).Replace(fraD.xraI.qESJ(37912), fraD.xraI.qESJ(320352)).Replace(fraD.xraI.qESJ(44960), fraD.xraI.qESJ(318922)).Replace(fraD.xraI.qESJ(2700), fraD.xraI.qESJ(318922)).Replace(fraD.xraI.qESJ(7580), "").Replace(fraD.xraI.qESJ(320296), fraD.xraI.qESJ(320424)).Replace(fraD.xraI.qESJ(32714), fraD.xraI.qESJ(320368)).Replace(fraD.xraI.qESJ(320438), fraD.xraI.qESJ(320444)).Replace(fraD.xraI.qESJ(320464), fraD.xraI.qESJ(320470)).Replace(fraD.xraI.qESJ(320490), fraD.xraI.qESJ(320496)).Replace(fraD.xraI.qESJ(320516), fraD.xraI.qESJ(320522)).Replace(fraD.xraI.qESJ(320542), fraD.xraI.qESJ(320548)).Replace(fraD.xraI.qESJ(320568), fraD.xraI.qESJ(320574)).Replace(fraD.xraI.qESJ(320594), fraD.xraI.qESJ(320600)).Replace(fraD.xraI.qESJ(320620), fraD.xraI.qESJ(320626)).Replace(fraD.xraI.qESJ(320646), fraD.xraI.qESJ(320652)).Replace(fraD.xraI.qESJ(320384), fraD.xraI.qESJ(320672)).Replace(fraD.xraI.qESJ(320692), fraD.xraI.qESJ(320698)).Replace(fraD.xraI.qESJ(320718), fraD.xraI.qESJ(320724)).Replace(fraD.xraI.qESJ(320744), fraD.xraI.qESJ(320750)).Replace(fraD.xraI.qESJ(320770), fraD.xraI.qESJ(320776)).Replace(fraD.xraI.qESJ(320796), fraD.xraI.qESJ(320802)).Replace(fraD.xraI.qESJ(320822), fraD.xraI.qESJ(320828)).Replace(fraD.xraI.qESJ(320848), fraD.xraI.qESJ(320854)).Replace(fraD.xraI.qESJ(320874), fraD.xraI.qESJ(320880)).Replace(fraD.xraI.qESJ(320900), fraD.xraI.qESJ(320906)).Replace(fraD.xraI.qESJ(320926), fraD.xraI.qESJ(320932)).Replace(fraD.xraI.qESJ(320952), fraD.xraI.qESJ(320958)).Replace(fraD.xraI.qESJ(320978), fraD.xraI.qESJ(320984)).Replace(fraD.xraI.qESJ(321004), fraD.xraI.qESJ(321010)).Replace(fraD.xraI.qESJ(321030), fraD.xraI.qESJ(321036)).Replace(fraD.xraI.qESJ(321056), fraD.xraI.qESJ(321062)).Replace(fraD.xraI.qESJ(321082), fraD.xraI.qESJ(321088)).Replace(fraD.xraI.qESJ(321108), fraD.xraI.qESJ(321114)).Replace(fraD.xraI.qESJ(321134), fraD.xraI.qESJ(321140)).Replace(fraD.xraI.qESJ(321160), fraD.xraI.qESJ(321166)).Replace(fraD.xraI.qESJ(321186), fraD.xraI.qESJ(321192)), b);
      }

    /// <summary>
    /// c is the base style, d chooses between hUM.aUs.OgVL output and a fixed opening for links,
    /// and e chooses GgHd over qgHJ for run text. The steps below work on the object that Tq1O
    /// returns.
    /// </summary>
    public static string lgHk(this object a, object b, Quaratia.Model.Style.ObjectStyle c = null, bool d = false, bool e = false)
      {
      a = ((P5x.t5b)a).Tq1O();
      ((P5x.t5b)a).oq1Y();

      // Paragraph font sizes are written out only when inline sizes are mixed or when no base
      // style is given.
      bool setFontSize = aFR.InlineExtensions.HasMixedSizes(a) || (object)c == null;

      var sb = new StringBuilder();
      int listDepth = 0;

      foreach (var paragraph in ((P5x.t5b)a).Paragraphs)
        {
        zalrevo.TextIndent listInfo = paragraph.ListInfo;
        WriteListLevel(ref listDepth, listInfo, sb);
        // An empty paragraph in a non-empty document gets placeholder text, so it still produces a
        // run.
        if (paragraph.IsEmpty() && !((P5x.t5b)a).IsEmpty())
          {
          paragraph.SFk9().Text = fraD.xraI.qESJ(2700);
          }
        var runFormat = new frrZ.JrrB(fraD.xraI.qESJ(321212), false);
        runFormat.ynnN(paragraph, c);
        if (setFontSize)
          {
          // A zero LineSpacing picks the A21n helper over the run sizes, and any other value picks
          // z21u.
          runFormat.FontSize = (paragraph.LineSpacing == 0 ? FHt.jHD.A21n<U5V.I5K, double>(paragraph.OFkl(), run => run.Size) : FHt.jHD.z21u<U5V.I5K, double>(paragraph.OFkl(), run => run.Size));
          }
        string style = GetRunStyle(runFormat, b, false);
        // Paragraphs inside a list open with the list-item fragment, whatever the style. Other
        // paragraphs take the styled opening when hUM.aUs.Y2qf accepts the style, and the plain
        // opening otherwise.
        if (listInfo.IndentLevel > 0)
          {
          sb.Append(fraD.xraI.qESJ(321248) + style + fraD.xraI.qESJ(321274));
          }
        else if (hUM.aUs.Y2qf(style))
          {
          sb.AppendFormat(fraD.xraI.qESJ(321282), (object)style);
          }
        else
          {
          sb.Append(fraD.xraI.qESJ(321316));
          }
        // first goes to the text encoders, so only the paragraph's first emitted run, including a
        // run inside a link, gets the leading-text handling in EncodeText.
        bool first = true;
        // PushStyle returns null when c is null, and using accepts a null resource.
        using (PushStyle(c, runFormat))
          {
          foreach (var inline in paragraph.Inlines)
            {
            if (inline.IsEmpty())
              continue;
            var run = inline as U5V.I5K;
            if ((object)run != null)
              {
              AppendRun(sb, run, b, e, c, first);
              first = false;
              continue;
              }
            var link = inline as QFz.WFl;
            if ((object)link == null)
              continue;
            sb.Append(d ? Vtz.utl.OgVL(link, b) : fraD.xraI.qESJ(144440));
            foreach (var linkInline in link.Inlines)
              {
              AppendRun(sb, linkInline, b, e, c, first);
              first = false;
              }
            sb.Append(fraD.xraI.qESJ(144450));
            }
          }
        // The closing fragment must match the opening chosen above, so it depends on the indent
        // level in the same way.
        sb.Append(listInfo.IndentLevel != 0 ? fraD.xraI.qESJ(321326) : fraD.xraI.qESJ(321340));
        }
      // Closes any lists still open after the last paragraph.
      CloseListLevels(listDepth, sb);
      return sb.ToString();
      }
    /// <summary>
    /// a is the current depth. It grows one opening fragment at a time up to the paragraph's level.
    /// For example, going from depth 2 to level 0 appends two closings, and going from depth 0 to
    /// level 2 appends two openings.
    /// </summary>
    private static void WriteListLevel(ref int a, zalrevo.TextIndent b, object c)
      {
      while (a < b.IndentLevel)
        {
        a++;
        ((StringBuilder)c).Append(fraD.xraI.qESJ(321352));
        }
      // At depth zero there is nothing to close.
      if (a <= 0)
        {
        return;
        }
      while (a > b.IndentLevel)
        {
        a--;
        ((StringBuilder)c).Append(fraD.xraI.qESJ(321364));
        }
      }
    private static void CloseListLevels(int a, object b)
      {
      while (a > 0)
        {
        a--;
        ((StringBuilder)b).Append(fraD.xraI.qESJ(321364));
        }
      }
    /// <summary>
    /// Copies of decorations that the base style already carries are cleared on the pushed format
    /// before it is inserted at index 0.
    /// </summary>
    private static IDisposable PushStyle(this object a, object b)
      {
      var baseStyle = (Quaratia.Model.Style.ObjectStyle)a;
      if ((object)baseStyle == null)
        return null;
      if (baseStyle.Underline)
        {
        ((Err8.rrra)b).Underline = false;
        }
      if (baseStyle.Strikethrough)
        {
        ((Err8.rrra)b).Strikethrough = false;
        }
      baseStyle.Insert(0, (Err8.rrra)b);
      // Disposal removes whatever sits at index 0, so pushes must be disposed in reverse order,
      // which the using block in lgHk gives.
      return new Disposal.DisposableAction(new gHU.FHJ(delegate
        {
        baseStyle.RemoveAt(0);
        }), null);
      }
    private static void AppendRun(this object a, object b, object c, bool d, object e, bool f)
      {
      // The filter comes from the context object when one is given, and null otherwise. The run's
      // Filter is then set to the base style before its style is computed.
      KrrO.Orr7 filter = (c == null) ? null : ((NtI.rt9)c).CgMy();
      ((U5V.I5K)b).Sqej(filter);
      ((U5V.I5K)b).Filter = (Quaratia.Model.Style.ObjectStyle)e;
      string style = GetRunStyle(b, c, true);
      ((StringBuilder)a).AppendFormat(fraD.xraI.qESJ(321378), (hUM.aUs.Y2qf(style) ? fraD.xraI.qESJ(321420) + style + fraD.xraI.qESJ(37912) : ""), (d ? GgHd(((zFC.InlineElement)b).Text, f) : qgHJ(((zFC.InlineElement)b).Text, f)));
      }
    private static string GetRunStyle(this object a, object b, bool c = false)
      {
      // The final true argument separates run-level styles from the paragraph-level call in lgHk,
      // which passes false.
      return JoinProperties(wtR.HtY.tgWL(a, b, false, null, c));
      }
    public static string qgHm(this object a, object b)
      {
      var sb = new StringBuilder();
      int listDepth = 0;
      foreach (var paragraph in ((t5S.a5n)a).Paragraphs)
        {
        zalrevo.TextIndent listInfo = paragraph.ListInfo;
        WriteListLevel(ref listDepth, listInfo, sb);
        // Runs of a different model are used here, but the helper is chosen on LineSpacing as in
        // lgHk, with the test reversed.
        double fontSize = (paragraph.LineSpacing != 0 ? FHt.jHD.z21u<E5h.W5k, double>(paragraph.rqu3, run => run.Size) : FHt.jHD.A21n<E5h.W5k, double>(paragraph.rqu3, run => run.Size));
        // The paragraph's properties get the computed font size under a looked-up key.
        Dictionary<string, string> props = wtR.HtY.hgWf(paragraph);
        props[fraD.xraI.qESJ(314050)] = wtR.HtY.NgWF(fontSize, null);
        // firstRun may be null when no run has text, so it is guarded before its properties are
        // merged in.
        E5h.W5k firstRun = FHt.jHD.i2e2<E5h.W5k>(paragraph.rqu3, run => run.Length != 0);
        if (firstRun != null)
          {
          // The first run's properties join the paragraph style, so that run is later written with
          // an empty style.
          FHt.jHD.n21h<string, string>(props, wtR.HtY.cgWo(firstRun, null, fontSize));
          }
        string style = JoinProperties(props);
        if (listInfo.IndentLevel > 0)
          {
          sb.Append(fraD.xraI.qESJ(321248) + style + fraD.xraI.qESJ(321274));
          }
        else if (hUM.aUs.Y2qf(style))
          {
          sb.AppendFormat(fraD.xraI.qESJ(321282), (object)style);
          }
        else
          {
          sb.Append(fraD.xraI.qESJ(321316));
          }
        bool first = true;
        foreach (var run in paragraph.rqu3)
          {
          if (run.Length == 0)
            continue;
          // Later runs are styled from wtR.HtY.cgWo with firstRun as the reference.
          string runStyle = first ? "" : JoinProperties(wtR.HtY.cgWo(run, firstRun, fontSize));
          sb.AppendFormat(fraD.xraI.qESJ(321378), (hUM.aUs.Y2qf(runStyle) ? fraD.xraI.qESJ(321420) + runStyle + fraD.xraI.qESJ(37912) : ""), qgHJ(run.Text, first));
          first = false;
          }
        // A paragraph with no emitted runs and zero length still gets one placeholder run, encoded
        // with the leading flag set.
        if (first && paragraph.Length == 0)
          {
          sb.AppendFormat(fraD.xraI.qESJ(321440), (object)qgHJ(fraD.xraI.qESJ(2700), true));
          }
        sb.Append(listInfo.IndentLevel == 0 ? fraD.xraI.qESJ(321340) : fraD.xraI.qESJ(321326));
        }
      CloseListLevels(listDepth, sb);
      return sb.ToString();
      }
    private static string JoinProperties(Dictionary<string, string> a)
      {
      Dictionary<string, string> props = a;
      // Each entry becomes the key, a separator, the value and a terminator, joined in the
      // dictionary's enumeration order.
      return FHt.jHD.V2e0<KeyValuePair<string, string>>(props, prop => prop.Key + fraD.xraI.qESJ(162) + prop.Value + fraD.xraI.qESJ(210470));
      }
    }
  }
