/*
 * Represents one run of text inside a TextShape. The run reads its position, font, alignment and
 * colour from an SVG attribute set and falls back to the owning shape for anything the set leaves
 * out. The constructor also fills the shape's location where it is still NaN, so a shape created
 * without coordinates can be placed by its runs. CreateTextLines later splits the text and turns
 * each non-empty line into a text line object whose size is scaled by a factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TextRuns
{
	public class TextRun
	{
		public string Text;
		public readonly bool IsOblique;
		private readonly ArSa.PrSZ colorFill;
		private orKY.DrKi font;
		public orKY.DrKi Font
		{
		    // Until a run-specific font is assigned, the shape's DefaultFont is returned.
		    get => font ?? shape.DefaultFont;
		    set => font = value;
		}
		public readonly Quaratia.Platform.AxStringAlignment Alignment;
		public double Left;
		public double Top;
		private readonly TextShapes.TextShape shape;
		public XrKJ.WrKo Color
		{
		    get
		    {
				// The run's own colour wins, then the shape's fill if it is the same solid fill
				// type, then black.
				if (colorFill != null)
					return colorFill.dcim;
				var fGgo = shape.Fill as ArSa.PrSZ;
				if (fGgo != null)
					return fGgo.dcim;
				return XrKJ.WrKo.Black;
		    }
		}
		
		internal TextRun(TextShapes.TextShape a, SvgImport.Attributes.SvgAttributeSet b = null)
		{
		    shape = a;
		    if (b != null)
		    {
		    // Left defaults to 0 but Top to NaN. So a missing shapeLeft still fills a NaN shape X
		    // with 0, while a missing shapeTop leaves Y untouched.
		    double d = 0;
		    TextShapes.TextShape.ReadLength(b, "shapeLeft", ref d);
		    double f = Double.NaN;
			TextShapes.TextShape.ReadLength(b, "shapeTop", ref f);
			if (Double.IsNaN(shape.Geometry.Location.X))
			    shape.Geometry.Location = new irxv.srxh(d, shape.Geometry.Location.Y);

			if (!Double.IsNaN(f))
			{			    
			    if (Double.IsNaN(shape.Geometry.Location.Y))
				shape.Geometry.Location = new irxv.srxh(shape.Geometry.Location.X, f);
			}
			Left = d;
			Top = f;
		    orKY.DrKi cNqW = null;
		    double gNgj = 0;
		    var horizontalAlignment = shape.Alignment;
		    // cNqW is null here, so ReadFontStyle calls Generate and applies the attributes to a
		    // fresh copy instead of the shape's DefaultFont.
		    TextShapes.TextShape.ReadFontStyle(b, Generate, ref cNqW, ref IsOblique, ref horizontalAlignment, ref gNgj);
			Alignment = horizontalAlignment;
			if (cNqW != null)
					Font = cNqW;

			if (Font != null)
			{
			    var offset = b.GetValue("offsetTop");
			    if(!String.IsNullOrWhiteSpace(offset))
				Left = Left + (erSr.BrSy.wcRI(offset, erSr.BrSy.Unit.pt,
					    Font.onwq()));
			}
			var gZzL = b.GetValue("fontColor");
			if (gZzL != null)
				if (erS4.grSE.mciG(gZzL, out var hXqI))
					colorFill = new ArSa.PrSZ(hXqI);
		    }
		    // Assigned last, so the run's IsOblique always matches the shape's, replacing whatever
		    // ReadFontStyle set.
		    IsOblique = shape.IsOblique;
		}
		
		private orKY.DrKi Generate()

		{
			var fb =  new orKY.DrKi(shape.DefaultFont.Family, shape.DefaultFont.onwq()){Bold = shape.DefaultFont.Bold, Underline =  shape.DefaultFont.Underline, Italic =  shape.DefaultFont.Italic, Family = shape.DefaultFont.Family};
			return fb;
		}

		public System.Collections.Generic.IEnumerable<U5V.I5K> CreateTextLines(double a)
		{
		   // Splits on LF or CRLF and drops empty lines, so "a\r\n\r\nb" yields two lines. The
		   // query is lazy, so Text is read only when enumerated.
		   return Regex.Split(hUM.aUs.v2q6(Text), @"\r?\n").Where(line => line.Length  >0).Select(line => CreateTextLine(a, line));
		}
		
		private U5V.I5K CreateTextLine(double a, string b)
		{
		    // Size is the font's Anwc value multiplied by the scale a.
		    U5V.I5K d = new U5V.I5K(b, null)
				        {
				            Color = Color, Family = Font.Family, Size = Font.Anwc() * a,
				            Typeface = Font.Dnw7(), Underline = Font.Underline
				        };
			if (IsOblique)
				d.Typeface.Style = Quaratia.Platform.AxFontStyle.Oblique;
			return d;
		}
	}
}
