/*
 * A text box that draws its document's text into a cached offscreen Direct2D bitmap and composites
 * it each paint. The paint also draws selection fills, strikethrough and underline lines, and a
 * blinking caret on the screen target. iqYh (re)creates the offscreen bitmap and its device
 * context. gqYe redraws the text into it and sets Lqtq once the cache is valid. OFVQ rebuilds the
 * cache only when Lqtq is false. Undo and Redo move recorded edits between the Dqtt and rqtd
 * stacks, first committing any pending edit held in zqtF.
 */
using System;
using System.Collections.Generic;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace MqYG
{
#pragma warning disable 1591
	public partial class cqY3 : DqMf.jqMQ, NqHr.GqHx, GVn3.aVnY, fVnE.sVnG, IDisposable
	{
		public new void gqGu(bool value)
		{
			if (value)
				B12G.C123.NotImplemented(0);
		}

		new public bool BqGl()
		{
			return rqtE;
		}

		public new void nqGa(bool value)
		{
			rqtE = value;
		}

		public oqob.jqoj Data
		{
			get
			{
				return bqw4;
			}
			set
			{
				// Disposes the old document before the new one is stored. The value must be
				// non-null, since lqov is called on it. It is stored before sqYo and gqYe run
				// because both read Data.
				oqob.jqoj previous = bqw4;
				if (previous != null)
					previous.Dispose();
				value.lqov(mqwL());
				bqw4 = value;
				sqYo();
				gqYe();
			}
		}

		public double Scale
		{
			get
			{
				lqHN.yqHg document = bqGx();
				// The document's scale (1 when there is no document) times BqGv(), e.g. 2 × 1.25 =
				// 2.5.
				return (document == null ? 1f : Fqiv.nqif.Scale(document)) * BqGv();
			}
		}

		public void iqYh()
		{
			// Does nothing until rqGL() has a value. Otherwise the old bitmap and context are
			// released and cleared first, so a missing root leaves both null and the cache marked
			// invalid.
			if (!rqGL().HasValue)
				return;
			if (FqGd() != null)
				((SharpDX.DisposeBase)FqGd()).Dispose();
			if (tqGo() != null)
				((SharpDX.DisposeBase)tqGo()).Dispose();
			MqGm(null);
			sqGQ(null);
			Lqtq = false;
			eqYQ();
			sqYo();
			var root = bqGx()?.Root;
			if (root == null)
				return;
			RenderTarget renderTarget = bqGx().tFVn().zqMU();
			CompatibleRenderTargetOptions compatibleRenderTargetOptions = CompatibleRenderTargetOptions.None;
			global::Geometry.Rect bounds = CqGT();
			// Sized to the rounded bounds and compatible with the document's render target. The
			// bitmap and the queried DeviceContext are taken as their own COM references, so
			// disposing this intermediate target in finally keeps them alive.
			SharpDX.Direct2D1.BitmapRenderTarget bitmapRenderTarget = new SharpDX.Direct2D1.BitmapRenderTarget(renderTarget, compatibleRenderTargetOptions, global::Quaratia.Platform.Tools.WindowsHelper.Size(bounds.Size.Round(0, MidpointRounding.AwayFromZero)));
			try
			{
				sqGQ(bitmapRenderTarget.Bitmap);
				MqGm(bitmapRenderTarget.QueryInterface<DeviceContext>());
				Lqtq = false;
			}
			finally
			{
				bitmapRenderTarget?.Dispose();
			}
		}

		private void sqYo()
		{
			// When OqwV() is false the layout width is unbounded. Otherwise it is the available
			// width in unscaled units, e.g. 300 / 1.5 = 200, falling back to float.MaxValue when
			// rqGL() is null.
			if (!OqwV())
			{
				Data.Width = float.MaxValue;
				return;
			}
			oqob.jqoj data = Data;
			double? width = rqGL()?.Width;
			double scale = Scale;
			double? scaledWidth = width / scale;
			data.Width = scaledWidth ?? float.MaxValue;
		}

		public double GqGR()
		{
			// The bottom of the last paragraph: its BFIB() offset plus its height. It expects at
			// least one paragraph, since zero gives index -1.
			dqhE.oqhG lastLine = Data.Paragraphs[Data.jqoZ() - 1];
			return lastLine.BFIB() + lastLine.qFIT().Height;
		}

		public void eqYQ()
		{
			uint blinkTime = hLHR.dLHC.uLju();
			// The caret is shown only if owv accepts the current selection rects, xq3R() holds,
			// and a document exists.
			bool showCaret = eVaz.mVap.owv(WqGJ()) && xq3R() && bqGx() != null;
			DqwJ = showCaret;
			bool blinks = blinkTime > 0u && !ELmT.xLmH.lLmj(blinkTime);
			// With no blink interval, or when lLmj rejects it, or when the caret is hidden, the
			// timer is stopped and DqwJ keeps its current value.
			if (!(blinks && showCaret))
			{
				bqw8?.Stop();
				return;
			}

			// The timer is created once, ticks YqYf every blinkTime milliseconds, and is reused
			// afterwards.
			if (bqw8 == null)
			{
				bqw8 = B12G.C123.O127().JLpI(lLQ0.ELQe.ULf1(551904));
				bqw8.sFxq(this.YqYf);
				bqw8.bFxM((int)blinkTime);
				bqw8.BFxs(true);
			}

			// Restarting gives a full interval before the next toggle after every caret update.
			bqw8.Stop();
			bqw8.Start();
		}

		private void YqYf(object sender, EventArgs e)
		{
			// Flips the blink phase and invalidates only the caret rectangle on the root.
			DqwJ = !DqwJ;
			global::Geometry.Rect insertionPointRect = Dq3m();
			bqGx()?.Root?.MLkv(insertionPointRect);
		}

		private IDisposable RqYv(xAkU.PAk1 graphics)
		{
			global::Geometry.Rect? clip = qqG1();
			if (!clip.HasValue)
				return null;
			clip = qqG1();
			global::Geometry.Rect clipRect = clip.Value;
			// Returns null when there is no clip or WA52 holds against rqG9(), so the caller's
			// null-conditional dispose skips the clip.
			if (clipRect.WA52(rqG9()))
				return null;
			return eAZd.PAZt.bAZo(graphics, clipRect, Quaratia.Platform.Drawing.CombineMode.Intersect, default(global::Quaratia.Geometry.Vector2D));
		}

		private KABK.fABu wqGP()
		{
			return OUrW.oUr0.GUrl(BackgroundColor, cqE4());
		}

		private KABK.fABu DqG4()
		{
			return OUrW.oUr0.oUra(BackgroundColor, cqE4());
		}

		public override bool OFVQ(xAkU.PAk1 graphics, List<global::Geometry.Rect> invalidRects)
		{
			// Refreshes a stale cache without invalidating, because this is already inside a
			// paint.
			if (!Lqtq)
				gqYe(false);
			double scale = Scale;
			global::Quaratia.Geometry.Vector2D origin = NqGA();
			global::Geometry.Rect bounds = CqGT();
			if (bounds.IsEmpty(false))
				return true;
			IDisposable clip = RqYv(graphics);
			try
			{
				// WqGJ runs first, so Cq34() is non-null for the caret check below. Each rect is
				// moved from layout space by the origin, shifted left by qqw2 × scale, and clipped
				// to bounds.
				foreach (global::Geometry.Rect selectionRect in WqGJ())
				{
					global::Geometry.Rect rect = selectionRect + origin;
					rect -= new global::Quaratia.Geometry.Vector2D(qqw2 * scale, 0.0);
					rect = rect.Intersection(bounds);
					graphics.aFg7(DqG4().pABp(), rect);
				}
				if (dqtZ != null)
				{
					foreach (global::Geometry.Rect strikethroughRect in dqtZ)
					{
						global::Geometry.Rect p = strikethroughRect + origin;
						p -= new global::Quaratia.Geometry.Vector2D(qqw2 * scale, 0.0);
						p = p.Intersection(bounds);
						// Strikethrough rects become 2-px lines on their bottom edge, inset 1 px
						// each side, in the wqGP colour at alpha 204.
						graphics.GFgX(new AxShape.AxLinePen(wqGP().WithAlpha(204), 2.0), p.Left + 1.0, p.Bottom, p.Right - 1.0, p.Bottom);
					}
				}
				if (NqtS != null)
				{
					foreach (global::Geometry.Rect uderlineRect in NqtS)
					{
						global::Geometry.Rect selectionRect2 = uderlineRect + origin;
						selectionRect2 -= new global::Quaratia.Geometry.Vector2D(qqw2 * scale, 0.0);
						selectionRect2 = selectionRect2.Intersection(bounds);
						// Underlines are 1 px wide and sit 1 px above the rect's bottom.
						graphics.GFgX(new AxShape.AxLinePen(wqGP().WithAlpha(204), 1.0), selectionRect2.Left + 1.0, selectionRect2.Bottom - 1.0, selectionRect2.Right - 1.0, selectionRect2.Bottom - 1.0);
					}
				}
				// The caret is drawn only when there is no selection and the blink phase is on.
				bool drawCaret = Cq34().Count == 0 && DqwJ;
				// When hqEx() holds, the caret is drawn before the text bitmap with a different
				// brush, so the text covers it. Otherwise it is drawn after the text.
				if (drawCaret && hqEx())
				{
					drawCaret = false;
					global::Geometry.Rect insertionPointRectNoSelection = Dq3m();
					insertionPointRectNoSelection.X -= qqw2 * scale;
					graphics.aFg7(gUig.yUir.zUBD().GL42().pABp(), insertionPointRectNoSelection);
				}
				uqAJ.IqA8 renderObject = bqGx().tFVn();
				if (renderObject != null)
				{
					var deviceContext = renderObject.zqMU();
					global::Quaratia.Geometry.Vector2D location = bounds.Location;
					deviceContext.DrawImage(tqGo(), global::Quaratia.Platform.Tools.WindowsHelper.Vector(location.ApplyPrecision()), InterpolationMode.Linear, CompositeMode.SourceOver);
				}
				if (drawCaret)
				{
					global::Geometry.Rect insertionPointRect = Dq3m();
					insertionPointRect.X -= qqw2 * scale;
					graphics.aFg7(wqGP().pABp(), insertionPointRect);
				}
			}
			finally
			{
				clip?.Dispose();
			}

			return true;
		}

		private List<global::Geometry.Rect> WqGJ()
		{
			// Selection rects are cached in Cq34() until gqYe clears them with Gq38(null). The
			// empty list is stored before filling, so with no selection it stays empty but counts
			// as computed.
			if (Cq34() != null)
				return Cq34();
			bool hasSelection = OqE9();
			Gq38(new List<global::Geometry.Rect>());
			if (hasSelection)
			{
				foreach (var (paragraphIndex, range) in Pq3q())
				{
					Cq34().AddRange(wqYn(Data[paragraphIndex], range));
				}
			}
			return Cq34();
		}

		private List<global::Geometry.Rect> wqYn(dqhE.oqhG paragraph, nIFf.KIFQ range)
		{
			List<global::Geometry.Rect> rects = new List<global::Geometry.Rect>();
			double scale = Scale;
			DAAo.LAAh listInfo = paragraph.ListInfo;
			double indent = listInfo.XAAS() * scale;
			bool browserLineHeight = Sq37() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser;
			// DirectWrite hit-tests the range's start and length, giving metrics in unscaled
			// layout units.
			SharpDX.DirectWrite.HitTestMetrics[] metrics = ((SharpDX.DirectWrite.TextLayout)paragraph.Layout).HitTestTextRange(range.DIFX, range.pIFZ, 0f, 0f);
			if (metrics.Length != 0)
			{
				VqBX.TqBW[] lines = paragraph.yFIb();
				int lineIndex = 0;
				int lineStart = 0;
				if (browserLineHeight)
				{
					for (; lineIndex < lines.Length; lineIndex++)
					{
						int lineEnd = lineStart + lines[lineIndex].yqBZ().Length;
						if (lineEnd > range.DIFX)
							break;
						lineStart = lineEnd;
					}
				}
				foreach (SharpDX.DirectWrite.HitTestMetrics metric in metrics)
				{
					// Each metric consumes one line and adds that line's bqBk() offset. Past the
					// last line, a default line is used.
					VqBX.TqBW line = browserLineHeight && lineIndex < lines.Length ? lines[lineIndex] : default(VqBX.TqBW);
					float lineOffset = browserLineHeight ? line.bqBk() : 0f;
					global::Geometry.Rect rect = global::Quaratia.Platform.Tools.WindowsHelper.Rect(metric) * scale;
					// The list indent and the paragraph's top BFIB() are both scaled before being
					// added.
					rect.Location = (global::Quaratia.Geometry.Vector2D)(rect.X + indent, rect.Y + lineOffset + paragraph.BFIB() * scale);
					rects.Add(rect);
					if (browserLineHeight)
					{
						lineStart += line.yqBZ().Length;
						lineIndex++;
					}
				}
			}
			return rects;
		}

		private void gqYe(bool invalidate = true)
		{
			if (!rqGL().HasValue)
				return;
			// Drops cached selection rects and oqwz even when there is no device context. In that
			// case Lqtq stays false.
			Gq38(null);
			oqwz = global::Geometry.Rect.Empty;
			if (FqGd() == null)
				return;
			using (global::Quaratia.Platform.Tools.WindowsHelper.BeginDraw(FqGd()))
			using (global::Quaratia.Platform.Tools.WindowsHelper.BeginDrawState(FqGd()))
			{
				float scale = (float)Scale;
				RawMatrix3x2 transform = ((RenderTarget)FqGd()).Transform;
				// The fractional part of the origin removed by ApplyPrecision, in unscaled units,
				// so text lines up with the snapped bitmap position.
				global::Quaratia.Geometry.Vector2D snapOffset = (NqGA() - NqGA().ApplyPrecision()) / (double)scale;
				global::Geometry.Rect bounds = CqGT();
				// Offset of bounds from the origin in unscaled units, e.g. (120 − 100) / 2 = 10.
				global::Quaratia.Geometry.Vector2D boundsOffset = (bounds.Location - NqGA()) / (double)scale;
				transform = SharpDX.Matrix3x2.Scaling(scale) * (SharpDX.Matrix3x2)transform;
				// Multiplied on the left, so the translation applies before scaling. That is why
				// the offsets above are divided by scale.
				transform = SharpDX.Matrix3x2.Translation((float)(-qqw2) + (float)snapOffset.X - (float)boundsOffset.X, (float)snapOffset.Y - (float)boundsOffset.Y) * (SharpDX.Matrix3x2)transform;
				((RenderTarget)FqGd()).Transform = transform;
				((RenderTarget)FqGd()).Clear(null);
				QqB5.gqBP.yqYr(FqGd(), Data, rqG9().Size.ToRect(), Quaratia.Platform.AxStringAlignment.Near, false, new global::Geometry.Rect(boundsOffset, bounds.Size / Scale));
			}
			Lqtq = true;
			if (invalidate)
				bqGx().Root?.MLkv(rqG9());
		}

		public bool IL7J()
		{
			return Pqtw;
		}

		public void cL72(bool value)
		{
			Pqtw = value;
		}

		public bool zLeP()
		{
			// Undo is possible only while Pqtw is enabled and the undo stack is non-empty. nLe5
			// applies the same rule to the redo stack.
			if (!IL7J())
				return false;
			return Dqtt.Count > 0;
		}

		public bool nLe5()
		{
			if (!IL7J())
				return false;
			return rqtd.Count > 0;
		}

		public void VqY0()
		{
			Dqtt.Clear();
			rqtd.Clear();
		}

		public void Undo()
		{

			IDisposable disposableLock = uqYd();
			try
			{
				// Commits any pending edit first, so it becomes the entry undone here.
				RqYX();
				if (Dqtt.Count == 0)
					return;
				KqnU edit = Dqtt[Dqtt.Count - 1];
				Data.Paragraphs.Dqnk();
				// Swaps in the paragraphs recorded by the edit, relays them at the current width,
				// and restores the four selection values from the Nqnw() tuple.
				Data.Paragraphs.pqn7(edit.Xqnq());
				edit.CqnT().Oqhh(edit.lqni(), default(global::Geometry.Size2D));
				QqB5.gqBP.uqBJ(edit.CqnT(), (float)Data.Width);
				Data.Fqot(edit.Nqnw().Item1.KqYM());
				oqYw();
				Data.IqoQ();
				bqt6 = edit.Nqnw().Item1;
				QqtP = edit.Nqnw().Item2;
				Eqt5 = edit.Nqnw().Item3;
				Wqt4 = edit.Nqnw().Item4;
				// The edit moves from the undo stack to the redo stack, then the text cache is
				// redrawn.
				Dqtt.RemoveAt(Dqtt.Count - 1);
				rqtd.Add(edit);
				oqYw();
				gqYe();
			}
			finally
			{
				disposableLock?.Dispose();
			}
		}

		public void Redo()
		{
			IDisposable disposableLock = uqYd();
			try
			{
				RqYX();
				if (rqtd.Count == 0)
					return;
				KqnU edit = rqtd[rqtd.Count - 1];
				Data.Paragraphs.Dqnk();
				Data.Paragraphs.pqn7(edit.Uqns());
				edit.CqnT().Oqhh(edit.aqn3(), default(global::Geometry.Size2D));
				// Mirrors Undo using the edit's Uqns(), aqn3() and Lqnm() state, and moves the
				// edit back onto the undo stack.
				Data.Fqot(edit.Lqnm().Item1.KqYM());
				Data.IqoQ();
				bqt6 = edit.Lqnm().Item1;
				QqtP = edit.Lqnm().Item2;
				Eqt5 = edit.Lqnm().Item3;
				Wqt4 = edit.Lqnm().Item4;
				rqtd.RemoveAt(rqtd.Count - 1);
				Dqtt.Add(edit);
				oqYw();
				gqYe();
			}
			finally
			{
				disposableLock?.Dispose();
			}
		}

		public bool YqGp() => zqtF != null;
		public void NqYW(dqhE.oqhG paragraph)
		{
			cqY3.KqnU edit = new cqY3.KqnU();
			edit.BqnA(this, paragraph);
			// Replaces any pending edit without committing it.
			zqtF = edit;
		}

		public void RqYX()
		{
			if (!YqGp())
				return;
			// eqnM finalizes the pending edit before it is cleared, so it is committed only once.
			zqtF.eqnM();
			zqtF = null;
		}

		public void RqYZ()
		{
			IDisposable disposableLock = uqYd();
			try
			{
				// Runs KqYS(true) while the uqYd() disposable is held.
				KqYS(true);
			}
			finally
			{
				disposableLock?.Dispose();
			}
		}
	}
#pragma warning restore 1591
}
