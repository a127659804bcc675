/*
 * A text shape built either from an SVG attribute set or from explicit geometry and font; it holds
 * the runs added through AddRun. The static helpers parse lengths and font attributes, and TextRun
 * reuses ReadLength and ReadFontStyle so runs read attributes the same way shapes do. The
 * attribute constructor makes Geometry a 1×1 box at the parsed position. Its coordinates stay NaN
 * where shapeLeft or shapeTop is absent, and runs can fill them later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharpDX;

namespace TextShapes
{
	public class TextShape : Quaratia.View.Core.VectorShape
	{
		public List<TextRuns.TextRun> Runs;
		public readonly orKY.DrKi DefaultFont;
		public readonly bool IsOblique;
		public readonly Quaratia.Platform.AxStringAlignment Alignment;
		public double UnderlineGap;
		
		public TextShape(SvgImport.Attributes.SvgAttributeSet a, MrSQ.brSm b = null)
			: base(Double.NaN, null, null, b, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
		{
			// NaN marks the gap as unset; ReadFontStyle overwrites it only when an underlineGap
			// attribute is present.
			UnderlineGap = Double.NaN;
			Runs = new List<TextRuns.TextRun>();
			
			double c = Double.NaN;
			double d = Double.NaN;
			ReadLength(a, "shapeLeft", ref c);
			ReadLength(a, "shapeTop", ref d);
			orKY.DrKi e = null;
			// Because e starts null, ReadFontStyle builds the default font from this factory: a
			// fixed family at size 12.
			Func<orKY.DrKi> func = () => new orKY.DrKi("微软雅黑", 12);
			ReadFontStyle(a, func, ref e, ref IsOblique, ref Alignment, ref UnderlineGap);
			DefaultFont = e;
			var g = a.GetValue("offsetTop");
			// The offset is read with the pt unit and the default font's onwq value, then added to
			// the horizontal coordinate c.
			if (!String.IsNullOrWhiteSpace(g))
				c = c + (erSr.BrSy.wcRI(g, erSr.BrSy.Unit.pt, DefaultFont.onwq()));
			Geometry = new DrxM.prxs(c, d, 1d, 1d);
		}
		
		private static NrKX.CrKf FindFontFace(NrKX.CrKf family, string styleName)
		{
			var name = styleName.ToUpper();
			foreach (var face in family.GetFamilyFonts())
			{
				var words = face.FullName.ToUpper().Split(' ');
				// A face matches when every space-separated word of its upper-cased full name
				// occurs inside the upper-cased style name. For example, style "SEMIBOLD" matches
				// face "Semi Bold", since both SEMI and BOLD occur in it. The first match in
				// enumeration order wins; with no match, the family itself is returned.
				if (words.Aggregate(true, (current, word) => current & name.Contains(word)))
					return face;
			}
			return family;
		}

		internal static void ReadFontStyle(SvgImport.Attributes.SvgAttributeSet a, Func<orKY.DrKi> b, ref orKY.DrKi d, ref bool e, 
		ref Quaratia.Platform.AxStringAlignment f, ref double g)
		{
		    // The factory is called only when the caller passes no font.
		    if (d == null)
				d = b();
		    double h = Double.NaN;
		    // Reset so that only fontStyle "Oblique" can set the oblique flag.
		    e =false;            
		    ReadLength(a,"lineSpacing", ref h);		    
		    if (!Double.IsNaN(h))
				d.SnwY(h);
			
			var i = a.GetValue("fontName");
			if (!String.IsNullOrWhiteSpace(i))
			{
			    // A value containing '|' is split on commas. The last piece, passed through k2qm,
			    // becomes the family. The text after the first '-' in the first piece names a
			    // style, which is looked up among the family's faces to copy bold, italic and
			    // weight.
			    if (i.Contains("|"))
			    {
			        var str = i.Split(',');					
					d.Family = hUM.aUs.k2qm(str.Last());
					var vlB = str.First().Split('-');
					if (vlB.Length > 1 && d.Dnw7().GetFamilyFonts().Any())
					{
						var n = FindFontFace(d.Dnw7(), vlB[1]);
						d.Bold = n.Bold;
						d.Italic = n.Italic;
						d.Dnw7().Weight = n.Weight;
					}
			    }
			    else
				d.Family = i;
			}

			var weightStr = a.GetValue("fontWeight");

			if (!String.IsNullOrWhiteSpace(weightStr))
			{
			    // -1 means no numeric weight. For example, "600" sets Bold and weight 600, while
			    // "400" clears Bold and sets weight 400. Named keywords only change Bold.
			    int weight = -1;
			    ApplyFontWeight(d, weightStr, ref weight);
			    if(weight > 0)
					d.Dnw7().Weight = weight;
			}
			
			var underline = a.GetValue("underline");
			if (!String.IsNullOrWhiteSpace(underline))
			{
			    // Only exact lower-case "true" or "false" changes the underline; any other value
			    // keeps the current one.
			    if (underline.Equals("true"))
				d.Underline = true;
			    else if (underline.Equals("false"))
				d.Underline = false;
			}

			var fontStyle = a.GetValue("fontStyle");

			if (!String.IsNullOrWhiteSpace(fontStyle))
			    switch (fontStyle)
			    {
				// Matching is case-sensitive. Oblique sets italic and also raises the oblique
				// flag.
				case "Normal":
				    d.Italic = false;
				    break;
				case "Italic":
				    d.Italic = true;
				    break;
				case "Oblique":
				    d.Italic = true;
				    e = true;
				    break;
			    }

			var horizontalAlignment = a.GetValue("horizontalAlignment");
			if (!String.IsNullOrWhiteSpace(horizontalAlignment))
			    switch (horizontalAlignment)
			    {
				// Left and Default both map to Near; unlisted values leave f unchanged.
				case "Left":
				case "Default":
				    f = Quaratia.Platform.AxStringAlignment.Near;
				    break;
				case "Center":
				    f = Quaratia.Platform.AxStringAlignment.Center;
				    break;
				case "Right":
				    f = Quaratia.Platform.AxStringAlignment.Far;
				    break;
			    }

			ReadLength(a, "underlineGap", ref g);
		}
		
		internal static void ReadLength(SvgImport.Attributes.SvgAttributeSet a, string b, ref double c)
		{
		        var d = a.GetValue(b);
			// A blank or missing attribute leaves c as it was, so the caller's initial value acts
			// as the default.
			if (string.IsNullOrWhiteSpace(d))
			    return;
				c = erSr.BrSy.wcRI(d,
				        erSr.BrSy.Unit.px,
				        1f);
		}
		
		public TextRuns.TextRun AddRun(SvgImport.Attributes.SvgAttributeSet a = null)
		{
		    // The run's constructor may update this shape's Geometry before the run is added to
		    // Runs.
		    TextRuns.TextRun b = new TextRuns.TextRun(this, a);
		    Runs.Add(b);
		    return b;
		}

		public TextShape(DrxM.prxs a, orKY.DrKi b, Quaratia.Platform.AxStringAlignment c = Quaratia.Platform.AxStringAlignment.Near,
		double d = double.NaN, MrSQ.brSm e = null, double[] f = null, MrSQ.brSm g = null,
		Quaratia.Platform.Drawing.FillRuleSvg i = Quaratia.Platform.Drawing.FillRuleSvg.Unspecified) : base(d, e, f, g, i)
		{
			// This constructor parses no attributes, so IsOblique stays false and UnderlineGap
			// stays unset.
			UnderlineGap = Double.NaN;
			Geometry = a;
			DefaultFont = b;
			Alignment = c;
		}
		
		private static void ApplyFontWeight(orKY.DrKi a, string b, ref int c)
		{
		    if (int.TryParse(b, out var d))
		    {
		        // Any numeric weight above 400 counts as bold; for example, 700 is bold and 400 is
		        // not.
		        a.Bold = d > 400;
		        c = d;
		        return;
		    }
		    // Unrecognised names leave both Bold and c untouched.
		    switch (b)
		    {
		    case "Normal":
		    case "Light":
			    a.Bold = false;
			    return;
		    case "Bold":
		    case "Demi Bold":
			a.Bold = true;
			return;
		    }
		}
	}
}
