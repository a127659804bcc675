/*
 * Editing support for a text control: caret and word-selection helpers, horizontal scrolling that
 * keeps the caret in view, and mouse-button state. It also has handler add/remove pairs and
 * formatting properties. Every format getter reads the merged selection format from yqEo, which
 * rebuilds it lazily from the selected ranges. Every format setter builds a Dqdd with one field
 * set, tags it with the DxTextProps flag for that field and passes it to Rq3X. Rq3X applies the
 * change to Data inside two disposable scopes, updates the caret format and calls gqYe(true).
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using Quaratia.Platform.Win32.Direct2d.Text;
using SharpDX.DirectWrite;
using DqMf;
using NqHr;
using GVn3;
using fVnE;
using XqYU;
using lIy9;
using kqYY;
using dqhE;
using dAPE = global::Quaratia.Geometry.Vector2D;
using v14U;
using HqmH;
using nIFf;
using FontServices;
using rqd1;
using Rqdm;
using Quaratia.Platform.Tools;
using gAlY;
using KABK;
using DAAo;
using iO8F;
using lLQ0;
using Utilities.Numerics;
using UO8i;
using lqHN;

namespace MqYG
{
	public partial class cqY3 : jqMQ, GqHx, aVnY, sVnG, IDisposable
	{
		/// <summary>
		/// Makes sure yq3u holds a value, creating a tqYB if it is null. It then lets the paragraph
		/// fill it from the character before the caret. For example, a caret at 5 reads from 4, and
		/// a caret at 0 stays at 0.
		/// </summary>
		private void gq3o()
		{
			if (yq3u() == null)
			{
				oq3K(new tqYB());
			}
			MqY1 position = oqEq();
			if (position.Location > 0)
			{
				position.Location = position.Location - 1;
			}
			oqhG paragraph = zqEF();
			paragraph.UqhX(yq3u(), position.Location);
		}

		/// <summary>
		/// The mode order follows which end comes first, so each end searches outward. QqtP and
		/// Wqt4 become signed offsets from bqt6 and Eqt5 to the found boundary plus the extra
		/// count. For example, bqt6 at 10 with a boundary at 7 and an extra of 0 gives QqtP = -3.
		/// </summary>
		private void sq3Q()
		{
			SetSelectionMode startMode;
			SetSelectionMode endMode;
			if (bqt6 <= Eqt5)
			{
				startMode = SetSelectionMode.LeftWord;
				endMode = SetSelectionMode.RightWord;
			}
			else
			{
				startMode = SetSelectionMode.RightWord;
				endMode = SetSelectionMode.LeftWord;
			}
			ValueTuple<MqY1, int> startResult = nq3b(startMode, bqt6, 0, false);
			MqY1 item = startResult.Item1;
			int item2 = startResult.Item2;
			QqtP = item.Location - bqt6.Location + item2;
			ValueTuple<MqY1, int> endResult = nq3b(endMode, Eqt5, 0, false);
			item = endResult.Item1;
			item2 = endResult.Item2;
			Wqt4 = item.Location - Eqt5.Location + item2;
		}

		/// <summary>
		/// Scrolls qqw2 only when the caret x lies outside the visible width. That width is the
		/// viewport divided by Scale, so it is in layout units.
		/// </summary>
		private void Vq3f(bool a)
		{
			MqY1 position = oqEq();
			TextLayout1 textLayout = Data.Paragraphs[position.KqYM()].Layout;
			textLayout.HitTestTextPosition(position.Location, false, out float num, out _);
			if (a && hqEx())
			{
				// When a is true and hqEx holds, the offset from RqG0 is added to the caret x
				// before the check.
				num = num + (float)RqG0();
			}
			global::Geometry.Rect viewport = rqG9();
			global::Geometry.Size2D size = viewport.Size / Scale;
			if (num < qqw2 + 0.0)
			{
				// Scrolling left is clamped at 0.
				qqw2 = Math.Max(0.0, num - 0.0);
				gqYe(a: true);
				return;
			}
			if (!(num > qqw2 + size.Width - 0.0))
			{
				return;
			}
			float num2 = textLayout.Metrics.Width;
			// For example, with qqw2 = 0, a visible width of 100 and num = 150, a layout 400 wide
			// gives min(300, 50) = 50.
			qqw2 = Math.Min(num2 - size.Width, num + 0.0 - size.Width);
			gqYe(a: true);
		}

		private void nq3v()
		{
			Pq3n(ref Eqt5);
		}

		/// <summary>
		/// Clamps the location to the paragraph's sFIY value, so a position left past the paragraph
		/// end is pulled back onto it.
		/// </summary>
		private void Pq3n(ref MqY1 pos)
		{
			oqhG paragraph = Data.Paragraphs[pos.KqYM()];
			if (pos.Location > paragraph.sFIY())
			{
				pos.Location = paragraph.sFIY();
			}
		}

		/// <summary>
		/// A right button clears the same flag as the left button and also passes an I141 built
		/// from the point to MFIU.
		/// </summary>
		private void Iq3e(dAPE what, AxMouseButtons button)
		{
			if (button == AxMouseButtons.Left)
			{
				kqtk = false;
			}
			else if (button == AxMouseButtons.Middle)
			{
				Sqt7 = false;
			}
			else if (button == AxMouseButtons.Right)
			{
				kqtk = false;
				MFIU(new I141(what));
			}
		}

		/// <summary>
		/// Each pair adds or removes a handler on one of four handler lists: AqtJ, yqt2, yqtp and
		/// kqtz.
		/// </summary>
		[SpecialName]
		public void yqwX(EventHandler<O155.J15P> value)
		{
			AqtJ.Add(value, true);
		}

		[SpecialName]
		public void mqwZ(EventHandler<O155.J15P> value)
		{
			AqtJ.Remove(value);
		}

		[SpecialName]
		public void uqwu(EventHandler value)
		{
			yqt2.Add(value, true);
		}

		[SpecialName]
		public void NqwK(EventHandler value)
		{
			yqt2.Remove(value);
		}

		[SpecialName]
		public void Aqwa(EventHandler value)
		{
			yqtp.Add(value, true);
		}

		[SpecialName]
		public void Uqwk(EventHandler value)
		{
			yqtp.Remove(value);
		}

		[SpecialName]
		public void RqwD(EventHandler<O155.J15P> a)
		{
			kqtz.Add(a, true);
		}

		[SpecialName]
		public void OqwC(EventHandler<O155.J15P> a)
		{
			kqtz.Remove(a);
		}

		/// <summary>
		/// Lazily fills a missing Format by merging the selected ranges through Data.Aqod and
		/// storing the result with Tq3p. The second pq32 call returns that stored value.
		/// </summary>
		[SpecialName]
		public Yqm9 yqEo()
		{
			Yqm9 selection = pq32();
			if (selection.Format == null)
			{
				List<ValueTuple<int, KIFQ>> list = Pq3q();
				Tq3p(Data.Aqod(list));
			}
			return pq32();
		}

		/// <summary>
		/// Setters in this group call .Value on a nullable argument, so a null value throws
		/// InvalidOperationException before anything changes.
		/// </summary>
		public FontSpec Font
		{
			set
			{
				Rq3X(DxTextPropsExtensions.FromFont(value));
			}
		}

		public string FontName
		{
			get
			{
				return yqEo().vqmt();
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.vqdf(value);
				Rq3X((Yqm9)(dqdd, DxTextProps.FontFamilyName));
			}
		}

		public double? FontSize
		{
			get
			{
				return yqEo().FontSize;
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.FontSize = (float)value.Value;
				Rq3X((Yqm9)(dqdd, DxTextProps.FontSize));
			}
		}

		public int? Weight
		{
			get
			{
				return yqEo().bqmo();
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.FontWeight = (FontWeight)value.Value;
				Rq3X((Yqm9)(dqdd, DxTextProps.FontWeight));
			}
		}

		[SpecialName]
		public AxFontStyle? EqEZ()
		{
			return yqEo().vqm0();
		}

		[SpecialName]
		public void hqES(AxFontStyle? value)
		{
			Dqdd dqdd = new Dqdd();
			dqdd.FontStyle = global::Quaratia.Platform.Tools.WindowsHelper.Font(value.Value);
			Rq3X((Yqm9)(dqdd, DxTextProps.FontStyle));
		}

		public int? Stretch
		{
			get
			{
				return yqEo().vqmv();
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.FontStretch = (FontStretch)value.Value;
				Rq3X((Yqm9)(dqdd, DxTextProps.FontStretch));
			}
		}

		public bool? Underline
		{
			get
			{
				return yqEo().jqmu();
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.RqdD(value.Value);
				Rq3X((Yqm9)(dqdd, DxTextProps.HasUnderline));
			}
		}

		public qAlB ForeGroundFill
		{
			get
			{
				return yqEo().Fill;
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.Color = value.Color;
				Rq3X((Yqm9)(dqdd, DxTextProps.Color));
			}
		}

		public double? CharacterSpacing
		{
			get
			{
				return yqEo().CharacterSpacing;
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.CharacterSpacing = (float)value.Value;
				Rq3X((Yqm9)(dqdd, DxTextProps.CharacterSpacing));
			}
		}

		[SpecialName]
		public fABu KqE6()
		{
			// Returns Black when no fill is set.
			qAlB forgroundFill = ForeGroundFill;
			if (forgroundFill != null)
			{
				return forgroundFill.Color;
			}
			return fABu.Black;
		}

		[SpecialName]
		public void RqEP(fABu value)
		{
			Dqdd dqdd = new Dqdd();
			dqdd.Color = value;
			Rq3X((Yqm9)(dqdd, DxTextProps.Color));
		}

		[SpecialName]
		public bool cqE4()
		{
			return eqdx;
		}

		[SpecialName]
		public void pqE8(bool value)
		{
			eqdx = value;
		}

		public AxStringAlignment? HorizontalAlignment
		{
			get
			{
				return global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(yqEo().HorizontalAlignment);
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.HorizontalAlignment = global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(value.Value);
				Rq3X((Yqm9)(dqdd, DxTextProps.HorizontalAlignment));
			}
		}

		public double? LineSpacing
		{
			get
			{
				return yqEo().LineSpacing;
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.LineSpacing = value.Value;
				Rq3X((Yqm9)(dqdd, DxTextProps.HorizontalAlignment));
			}
		}

		public LAAh? ListInfo
		{
			get
			{
				return yqEo().ListInfo;
			}
			set
			{
				Dqdd dqdd = new Dqdd();
				dqdd.ListInfo = value.Value;
				Rq3X((Yqm9)(dqdd, DxTextProps.ListInfo));
			}
		}

		public Quaratia.Platform.Controls.Capabilities Capabilities
		{
			get
			{
				return rqdr;
			}
			set
			{
				rqdr = value;
			}
		}

		[SpecialName]
		public bool OqwV()
		{
			return Pqdg;
		}

		[SpecialName]
		public void zqwI(bool value)
		{
			Pqdg = value;
			sqYo();
		}

		[SpecialName]
		public bool nqw1()
		{
			return UqdN;
		}

		[SpecialName]
		public void PqwU(bool value)
		{
			UqdN = value;
		}

		[SpecialName]
		public bool gqwA()
		{
			return Pqdc;
		}

		[SpecialName]
		public void YqwM(bool value)
		{
			Pqdc = value;
		}

		[SpecialName]
		public bool mqwL()
		{
			return lqdV;
		}

		/// <summary>
		/// Besides storing the flag, this also forwards it to Data and switches off Pqdg and UqdN.
		/// The zqwI call also runs sqYo. gqYe(true) runs last.
		/// </summary>
		[SpecialName]
		public void xqwF(bool value)
		{
			lqdV = value;
			Data.lqov(value);
			zqwI(value: false);
			PqwU(value: false);
			gqYe(a: true);
		}

		/// <summary>
		/// Font size, character spacing and line spacing are converted from pixels to points. The
		/// other values are copied as they are.
		/// </summary>
		public FilledTextStyle GetSelectionStyle()
		{
			List<ValueTuple<int, KIFQ>> ranges = Pq3q();
			Yqm9 sel = Data.Aqod(ranges);
			FilledTextStyle lO8L = new FilledTextStyle(ELQe.ULf1(552066), true);
			lO8L.tO8u().wFgc(sel.vqmt());
			lO8L.iOJq().wFgc((object)NumericExtensions.PixelsToPoints(sel.FontSize));
			lO8L.YOJy().wFgc((object)sel.bqmo());
			lO8L.kOJU().wFgc((object)sel.vqm0());
			lO8L.AOJA().wFgc((object)sel.vqmv());
			lO8L.hOJT().wFgc((object)sel.jqmu());
			lO8L.XOJm().wFgc(sel.Fill);
			lO8L.xOJb().wFgc((object)NumericExtensions.PixelsToPoints(sel.CharacterSpacing));
			lO8L.HOJE().wFgc((object)sel.sqml());
			lO8L.WOJX().wFgc((object)sel.vqmD());
			lO8L.IOJz().wFgc((object)sel.ListInfo);
			lO8L.TOJ2().wFgc((object)NumericExtensions.PixelsToPoints(sel.LineSpacing));
			lO8L.POJB().wFgc((object)sel.TextBaseline);
			return lO8L;
		}

		public bool xq30()
		{
			return false;
		}

		/// <summary>
		/// Does nothing when fqGS reports true. Otherwise the style is converted to a
		/// DxTextProps-tagged format and applied.
		/// </summary>
		public void Oq3W(zO8b textStyle, bool includeImageFill = false)
		{
			if (xq30() && RqEt())
			{
				return;
			}
			if (fqGS())
			{
				return;
			}
			Rq3X(DxTextPropsExtensions.FromStyle(textStyle));
		}

		/// <summary>
		/// Returns early when dqmB reports false for the new format against the current one.
		/// </summary>
		public void Rq3X(Yqm9 sel, IEnumerable<ValueTuple<int, KIFQ>> applyToFormatMap = null)
		{
			Yqm9 current = yqEo();
			if (!current.dqmB(sel))
			{
				return;
			}
			// Clears the stored format so the next yqEo call rebuilds it from the changed text.
			Tq3p((Yqm9)((Dqdd)null, DxTextProps.None));
			KqnU changeScope = new KqnU();
			// Sort orders the two selection ends, and Item1 is the earlier one. Its paragraph is
			// the one handed to the change scope.
			MqY1 item = Sort(LqEA(), oqEq()).Item1;
			IDisposable disposable = uqYd();
			try
			{
				IDisposable disposable2 = changeScope.SqnO(this, Data.Paragraphs[item.KqYM()]);
				try
				{
					IEnumerable<ValueTuple<int, KIFQ>> applyToFormatMap2;
					// No range list is passed when BqGl is false. Otherwise the caller's ranges
					// are used, or the current selection ranges when the caller passed none.
					if (!BqGl())
					{
						applyToFormatMap2 = null;
					}
					else if (applyToFormatMap == null)
					{
						applyToFormatMap2 = Pq3q();
					}
					else
					{
						applyToFormatMap2 = applyToFormatMap;
					}
					oqYw();
					Data.aqoh(sel, applyToFormatMap2);
					// Only a call without explicit ranges updates the caret format. A missing
					// caret format is rebuilt from the text, and an existing one has sel merged
					// into it.
					if (applyToFormatMap == null)
					{
						if (yq3u() == null)
						{
							gq3o();
						}
						else
						{
							sel.rqmb(yq3u());
						}
					}
				}
				finally
				{
					// The inner scope is disposed before the outer one, and both are disposed even
					// if applying throws.
					disposable2?.Dispose();
				}
			}
			finally
			{
				disposable?.Dispose();
			}
			gqYe(a: true);
		}

		internal void Pq3Z()
		{
			// Passes this control to the host root's Eqqr. Nothing happens when the host or its
			// root is null.
			yqHg host = bqGx();
			host?.Root?.Eqqr(this);
		}
	}
}
