/*
 * Lays out and draws multi-paragraph rich text with DirectWrite. ComplexStringLayout.Create builds
 * one TextLayout1 per source paragraph, runs FormatWithLineSpacing on each and stacks them with
 * UpdateOffsets, then stores the result in a per-thread LRU cache keyed by string, width and
 * line-height option. For the Browser option, FormatWithLineSpacing walks each line through
 * UpdatePieceMetrics and HandleLayoutOffset, which recompute line heights from font metrics and
 * move glyph runs through drawing effects. DrawString and DrawLines paint the cached paragraphs.
 * FindLineBreakPositions and FindRunPositions build temporary layouts to report line lengths and
 * run origins, and AnalysisActionArea hit-tests action ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SharpDX.DirectWrite;

namespace orEo
{
	/// <summary>
	/// 优化了(启用线程缓存)富文本布局版本。
	/// </summary>
	public class RrE8 : fjL.fjt
	{
		/// <summary>
		/// Each thread has its own LRU cache, so a layout built on one thread is never looked up
		/// from another; it is read through Cache.
		/// </summary>
		private static ThreadLocal<Caching.Lru.LruCache<fjL.fjt.Prh7, RrE8.ComplexStringLayout>> cacheStorage;

		private static Caching.Lru.LruCache<fjL.fjt.Prh7, RrE8.ComplexStringLayout> Cache
		{
			get
			{
				return cacheStorage.Value;
			}
		}

		/// <summary>
		/// Evicted layouts are disposed here, which disposes every paragraph's TextLayout1 and
		/// empties the layout's paragraph list.
		/// </summary>
		private static void OnCacheValueRemoved(object sender, Caching.Events.EvictedEventArgs<fjL.fjt.Prh7, RrE8.ComplexStringLayout> e)
		{
			e.Value.Dispose();
		}

		/// <summary>
		/// Builds one piece per DirectWrite line, in order. bottom accumulates the extra height
		/// added by HandleLayoutOffset, and position carries the text index from one line to the
		/// next. Each piece's Offset is what its line added, and Bottom is the running total, which
		/// is returned. With useDefaultSpacing false, nothing is added, so every Offset and the
		/// result are 0.
		/// </summary>
		public static float UpdatePieceMetrics(object layout, bool useDefaultSpacing, out srEa.RrEZ[] pieces)
		{
			LineMetrics[] lineMetrics = ((TextLayout)layout).GetLineMetrics();
			float bottom = 0f;
			int position = 0;
			pieces = new srEa.RrEZ[lineMetrics.Length];
			for (int j = 0; j < lineMetrics.Length; j++)
			{
				LineMetrics lineMetric = lineMetrics[j];
				float top = bottom;
				if (useDefaultSpacing)
				{
					HandleLayoutOffset(layout, lineMetric, ref position, ref bottom);
				}
				srEa.RrEZ piece = default(srEa.RrEZ);
				piece.LineMetrics = lineMetric;
				// Example: if bottom is 3 before this line and 5 after it, the piece gets Offset 2
				// and Bottom 5.
				piece.Offset = bottom - top;
				piece.Bottom = bottom;
				pieces[j] = piece;
			}
			return bottom;
		}

		/// <summary>
		/// Layout must already be set. This writes JustifiedSize and, for the Browser option,
		/// PieceMetrics.
		/// </summary>
		public static void FormatWithLineSpacing(object paragraph, float maxWidth)
		{
			FrEt.TrED item = (FrEt.TrED)paragraph;
			zalrevo.TextIndent listInfo = item.ListInfo;
			// The list indent is subtracted from the available width, and the result is clamped at
			// 0; for example, width 30 with indent 40 gives 0.
			maxWidth = Math.Max(maxWidth - listInfo.IndentWidth, 0f);
			TextLayout1 textLayout = item.Layout;
			textLayout.SetMaxWidth(maxWidth);
			float extraHeight = 0f;
			// Only the Browser option adjusts line heights. Other options keep DirectWrite's
			// metrics, and extraHeight stays 0.
			if (item.LineHeightOption == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
			{
				LineSpacingMethod lineSpacingMethod;
				float lineSpacing;
				float baseline;
				textLayout.GetLineSpacing(out lineSpacingMethod, out lineSpacing, out baseline);
				srEa.RrEZ[] pieces;
				// Lines are adjusted only when the layout uses the default spacing method;
				// otherwise pieces are still built, but with zero offsets.
				extraHeight = UpdatePieceMetrics(textLayout, lineSpacingMethod == LineSpacingMethod.Default, out pieces);
				item.PieceMetrics = pieces;
			}
			TextMetrics textMetrics = textLayout.Metrics;
			// Height includes the extra height added by the line adjustments, so UpdateOffsets
			// stacks paragraphs with it.
			item.JustifiedSize = new xrnm.wrnp(textMetrics.Width, textMetrics.Height + extraHeight);
		}

		/// <summary>
		/// Handles one line spanning [lineCount, lineCount + Length). The first pass walks the
		/// drawing-effect ranges to find the tallest run height from font metrics and the largest
		/// positive Shift. offset then grows by how far that height exceeds DirectWrite's line
		/// height, and every range of the line gets an OffsetX. Finally maxShift is added and
		/// lineCount moves to the next line's start.
		/// </summary>
		private static void HandleLayoutOffset(object layout, LineMetrics lineMetric, ref int lineCount, ref float offset)
		{
			TextLayout textLayout = (TextLayout)layout;
			int current = lineCount;
			int lineEnd = lineCount + lineMetric.Length;
			float maxShift = 0f;
			LineSpacingMethod lineSpacingMethod;
			float lineSpacing;
			float baseline;
			textLayout.GetLineSpacing(out lineSpacingMethod, out lineSpacing, out baseline);
			float halfLeading = 0f;
			double lineHeight;
			if (lineSpacingMethod == LineSpacingMethod.Default)
			{
				// The starting height comes from the font at text position 0; the runs below can
				// only raise it.
				lineHeight = HandleLineHeight(layout, 0, out halfLeading);
				while (current < lineEnd)
				{
					TextRange range;
					SharpDX.ComObject drawingEffect = textLayout.GetDrawingEffect(current, out range);
					try
					{
						RrEc.GlyphRunE effect = drawingEffect as RrEc.GlyphRunE;
						if (effect != null)
						{
							float runHalfLeading;
							// A run's height is its font-metric height minus its Shift. A negative
							// shift is subtracted once more below, so a shift of -2 on a height of
							// 20 gives 24.
							double runHeight = HandleLineHeight(layout, current, out runHalfLeading) - effect.Shift;
							if (!global::MathUtilities.MathExtensions.IsZero(effect.Shift, 1e-05f))
							{
								if (effect.Shift < 0f)
								{
									runHeight -= effect.Shift;
								}
								else
								{
									// A positive shift does not change the height here; the
									// largest one is added to offset at the end.
									maxShift = Math.Max(maxShift, effect.Shift);
								}
							}
							if (runHeight > lineHeight)
							{
								lineHeight = runHeight;
								halfLeading = runHalfLeading;
							}
						}
						else
						{
							// For ranges without a glyph-run effect, this call only supplies the
							// range extent so the cursor can advance.
							textLayout.GetFontSize(current, out range);
						}
						// A range length of 1048576 or more sets the cursor to 1048576 instead of
						// to the range end.
						if (range.Length >= 1048576)
						{
							current = 1048576;
						}
						else
						{
							current = range.StartPosition + range.Length;
						}
					}
					finally
					{
						if (drawingEffect != null)
						{
							// The reference returned by GetDrawingEffect is released here whether
							// or not it was a glyph run.
							drawingEffect.Dispose();
						}
					}
				}
			}
			else
			{
				// Non-default spacing uses the fixed lineSpacing, rounded to a whole unit.
				lineHeight = Math.Round((double)lineSpacing);
			}
			// Example: a computed height of 19 against a DirectWrite line height of 18.6 adds 0.4
			// to offset. Differences within 1e-05 are ignored.
			float heightDelta = (float)lineHeight - lineMetric.Height;
			if (!global::MathUtilities.MathExtensions.IsZero(heightDelta, 1e-05f))
			{
				offset += heightDelta;
			}
			// The offset applied to glyphs is the accumulated offset minus the half leading of the
			// font that set the line height.
			float lineOffset = offset - halfLeading;
			if (!global::MathUtilities.MathExtensions.IsZero(lineOffset, 1e-05f))
			{
				current = lineCount;
				// Drawing effects are rewritten range by range within the line, so every range
				// ends up carrying lineOffset.
				while (current < lineEnd)
				{
					bool ownsEffect = false;
					TextRange range;
					RrEc.GlyphRunE existing = textLayout.GetDrawingEffect(current, out range) as RrEc.GlyphRunE;
					try
					{
						RrEc.GlyphRunE effect;
						if (existing == null)
						{
							// Text with no effect gets a new glyph-run effect that carries only
							// the offset.
							effect = new RrEc.GlyphRunE();
							effect.OffsetX = lineOffset;
							ownsEffect = true;
						}
						else if (global::MathUtilities.MathExtensions.IsClose(lineOffset, existing.OffsetX, 1e-05f))
						{
							// An existing effect already at this offset is reapplied as it is;
							// otherwise a copy is changed, so the existing object keeps its value.
							effect = existing;
						}
						else
						{
							effect = existing.Copy();
							effect.OffsetX = lineOffset;
							ownsEffect = true;
						}
						int next;
						if (range.Length >= 1048576)
						{
							next = 1048576;
						}
						else
						{
							next = range.StartPosition + range.Length;
						}
						range.StartPosition = current;
						// Ranges are clipped at the line end. For example, a range from 5 to 20 on
						// a line ending at 12 is set as 5 to 12, and the cursor moves to 20, which
						// ends the loop.
						if (next > lineEnd)
						{
							range.Length = lineEnd - range.StartPosition;
						}
						else
						{
							range.Length = next - range.StartPosition;
						}
						textLayout.SetDrawingEffect(effect, range);
						current = next;
						if (ownsEffect)
						{
							// Effects created here are released after SetDrawingEffect; effects
							// fetched from the layout are released in finally.
							effect.Dispose();
						}
					}
					finally
					{
						if (existing != null)
						{
							existing.Dispose();
						}
					}
				}
			}
			// maxShift is added after lineOffset has been applied, so it only moves the lines that
			// follow.
			offset += maxShift;
			lineCount = lineEnd;
		}

		/// <summary>
		/// Returns the rounded ascent, plus the rounded descent, plus the rounded line gap, all
		/// scaled to the font size, and sets halfLeading to half the gap. Example: size 16, 2048
		/// units per em, ascent 1900, descent 500 and gap 0 give 15 + 4 + 0 = 19. Without font
		/// metrics, it returns the rounded font size with halfLeading 0.
		/// </summary>
		private static double HandleLineHeight(object layout, int position, out float halfLeading)
		{
			halfLeading = 0f;
			float fontSize = ((TextLayout)layout).GetFontSize(position);
			FontMetrics fontMetrics;
			if (jrE7.KrE5.TryGetFontMetrics(layout, position, out fontMetrics))
			{
				double scale = (double)fontSize / (double)fontMetrics.DesignUnitsPerEm;
				double lineGap = fontMetrics.LineGap * scale;
				halfLeading = (float)Math.Round(lineGap * 0.5);
				return Math.Round(fontMetrics.Ascent * scale) + Math.Round(fontMetrics.Descent * scale) + Math.Round(lineGap);
			}
			return global::MathUtilities.MathExtensions.Round(fontSize);
		}

		/// <summary>
		/// Uses the same formula as HandleLineHeight, applied to a TextFormat built from the
		/// style's font instead of a layout position; no half leading is produced.
		/// </summary>
		public override double CalculateStandardLineHeight(Err8.rrra style)
		{
			DrEi.MaskedFormat font = qrE3.irEG.GetFont(style);
			double lineHeight;
			using (TextFormat textFormat = jrE7.KrE5.CreateTextFormat(font.Format))
			{
				float fontSize = textFormat.FontSize;
				FontMetrics fontMetrics;
				if (jrE7.KrE5.TryGetFontMetrics(textFormat, out fontMetrics))
				{
					double scale = (double)fontSize / (double)fontMetrics.DesignUnitsPerEm;
					double lineGap = fontMetrics.LineGap * scale;
					lineHeight = Math.Round(fontMetrics.Ascent * scale) + Math.Round(fontMetrics.Descent * scale) + Math.Round(lineGap);
				}
				else
				{
					lineHeight = global::MathUtilities.MathExtensions.Round(fontSize);
				}
			}
			return lineHeight;
		}

		public RrE8(t5S.a5n renderString, Quaratia.Platform.RichTextServices.LineHeightOptions option)
			: base(renderString, option)
		{
		}

		/// <summary>
		/// Goes through the per-thread cache, whose key uses only the width and the option, so
		/// repeated calls with the same string return the same instance.
		/// </summary>
		private RrE8.ComplexStringLayout CalculateComplexStringMeasures(double width, double height = double.MaxValue)
		{
			return RrE8.ComplexStringLayout.Create(RenderString, (xrnm.wrnp)(width, height), LineHeightOption);
		}

		/// <summary>
		/// Nothing is drawn for an empty rectangle, or when the largest font size multiplied by
		/// renderTarget.gF5Q() is under 1.
		/// </summary>
		public override void DrawString(lrbk.FrbA renderTarget, DrxM.prxs rect, Quaratia.Platform.AxStringAlignment alignment = Quaratia.Platform.AxStringAlignment.Near, bool clip = false, Quaratia.Platform.AxStringTrimming trimming = Quaratia.Platform.AxStringTrimming.Word)
		{
			if (rect.Width <= 0d)
			{
				return;
			}
			if (rect.Height <= 0d)
			{
				return;
			}
			if (RenderString.GetMaxFontSize() * renderTarget.gF5Q() < 1d)
			{
				return;
			}
			// The layout is measured at the rectangle width with unlimited height; DrawLines
			// handles vertical placement.
			RrE8.ComplexStringLayout textLayout = CalculateComplexStringMeasures(rect.Width, double.MaxValue);
			if (renderTarget is qrnZ.BrnB)
			{
				// A BrnB target is replaced by the target returned from its pF57 before the
				// Direct2D context is taken.
				renderTarget = renderTarget.pF57();
			}
			SharpDX.Direct2D1.DeviceContext d2DRenderTarget = ((FrTc.prTL)(object)renderTarget).GetD2DRenderTarget();
			DrawLines(d2DRenderTarget, textLayout, rect, alignment, clip, null);
		}

		/// <summary>
		/// Builds a TextFormat from the font of the layout's first character, with Trailing
		/// alignment; DrawLines uses it for list numbers.
		/// </summary>
		public static TextFormat CloneTextFormat(object textLayout)
		{
			TextLayout source = (TextLayout)textLayout;
			TextFormat result = new TextFormat((SharpDX.DirectWrite.Factory)urTp.SrTM.GetInstance().GetDirectWriteFactory(), source.GetFontFamilyName(0), source.GetFontCollection(0), source.GetFontWeight(0), source.GetFontStyle(0), source.GetFontStretch(0), source.GetFontSize(0));
			result.TextAlignment = SharpDX.DirectWrite.TextAlignment.Trailing;
			DirectXInterop.PlatformExtensions.Ignore(result);
			return result;
		}

		/// <summary>
		/// Paragraphs are stacked from an origin computed from the total height. With visibleRange
		/// set, paragraphs lying wholly above it are skipped, and drawing stops at the first
		/// paragraph that starts below its bottom; this relies on Offset increasing from one
		/// paragraph to the next.
		/// </summary>
		public static void DrawLines(object renderTarget, object target, DrxM.prxs rect, Quaratia.Platform.AxStringAlignment alignment = Quaratia.Platform.AxStringAlignment.Near, bool clip = false, DrxM.prxs? visibleRange = null)
		{
			crEI.qrE9 layout = (crEI.qrE9)target;
			double totalHeight = layout.Paragraphs.Sum(paragraph => paragraph.JustifiedSize.Height);
			double originY = CalculateOriginY(alignment, rect, totalHeight);
			foreach (FrEt.TrED paragraph in layout.Paragraphs)
			{
				double top = originY + paragraph.Offset;
				if (visibleRange.HasValue)
				{
					if (top > visibleRange.Value.Bottom)
					{
						break;
					}
					if (top + paragraph.JustifiedSize.Height < visibleRange.Value.Y)
					{
						continue;
					}
				}
				double indent = 0d;
				zalrevo.TextIndent listInfo = paragraph.ListInfo;
				if (listInfo.IndentLevel > 0)
				{
					// List items are indented 40 units per level, so level 2 moves the text 80
					// units right. The number is drawn separately, in the rect from GetNumberRect.
					indent = listInfo.IndentLevel * 40f;
					DrxM.prxs numberRect = listInfo.GetNumberRect(top, paragraph.Layout.GetFontSize(0), 100d);
					numberRect.X += rect.X;
					// The number's color comes from the glyph-run effect at position 0.
					using (RrEc.GlyphRunE effect = paragraph.Layout.GetDrawingEffect(0) as RrEc.GlyphRunE)
					using (SharpDX.Direct2D1.Brush brush = DirectXInterop.PlatformExtensions.CreateSolidBrush(effect.Color, renderTarget))
					using (TextFormat textFormat = CloneTextFormat(paragraph.Layout))
					{
						((SharpDX.Direct2D1.RenderTarget)renderTarget).DrawText(listInfo.NumberText, textFormat, DirectXInterop.PlatformExtensions.ToRawRectangleF(numberRect), brush);
					}
				}
				// Empty paragraphs draw only their list number, if they have one.
				if (paragraph.TextLength > 0)
				{
					using (lrER.DirectWriteTextRenderer renderer = lrER.DirectWriteTextRenderer.Create(renderTarget))
					{
						if (clip)
						{
							// The clip is the whole rect, not visibleRange.
							renderer.SetClip(new DrxM.prxs?(rect));
						}
						paragraph.Layout.Draw(renderer, (float)(rect.X + indent), (float)top);
					}
				}
			}
		}

		/// <summary>
		/// Example: with Y 10, Height 100 and content height 40, Near gives 10, Center gives 40 and
		/// Far gives 70. Content taller than the rect is clamped to Y, so it extends past the
		/// bottom.
		/// </summary>
		private static double CalculateOriginY(Quaratia.Platform.AxStringAlignment alignment, DrxM.prxs rect, double height)
		{
			double result = rect.Y;
			if (alignment == Quaratia.Platform.AxStringAlignment.Center)
			{
				result = Math.Max(rect.Y + (rect.Height - height) / 2d, rect.Y);
			}
			if (alignment == Quaratia.Platform.AxStringAlignment.Far)
			{
				result = Math.Max(rect.Bottom - height, rect.Y);
			}
			return result;
		}

		/// <summary>
		/// Lays out each paragraph at the given width with a height limit of 20000 and returns the
		/// length of every line in order. Every paragraph except the last includes its paragraph
		/// break.
		/// </summary>
		public override List<int> FindLineBreakPositions(double layoutWidth)
		{
			List<int> list = new List<int>();
			for (int i = 0; i < RenderString.Paragraphs.Count; i++)
			{
				W5A.m5g paragraph = RenderString.Paragraphs[i];
				string text = (i == RenderString.Paragraphs.Count - 1) ? paragraph.Text : paragraph.GetTextWithParagraphBreak();
				xrnm.wrnp maxSize = new xrnm.wrnp(layoutWidth, 20000d);
				using (TextLayout1 textLayout = jrE7.KrE5.CreateTextLayout(paragraph, text, maxSize))
				{
					LineMetrics[] lineMetrics = textLayout.GetLineMetrics();
					list.AddRange(lineMetrics.Select(lineMetric => lineMetric.Length));
				}
			}
			return list;
		}

		/// <summary>
		/// Returns each run with an x from MakePositions and a y per line. y starts at the layout
		/// top plus the first line's baseline, then steps down by each following line's height.
		/// </summary>
		public override List<ValueTypes.ValuePair<E5h.W5k, irxv.srxh>> FindRunPositions(DrxM.prxs rect)
		{
			List<ValueTypes.ValuePair<E5h.W5k, irxv.srxh>> list = new List<ValueTypes.ValuePair<E5h.W5k, irxv.srxh>>();
			for (int i = 0; i < RenderString.Paragraphs.Count; i++)
			{
				W5A.m5g paragraph = RenderString.Paragraphs[i];
				string text = (i == RenderString.Paragraphs.Count - 1) ? paragraph.Text : paragraph.GetTextWithParagraphBreak();
				xrnm.wrnp maxSize = new xrnm.wrnp(rect.Width, 20000d);
				using (TextLayout1 textLayout = jrE7.KrE5.CreateTextLayout(paragraph, text, maxSize))
				{
					LineMetrics[] lineMetrics = textLayout.GetLineMetrics();
					TextMetrics metrics = textLayout.Metrics;
					double currentY = metrics.Top + rect.Top;
					bool firstLine = true;
					ClusterMetrics[] clusterMetrics = textLayout.GetClusterMetrics();
					int runIndex = 0;
					int runOffset = 0;
					int position = 0;
					foreach (LineMetrics lineMetric in lineMetrics)
					{
						if (firstLine)
						{
							currentY += lineMetric.Baseline;
							firstLine = false;
						}
						else
						{
							currentY += lineMetric.Height;
						}
						int length = lineMetric.Length;
						int lineEnd = position + length;
						// TakeRuns advances runIndex and runOffset, so a run split across lines
						// continues on the next line.
						List<E5h.W5k> runs = paragraph.TakeRuns(length, ref runIndex, ref runOffset);
						double[] pieceWidths = new double[runs.Count];
						for (int j = 0; j < runs.Count; j++)
						{
							int runLength = runs[j].Length;
							// Widths are summed from the cluster metrics, indexed by character
							// position.
							pieceWidths[j] = SumPiecesWidthIncluded(clusterMetrics, position, runLength);
							position += runLength;
						}
						double[] leftPositions = MakePositions(runs, paragraph, metrics, pieceWidths);
						// A separate local is copied so the lambda captures this line's y.
						double lineY = currentY;
						list.AddRange(runs.Select((run, j) => new ValueTypes.ValuePair<E5h.W5k, irxv.srxh>(run, new irxv.srxh(leftPositions[j], lineY))));
						// position is set to the line end whatever the run lengths added up to.
						position = lineEnd;
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Far alignment places runs backward from the right edge. Center starts at the middle
		/// minus half the total width, and any other alignment starts at metrics.Left. Example:
		/// with widths 10 and 20, Left 0 and Width 100, Center gives 35 and 45, and Far gives 70
		/// and 80.
		/// </summary>
		private static double[] MakePositions(List<E5h.W5k> runs, object renderString, TextMetrics metrics, object pieceWidths)
		{
			double[] widths = (double[])pieceWidths;
			double[] array = new double[runs.Count];
			if (((W5A.m5g)renderString).HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Far)
			{
				double right = metrics.Left + metrics.Width;
				for (int i = runs.Count - 1; i >= 0; i--)
				{
					right -= widths[i];
					array[i] = right;
				}
			}
			else
			{
				double left = metrics.Left;
				if (((W5A.m5g)renderString).HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Center)
				{
					left = metrics.Left + 0.5f * metrics.Width - widths.Sum() * 0.5;
				}
				for (int i = 0; i < runs.Count; i++)
				{
					array[i] = left;
					left += widths[i];
				}
			}
			return array;
		}

		private static double SumPiecesWidthIncluded(object clusterMetrics, int startOffset, int length)
		{
			double result = 0d;
			for (int i = 0; i < length; i++)
			{
				result += ((ClusterMetrics[])clusterMetrics)[startOffset + i].Width;
			}
			return result;
		}

		/// <summary>
		/// Takes the cached layout at the given width. For each paragraph it hit-tests the action
		/// ranges, made local by textOffset and shifted down by top, then reformats the paragraph
		/// and adds its height, and its list indent to its width, to the totals. multiline becomes
		/// true once any paragraph has more than one line.
		/// </summary>
		protected override fjL.fjt.jrhO AnalysisActionArea(double width)
		{
			RrE8.ComplexStringLayout layout = CalculateComplexStringMeasures(width, double.MaxValue);
			Dictionary<CiN.Kie, List<DrxM.prxs>> areas = new Dictionary<CiN.Kie, List<DrxM.prxs>>();
			float top = 0f;
			float maxWidth = 0f;
			bool multiline = false;
			int textOffset = 0;
			foreach (RrE8.ParagraphLayout paragraph in layout.Paragraphs)
			{
				foreach (CiN.Kie range in paragraph.Source.ActionRanges)
				{
					HitTestMetrics[] hits = paragraph.Layout.HitTestTextRange(range.Start - textOffset, range.Length, 0f, top);
					// Keys use the range's absolute start; Dictionary.Add throws on a duplicate
					// key.
					areas.Add(new CiN.Kie(range.Start, range.Length), hits.Select(hit => DirectXInterop.PlatformExtensions.ToAxRect(hit)).ToList());
				}
				FormatWithLineSpacing(paragraph, (float)width);
				xrnm.wrnp size = paragraph.JustifiedSize;
				zalrevo.TextIndent listInfo = paragraph.Source.ListInfo;
				if (listInfo.IsListItem)
				{
					size = size + new xrnm.wrnp(listInfo.IndentWidth, 0d);
				}
				top += (float)size.Height;
				// The +1 steps past one extra character per paragraph.
				textOffset += paragraph.TextLength + 1;
				maxWidth = Math.Max(maxWidth, (float)size.Width);
				if (!multiline)
				{
					multiline = paragraph.Layout.GetLineMetrics().Length > 1;
				}
			}
			xrnm.wrnp totalSize = new xrnm.wrnp(maxWidth, top);
			return new fjL.fjt.jrhO(totalSize.ToSize(), areas, multiline);
		}

		/// <summary>
		/// Holds one paragraph's DirectWrite layout, source paragraph and text, plus the sizes set
		/// by FormatWithLineSpacing and UpdateOffsets. It owns Layout.
		/// </summary>
		private class ParagraphLayout : FrEt.TrED, IDisposable
		{
			public TextLayout1 Layout { get; set; }

			public W5A.m5g Source { get; set; }

			public Quaratia.Platform.RichTextServices.LineHeightOptions LineHeightOption { get; private set; }

			public srEa.RrEZ[] PieceMetrics { get; set; }

			public xrnm.wrnp JustifiedSize { get; set; }

			public double Offset { get; set; }

			public string Text { get; set; }

			public zalrevo.TextIndent ListInfo
			{
				get
				{
					return Source.ListInfo;
				}
			}

			public int TextLength
			{
				get
				{
					// Text includes the paragraph break for every paragraph except the last, as
					// built in Create.
					return Text.Length;
				}
			}

			public ParagraphLayout(Quaratia.Platform.RichTextServices.LineHeightOptions option)
			{
				LineHeightOption = option;
			}

			/// <summary>
			/// A second call does nothing, because Layout is set to null.
			/// </summary>
			public void Dispose()
			{
				if (Layout != null)
				{
					Layout.Dispose();
					Layout = null;
				}
			}
		}

		/// <summary>
		/// Owns its paragraphs; disposing it disposes every paragraph layout and empties the list.
		/// </summary>
		private class ComplexStringLayout : crEI.qrE9, IDisposable
		{
			private xrnm.wrnp size;
			private readonly List<RrE8.ParagraphLayout> paragraphs;

			public double Width
			{
				get
				{
					return Size.Width;
				}
			}

			public double Height
			{
				get
				{
					return Size.Height;
				}
			}

			public void Dispose()
			{
				GC.SuppressFinalize(this);
				foreach (RrE8.ParagraphLayout paragraph in Paragraphs)
				{
					paragraph.Dispose();
				}
				Paragraphs.Clear();
			}

			public xrnm.wrnp Size
			{
				get
				{
					return size;
				}
				// Setting Size reformats every paragraph at the new width and restacks the offsets
				// from the top.
				set
				{
					size = value;
					Reformat();
					UpdateOffsets(0);
				}
			}

			public Quaratia.Platform.RichTextServices.LineHeightOptions LineHeightOption { get; private set; }

			public xrnm.wrnp MaxSize { get; set; }

			public List<RrE8.ParagraphLayout> Paragraphs
			{
				get
				{
					return paragraphs;
				}
			}

			IEnumerable<FrEt.TrED> crEI.qrE9.Paragraphs
			{
				get
				{
					return Paragraphs;
				}
			}

			/// <summary>
			/// Returns the cached layout for this string, width and option when one is found.
			/// Otherwise it builds one paragraph layout per source paragraph, formats each at
			/// size.Width, stacks them and stores the result in the cache.
			/// </summary>
			public static RrE8.ComplexStringLayout Create(object renderString, xrnm.wrnp size, Quaratia.Platform.RichTextServices.LineHeightOptions option)
			{
				t5S.a5n source = (t5S.a5n)renderString;
				fjL.fjt.Prh7 key = new fjL.fjt.Prh7(source, size.Width, option, true);
				RrE8.ComplexStringLayout cached = RrE8.Cache[key];
				if (cached != null)
				{
					return cached;
				}
				RrE8.ComplexStringLayout layout = new RrE8.ComplexStringLayout();
				layout.LineHeightOption = option;
				for (int i = 0; i < source.Paragraphs.Count; i++)
				{
					W5A.m5g paragraph = source.Paragraphs[i];
					string text = (i == source.Paragraphs.Count - 1) ? paragraph.Text : paragraph.GetTextWithParagraphBreak();
					TextLayout1 textLayout = jrE7.KrE5.CreateTextLayout(paragraph, text, size);
					RrE8.ParagraphLayout item = new RrE8.ParagraphLayout(option);
					item.Layout = textLayout;
					item.Source = paragraph;
					item.Text = text;
					RrE8.FormatWithLineSpacing(item, (float)size.Width);
					layout.Paragraphs.Add(item);
				}
				layout.UpdateOffsets(0);
				RrE8.Cache[key] = layout;
				return layout;
			}

			private void Reformat()
			{
				double width = Size.Width;
				foreach (RrE8.ParagraphLayout paragraph in Paragraphs)
				{
					RrE8.FormatWithLineSpacing(paragraph, (float)width);
				}
			}

			/// <summary>
			/// Each paragraph's Offset is the sum of the JustifiedSize heights before it; for
			/// example, heights 20, 30 and 10 give 0, 20 and 50. With startIndex above 0, stacking
			/// resumes after the previous paragraph.
			/// </summary>
			private void UpdateOffsets(int startIndex = 0)
			{
				double offset = 0d;
				if (startIndex > 0)
				{
					RrE8.ParagraphLayout previous = Paragraphs[startIndex - 1];
					offset = previous.Offset + previous.JustifiedSize.Height;
				}
				for (int i = startIndex; i < Paragraphs.Count; i++)
				{
					RrE8.ParagraphLayout paragraph = Paragraphs[i];
					paragraph.Offset = (float)offset;
					offset += paragraph.JustifiedSize.Height;
				}
			}

			public ComplexStringLayout()
			{
				paragraphs = new List<RrE8.ParagraphLayout>();
			}
		}
	}
}
