/*
 * Edits a list of paragraphs held in Data: it splits a paragraph or inserts a soft break at the
 * caret, changes a list's indent level, deletes backward or forward, merges neighbouring
 * paragraphs and inserts typed text. Text changes run inside a scope from new KqnU().SqnO(this,
 * paragraph), then call oqYw, place the caret through mq3T and call gqYe(true). Typed characters
 * go from vFV5 to VqYR, which may first offer them to GLaE, and are then inserted by uqY6, with
 * the Mqtf flag set only during that insertion. Mouse input is mapped to local coordinates by
 * sqYz, and eqEU keeps the OqtD drag flag in step with bqGx().
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Win32.Direct2d.Text;
using static Quaratia.Win32Wrapper.User32;

namespace MqYG
{
	public partial class cqY3 : DqMf.jqMQ, NqHr.GqHx, GVn3.aVnY, fVnE.sVnG, System.IDisposable
	{
		/// <summary>
		/// In hyperlink text, the break only goes ahead when the selection is collapsed and Lq3H
		/// accepts the caret. On an empty list paragraph (sFIY() is 0), it clears the list
		/// formatting and does not split.
		/// </summary>
		private void HqYa(bool softBreak, bool forceSoftBreak)
		{
			if (yq3u().Hyperlink != null)
			{
				(XqYU.MqY1, XqYU.MqY1) tuple = Sort(oqEq(), LqEA());
				if (tuple.Item1 != tuple.Item2 || !Lq3H(tuple.Item1))
				{
					return;
				}
			}
			RqYX();
			if (rqEm())
			{
				XqYU.MqY1 caret = oqEq();
				if (caret.LqYT())
				{
					DAAo.LAAh listInfo = ListInfo.Value;
					if (listInfo.oAAK() && zqEF().sFIY() == 0)
					{
						ListInfo = DAAo.LAAh.HAAk;
						return;
					}
				}
			}
			RqYZ();
			if (softBreak | forceSoftBreak)
			{
				dqhE.oqhG current = zqEF();
				if (!YqGp())
				{
					NqYW(current);
				}
				// Inserts the text from ULf1(2700) inside the paragraph, so the paragraph is not
				// split.
				current.yqhP(oqEq().Location, lLQ0.ELQe.ULf1(2700), yq3u());
				oqYw();
				mq3T((SetSelectionMode)1, false, null, null, false, false, false);
				RqYX();
				gqYe(true);
				bqGx().Update();
				return;
			}
			XqYU.MqY1 start = oqEq();
			dqhE.oqhG paragraph = zqEF();
			using (new KqnU().SqnO(this, paragraph))
			{
				// Covers the caret to the end of the paragraph, e.g. caret 3 in a 10-character
				// paragraph gives (3, 7).
				nIFf.KIFQ range = (nIFf.KIFQ)(start.Location, paragraph.sFIY() - start.Location);
				M1kH.V1k9 content;
				if (yq3u().Hyperlink != null)
				{
					Rqdm.Dqdd format = yq3u();
					int index = start.KqYM();
					// Starts with the caret's own paragraph and walks back through earlier ones,
					// using each one's first format, until a format without a hyperlink is found
					// or index drops below zero.
					for (; index >= 0 && format.Hyperlink != null; format = Data[index].kqhZ(0), index--)
					{
					}
					if (format.Hyperlink != null)
					{
						format = yq3u().Rqdh();
						format.Hyperlink = null;
					}
					content = rqd1.DxTextPropsExtensions.ToParagraph(format);
				}
				else
				{
					content = paragraph.Mqhd(range, true, yq3u(), true);
				}
				// The tail is removed only after Mqhd has copied it, because Mqhd reads the same
				// range.
				paragraph.Nqhe(range);
				Data.dqoG(start.KqYM() + 1, content, default(global::Geometry.Size2D));
				oqYw();
				mq3T(SetSelectionMode.Point, false, (XqYU.MqY1)(start.KqYM() + 1, 0), null, true, false, false);
				gqYe(true);
			}
		}

		/// <summary>
		/// Returns true only when the change was applied. That needs an empty selection, the caret
		/// at location 0 and a list paragraph. For example, level 2 with outdent becomes level 1.
		/// </summary>
		private bool bqYk(bool outdent)
		{
			XqYU.MqY1 caret = oqEq();
			if (!rqEm() || caret.Location != 0)
			{
				return false;
			}
			dqhE.oqhG paragraph = Data[caret.KqYM()];
			DAAo.LAAh listInfo = paragraph.ListInfo;
			if (!listInfo.oAAK())
			{
				return false;
			}
			int delta = outdent ? -1 : 1;
			HqmH.Yqm9 change = default(HqmH.Yqm9);
			change.CqmE(DxTextProps.ListInfo);
			Rqdm.Dqdd format = new Rqdm.Dqdd();
			listInfo = paragraph.ListInfo;
			format.ListInfo = DAAo.LAAh.kAAQ(listInfo.IndentLevel + delta);
			change.Format = format;
			Rq3X(change, new (int, nIFf.KIFQ)[1]
			{
				(caret.KqYM(), nIFf.KIFQ.lIFW)
			});
			return true;
		}

		/// <summary>
		/// Deletes the cluster that starts at the caret, which the layout hit test finds. With
		/// wholeWord, it deletes up to where selection mode 7 leaves the caret. A non-empty
		/// selection is handed to RqYZ, and when Lq3H accepts the caret the next paragraph is
		/// merged in.
		/// </summary>
		private void LqY7(bool groupUndo, bool wholeWord)
		{
			XqYU.MqY1 caret = oqEq();
			if (caret != LqEA())
			{
				RqYZ();
				return;
			}
			if (Aq39(caret))
			{
				return;
			}
			dqhE.oqhG paragraph = zqEF();
			if (Lq3H(caret))
			{
				BqYC(Eqt5.KqYM() + 1, false);
				return;
			}
			SharpDX.DirectWrite.HitTestMetrics hitTestMetrics = paragraph.Layout.HitTestTextPosition(caret.Location, false, out float x, out float y);
			// Passing null to using is allowed, so the undo scope exists only when groupUndo is
			// true.
			using (groupUndo ? new KqnU().SqnO(this, zqEF()) : null)
			{
				if (wholeWord)
				{
					mq3T((SetSelectionMode)7, false, null, null, true, false, false);
					zqEF().Nqhe((nIFf.KIFQ)(hitTestMetrics.TextPosition, oqEq().Location - hitTestMetrics.TextPosition));
				}
				else
				{
					paragraph.Nqhe((nIFf.KIFQ)(hitTestMetrics.TextPosition, hitTestMetrics.Length));
				}
				oqYw();
				mq3T(SetSelectionMode.Point, false, (XqYU.MqY1)(caret.KqYM(), hitTestMetrics.TextPosition), null, true, false, false);
			}
			gqYe(true);
		}

		/// <summary>
		/// Clears list formatting at an LqYT caret, merges into the previous paragraph at location
		/// 0 unless this is paragraph 0, and otherwise moves with mode 6 or 2 and deletes back to
		/// the old location.
		/// </summary>
		private void FqYD(bool wholeWord)
		{
			XqYU.MqY1 caret = oqEq();
			if (caret != LqEA())
			{
				RqYZ();
				return;
			}
			dqhE.oqhG paragraph = Data[caret.KqYM()];
			if (caret.LqYT())
			{
				DAAo.LAAh listInfo = paragraph.ListInfo;
				if (listInfo.oAAK())
				{
					HqmH.Yqm9 change = default(HqmH.Yqm9);
					change.CqmE(DxTextProps.ListInfo);
					Rqdm.Dqdd format = new Rqdm.Dqdd();
					format.ListInfo = DAAo.LAAh.HAAk;
					change.Format = format;
					Rq3X(change, null);
					return;
				}
			}
			if (caret.fqY9())
			{
				return;
			}
			if (caret.KqYM() != 0 && caret.Location <= 0)
			{
				BqYC(caret.KqYM(), true);
				return;
			}
			using (new KqnU().SqnO(this, zqEF()))
			{
				if (wholeWord)
				{
					// Saves the location before the move, so the deletion covers the span the move
					// stepped over.
					int location = Eqt5.Location;
					mq3T((SetSelectionMode)6, false, null, null, true, false, false);
					zqEF().Nqhe((nIFf.KIFQ)(Eqt5.Location, location - Eqt5.Location));
				}
				else
				{
					mq3T((SetSelectionMode)2, false, null, null, true, false, false);
					zqEF().Nqhe((nIFf.KIFQ)(Eqt5.Location, 1));
				}
				oqYw();
			}
			gqYe(true);
		}

		/// <summary>
		/// Appends Data[index] to Data[index - 1] and removes Data[index], so index must be at
		/// least 1.
		/// </summary>
		private void BqYC(int index, bool moveCaret)
		{
			dqhE.oqhG previous = Data[index - 1];
			dqhE.oqhG next = Data[index];
			using (new KqnU().SqnO(this, previous))
			{
				if (moveCaret)
				{
					mq3T((SetSelectionMode)2, false, null, null, true, false, false);
				}
				M1kH.V1k9 merged = previous.Mqhd(null, true, null, false);
				M1kH.V1k9 appended = next.Mqhd(null, true, null, false);
				merged.Inlines.AddRange(appended.Inlines);
				Data.Qqo3(index, 1);
				previous.Oqhh(merged, default(global::Geometry.Size2D));
				oqYw();
			}
			gqYe(true);
		}

		public override bool vFV5(pLcp.mLc2 element, ref GLUU.ELU1 input)
		{
			int codePoint = input.sLUq();
			// Code points below 32 and 127 are refused, so control characters are never inserted
			// as text.
			if (codePoint < 32 || codePoint == 127)
			{
				return false;
			}
			// A code point above 0xFFFF becomes two UTF-16 chars, so the caret later advances by
			// 2.
			string text = char.ConvertFromUtf32(codePoint);
			return VqYR(input, text);
		}

		private bool pqEV()
		{
			return Mqtf;
		}

		private void XqEI(bool value)
		{
			Mqtf = value;
		}

		private bool VqYR(GLUU.ELU1 input, string text)
		{
			if (input.cLUj())
			{
				return false;
			}
			bool dispatched = false;
			try
			{
				if (text.Length == 0)
				{
					return uqY6(text);
				}
				S18i.p18b key = global::Quaratia.Platform.Tools.WindowsHelper.KeyArgs(input);
				// Ctrl or Alt stops the text from being wrapped for GLaE. When W1J5 reports it
				// handled, the text is not inserted.
				if (!key.L18v() && !eVaz.mVap.IVRU(Dqto, key.l18X()))
				{
					bool modifierDown = hLHR.dLHC.OLjw(VirtualKey.CONTROL).ULHe() | hLHR.dLHC.OLjw(VirtualKey.MENU).ULHe();
					j1J6.r1JR keyData = !modifierDown ? new j1J6.r1JR(text) : null;
					if (keyData != null)
					{
						GLaE(keyData);
						if (keyData.W1J5())
						{
							return true;
						}
						dispatched = true;
					}
				}
				AxKeys axKeys = key.Q18m();
				// For these two key combinations, the input is consumed without inserting when
				// nqw1 returns false.
				if (axKeys == (AxKeys.Back | AxKeys.LineFeed | AxKeys.Control | AxKeys.Alt) || axKeys == (AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift | AxKeys.Control | AxKeys.Alt))
				{
					if (!nqw1())
					{
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				l1pl.H1pK.x1pa(ex);
			}
			XqEI(dispatched);
			bool result = uqY6(text);
			XqEI(false);
			return result;
		}

		private bool uqY6(string text)
		{
			bool result = false;
			using (uqYd())
			{
				// With an empty selection and LqEg true, the next cluster is deleted first.
				// Otherwise RqYZ handles the selection.
				if (rqEm() && LqEg())
				{
					LqY7(true, false);
				}
				else
				{
					RqYZ();
				}
				dqhE.oqhG paragraph = zqEF();
				if (!YqGp())
				{
					NqYW(paragraph);
				}
				paragraph.yqhP(oqEq().Location, text, yq3u());
				oqYw();
				mq3T(SetSelectionMode.Point, false, oqEq() + text.Length, null, false, false, false);
				gqYe(true);
				bqGx().Update();
				result = true;
			}
			return result;
		}

		public void mqY4()
		{
			Dqte = false;
			aqtu = false;
			Mqtl = IntPtr.Zero;
			NqtS = null;
			nqtv = null;
			dqtZ = null;
			Bqtn = 0;
		}

		/// <summary>
		/// True when bit 0x10000 of the value returned by hLmi is clear.
		/// </summary>
		public bool KqY8()
		{
			return (ELmT.xLmH.hLmi(JLwG.gLw3.qLwX(Hqt0, 4u)) & 0x10000u) == 0u;
		}

		public void pqYJ()
		{
			Hqt0 = hLHR.dLHC.iLjc(0u);
			ELmT.xLmH.WLmG(Hqt0, out int layoutId, out int languageId);
			kqtW = languageId == 1041;
			dqtX = languageId == 1042;
		}

		/// <summary>
		/// Width of the character at offset Bqtn + 1 past the caret, scaled and never below iqtG.
		/// For example, edges at 20 and 30 with Scale 1.5 give 15.
		/// </summary>
		private double zqY2()
		{
			SharpDX.DirectWrite.TextLayout1 layout = zqEF().Layout;
			XqYU.MqY1 position = oqEq() + Bqtn + 1;
			layout.HitTestTextPosition(position.Location, false, out float right, out _);
			layout.HitTestTextPosition(Math.Max(position.Location - 1, 0), false, out float left, out _);
			return Math.Max((right - left) * Scale, (double)iqtG);
		}

		private void pqYp()
		{
			// Dqte guards the call so Mqtl is passed to TLwY only once.
			if (Dqte)
			{
				TLwF.JLwL.TLwY(Mqtl);
				Dqte = false;
			}
		}

		private bool DqE1()
		{
			return OqtD;
		}

		private void eqEU(bool value)
		{
			if (value)
			{
				bqGx().gFIx();
			}
			else
			{
				bqGx().RFV8();
			}
			OqtD = value;
		}

		/// <summary>
		/// local uses rqG9's origin and Scale, but the bounds test uses the unmapped point. For
		/// example, point (110, 60), origin (100, 50) and Scale 2 give local (5, 5).
		/// </summary>
		public bool sqYz(global::Quaratia.Geometry.Vector2D point, out global::Quaratia.Geometry.Vector2D local)
		{
			global::Geometry.Rect origin = rqG9();
			local = (point - origin.Location) / Scale;
			global::Geometry.Rect bounds = CqGT();
			return bounds.Contains(point);
		}

		/// <summary>
		/// Simulates a press: it focuses this element through Root, starts the drag state, then
		/// runs the normal press path.
		/// </summary>
		public void Rq3x(global::Quaratia.Geometry.Vector2D point, AxMouseButtons button = AxMouseButtons.Left)
		{
			sqYz(point, out var _);
			bqGx().Root.Eqqr(this);
			bqGx().gFIx();
			eqEU(true);
			Kq3g(point, button, 0, false);
		}

		public override bool BFVl(pLcp.mLc2 element, ref KLOb.nLOj input)
		{
			if (!sqYz(global::Quaratia.Platform.Tools.WindowsHelper.ToPointD(input.Point), out var local))
			{
				return false;
			}
			Oq3r(global::Quaratia.Platform.Tools.WindowsHelper.AxMouseButton(input.WLOd()), input.XLOo(), local, true);
			return true;
		}

		/// <summary>
		/// Outside the bounds, input matters only while a drag is active. A release then ends the
		/// drag and calls Iq3e only if one was active.
		/// </summary>
		public override bool WL7o(pLcp.mLc2 element, ref wLUp.ALU2 input)
		{
			bool inside = sqYz(global::Quaratia.Platform.Tools.WindowsHelper.ToPointD(input.Point), out var local);
			if (!inside && !DqE1())
			{
				return false;
			}
			if (input.qLOO())
			{
				Oq3r(global::Quaratia.Platform.Tools.WindowsHelper.AxMouseButton(input.MLOy()), input.YLOq(), local, false);
				return true;
			}
			bool wasDragging = DqE1();
			eqEU(false);
			if (!wasDragging)
			{
				return false;
			}
			bqGx().RFV8();
			Iq3e(local, global::Quaratia.Platform.Tools.WindowsHelper.AxMouseButton(input.MLOy()));
			return true;
		}
	}
}
