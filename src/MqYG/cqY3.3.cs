/*
 * Editing commands and key handling for the paragraph list in Data: deleting the selection, cut,
 * copy and paste, text insertion, select-all and a key dispatcher. Paste first tries a structured
 * fragment from EALq and otherwise falls back to a string entry, which UqYu splits into
 * paragraphs; both routes end in IqYK, which clears the selection through KqYS and then splices
 * the fragment in at the caret. Edits run inside a uqYd() scope, often with a KqnU history scope
 * that is opened before the paragraphs change, disposed in finally, and followed by gqYe(true).
 * xFVP sends key events to BqYl and keeps the result in Qqth, which decides whether later events
 * for which tLUn() is false are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using static Quaratia.Win32Wrapper.User32;

namespace MqYG
{
	public partial class cqY3 : DqMf.jqMQ, NqHr.GqHx, GVn3.aVnY, fVnE.sVnG, IDisposable
	{
		/// <summary>
		/// Deletes the ranges from Pq3q. Each entry pairs a paragraph index with a range in that
		/// paragraph, and the first and last entries mark where the deleted text starts and ends.
		/// </summary>
		private void KqYS(bool recordHistory)
		{
			List<(int, nIFf.KIFQ)> ranges = Pq3q();
			if (ranges.Count == 0)
			{
				return;
			}
			// A single range with pIFZ of zero has nothing to remove, so no history entry or caret
			// move is made.
			if (ranges.Count == 1 && ranges[0].Item2.pIFZ == 0)
			{
				return;
			}
			KqnU history = recordHistory ? new KqnU() : null;
			(int firstIndex, nIFf.KIFQ firstRange) = ranges[0];
			(int lastIndex, nIFf.KIFQ lastRange) = ranges.Last();
			// The history scope is opened on the first paragraph before it changes, because that
			// is the paragraph left holding the merged result.
			IDisposable historyScope = history != null ? history.SqnO(this, Data[firstIndex]) : null;
			try
			{
				// The caret moves to the start of the first range, which is where the text joins
				// after the deletion.
				mq3T(SetSelectionMode.None, false, (XqYU.MqY1)(firstIndex, firstRange.DIFX), null, recordHistory: true, false, false);
				dqhE.oqhG first = Data[firstIndex];
				if (ranges.Count == 1)
				{
					first.Nqhe(firstRange);
				}
				else
				{
					dqhE.oqhG last = Data[lastIndex];
					int end = lastRange.End;
					// Takes the text after the last range, from its End up to sFIY(), before any
					// paragraph is removed. For a last range ending at 4 in a paragraph where
					// sFIY() is 10, the tail is (4, 6).
					M1kH.V1k9 tail = last.Mqhd((nIFf.KIFQ)(end, last.sFIY() - end), true, null, false);
					first.Nqhe(firstRange);
					M1kH.V1k9 merged = first.Mqhd(null, true, null, false);
					merged.Inlines.AddRange(tail.Inlines);
					// Writes the first paragraph's trimmed content plus the saved tail back,
					// joining the two ends of the selection into one paragraph.
					first.Oqhh(merged, default(global::Geometry.Size2D));
					// Removes ranges.Count - 1 paragraphs starting at the second entry's index.
					// For ranges in paragraphs 2, 3 and 4, this removes paragraphs 3 and 4.
					Data.Qqo3(ranges[1].Item1, ranges.Count - 1);
				}
				oqYw();
			}
			finally
			{
				historyScope?.Dispose();
			}
			gqYe(true);
		}

		/// <summary>
		/// sLeD, GLeC, iLeR and HLe6 all return the inverse of fqGS(), which is the same check
		/// Paste uses before it edits.
		/// </summary>
		[SpecialName]
		public bool sLeD()
		{
			return !fqGS();
		}

		[SpecialName]
		public bool GLeC()
		{
			return !fqGS();
		}

		[SpecialName]
		public bool iLeR()
		{
			return !fqGS();
		}

		[SpecialName]
		public bool HLe6()
		{
			return !fqGS();
		}

		public void Cut()
		{
			// The selection is copied before RqYZ removes it. Otherwise the copy would have
			// nothing to read.
			Copy();
			using (uqYd())
			{
				RqYZ();
			}
		}

		public void Copy()
		{
			G1Ch.m1Cm data = new G1Ch.m1Cm(false);
			DAqb.rAqj.NALy(FqET(), data);
			B12G.C123.O127().uL2e().OLJ5(data);
		}

		public void Paste()
		{
			Paste(false);
		}

		public void Paste(bool plainText)
		{
			using (uqYd())
			{
				if (!fqGS())
				{
					O155.J15P check = new O155.J15P(false);
					wFIy(check);
					// Paste proceeds only when wFIy leaves q154() false on the check object.
					if (!check.q154())
					{
						G1Ch.m1Cm clipboard = B12G.C123.O127().uL2e().wLKc();
						// A structured fragment is tried first unless plain text was requested. If
						// EALq returns null, the string entries below are used instead.
						if (!plainText && BqGl())
						{
							c17M.P17A fragment = DAqb.rAqj.EALq(clipboard, sqGV());
							if (fragment != null)
							{
								fragment.C17R(Capabilities, GetSelectionStyle());
								IqYK(fragment);
								return;
							}
						}
						// The "Html Format" entry is used when X1CW reports it present; otherwise
						// the "WAX FlowView" entry is read.
						string text = (clipboard.X1CW("Html Format") ? ((string)clipboard.H1Cf("Html Format")) : ((string)clipboard.H1Cf("WAX FlowView")));
						if (text != null)
						{
							RqYZ();
							string content = EVXj.StringExtensions.SanitizeText(text);
							// When OqwV() is false, newlines in the pasted text are normalised to
							// "\n".
							if (!OqwV())
							{
								content = EVXj.StringExtensions.ReplaceNewLines(content, "\n");
							}
							UqYu(content);
						}
					}
				}
			}
		}

		private void UqYu(string text, bool selectInserted = false)
		{
			string[] lines;
			if (!gqwA())
			{
				// Runs of CR and LF split the text, so "a\r\n\r\nb" gives "a\n" and "b", and blank
				// lines collapse. Every piece except the last gets a trailing "\n".
				lines = new Regex("[\\r\\n]+").Split(text);
				for (int i = 0; i < lines.Length - 1; i++)
				{
					lines[i] += "\u000a";
				}
			}
			else
			{
				lines = new string[1] { EVXj.StringExtensions.ReplaceNewLines(text, "\n") };
			}
			var style = GetSelectionStyle();
			c17M.P17A fragment = new c17M.P17A(eVaz.mVap.lVD1(lines.Select((string line) => new M1kH.V1k9(line, style))));
			IqYK(fragment, selectInserted);
		}

		private void IqYK(c17M.P17A fragment, bool selectInserted = false)
		{
			fragment.y17S();
			using (uqYd())
			{
				// The selection is deleted without its own history, so the KqnU scope below covers
				// the whole replacement.
				KqYS(recordHistory: false);
				XqYU.MqY1 caret = oqEq();
				int paragraphIndex = caret.KqYM();
				dqhE.oqhG paragraph = Data.Paragraphs[paragraphIndex];
				IDisposable historyScope = new KqnU().SqnO(this, paragraph);
				try
				{
					caret.xqYO(out _, out int offset);
					M1kH.V1k9 head = paragraph.Mqhd((nIFf.KIFQ)(0, offset), true, null, false);
					// The caret paragraph is split at the caret offset into head and tail, and
					// both are re-joined around the fragment.
					M1kH.V1k9 tail = paragraph.Mqhd((nIFf.KIFQ)(offset, paragraph.sFIY() - offset), true, null, false);
					head.Inlines.AddRange(fragment.Paragraphs[0].Inlines);
					int endOffset = 0;
					List<M1kH.V1k9> inserted = new List<M1kH.V1k9>();
					if (fragment.Paragraphs.Count > 2)
					{
						inserted.AddRange(fragment.Paragraphs.Skip(1).Take(fragment.Paragraphs.Count - 2));
					}
					if (fragment.Paragraphs.Count > 1)
					{
						M1kH.V1k9 lastParagraph = fragment.Paragraphs.Last();
						// endOffset is the last fragment paragraph's own length, taken before the
						// tail is appended, so it falls just after the pasted text.
						endOffset = lastParagraph.Length;
						lastParagraph.Inlines.AddRange(tail.Inlines);
						inserted.Add(lastParagraph);
					}
					if (fragment.Paragraphs.Count == 1)
					{
						// For a one-paragraph fragment, the end lies in the head paragraph, at the
						// caret offset plus the pasted length.
						endOffset = head.Length;
						head.Inlines.AddRange(tail.Inlines);
					}
					oqYw();
					paragraph.Oqhh(head, default(global::Geometry.Size2D));
					if (inserted.Count > 0)
					{
						Data.nqoE(paragraphIndex + 1, inserted);
					}
					// Caret in paragraph 4, three fragment paragraphs, last one of length 5:
					// inserted holds 2 paragraphs, so the end is (6, 5).
					ValueTuple<int, int> insertionEnd = new ValueTuple<int, int>(paragraphIndex + inserted.Count, endOffset);
					if (selectInserted)
					{
						// The caret is set to the original position first, so the region call can
						// extend the selection from there to the end of the insertion.
						mq3T(SetSelectionMode.None, isRegion: false, caret, null, recordHistory: true, false, false);
						mq3T(SetSelectionMode.None, isRegion: true, (XqYU.MqY1)insertionEnd, null, recordHistory: true, false, false);
					}
					else
					{
						mq3T(SetSelectionMode.None, isRegion: false, (XqYU.MqY1)insertionEnd, null, recordHistory: true, false, false);
					}
				}
				finally
				{
					historyScope?.Dispose();
				}
			}
			gqYe(true);
		}

		public void SelectAll()
		{
			mq3T(SetSelectionMode.AllTextBoxes, isRegion: true, null, null, recordHistory: true, updateHtmlInView: true, false);
		}

		public void Delete()
		{
			using (uqYd())
			{
				RqYZ();
			}
		}

		[SpecialName]
		public void bqwe(EventHandler<S18i.p18b> handler)
		{
			// Adding the same handler twice throws, because throwIfAlreadyAdded is true.
			eqtm.Add(handler, throwIfAlreadyAdded: true);
		}

		[SpecialName]
		public void jqw0(EventHandler<S18i.p18b> handler)
		{
			eqtm.Remove(handler);
		}

		public override bool xFVP(pLcp.mLc2 source, ref xLUw.JLUE keyEvent)
		{
			if (keyEvent.tLUn())
			{
				// The result is kept in Qqth, so later events for which tLUn() is false are
				// reported by true once this one has been handled.
				bool result = (Qqth = BqYl(ref keyEvent));
				return result;
			}
			S18i.p18b keyArgs = global::Quaratia.Platform.Tools.WindowsHelper.KeyArgs(keyEvent, false);
			eqtm.Raise(this, keyArgs);
			// Subscribers to eqtm are raised before the Qqth check, so they see every such event,
			// including ones that are swallowed.
			if (Qqth)
			{
				return true;
			}
			return base.xFVP(source, ref keyEvent);
		}

		private bool BqYl(ref xLUw.JLUE keyEvent)
		{
			bool shift = hLHR.dLHC.OLjw(VirtualKey.SHIFT).ULHe();
			bool ctrl = hLHR.dLHC.OLjw(VirtualKey.CONTROL).ULHe();
			bool alt = hLHR.dLHC.OLjw(VirtualKey.MENU).ULHe();
			bool ctrlOnly = ctrl && !(shift || alt);
			// ctrlOnly drives the letter shortcuts, so Ctrl+Shift+Z is not Undo. ctrlWithoutAlt
			// allows Shift, so Ctrl+Shift+Left extends the selection by a word.
			bool ctrlWithoutAlt = ctrl && !alt;
			if (keyEvent.Key == VirtualKey.TAB)
			{
				using (uqYd())
				{
					if (bqYk(shift))
					{
						return true;
					}
				}
			}
			// A Return that will insert a line skips OL0r, so outside handlers cannot claim it.
			bool multilineReturn = keyEvent.Key == VirtualKey.RETURN && nqw1() && OqwV() && !fqGS();
			if (!multilineReturn)
			{
				S18i.p18b keyArgs = global::Quaratia.Platform.Tools.WindowsHelper.KeyArgs(keyEvent, false);
				OL0r(keyArgs);
				if (keyArgs.L18v())
				{
					return true;
				}
			}
			using (uqYd())
			{
				switch (keyEvent.Key)
				{
				case VirtualKey.BACK:
					FqYD(ctrlOnly);
					return true;
				case VirtualKey.RETURN:
					if (nqw1() && OqwV())
					{
						HqYa(shift, alt);
					}
					// Return is always reported as handled, even when no line break is inserted.
					return true;
				case VirtualKey.DELETE:
					LqY7(markAsCommited: true, ctrlOnly);
					return true;
				case VirtualKey.INSERT:
					uqEN(!LqEg());
					return true;
				case VirtualKey.END:
					mq3T(ctrlWithoutAlt ? SetSelectionMode.TextEnd : SetSelectionMode.LineEnd, shift, null, null, recordHistory: true, updateHtmlInView: true, false);
					return true;
				case VirtualKey.HOME:
					mq3T(ctrlWithoutAlt ? SetSelectionMode.TextStart : SetSelectionMode.LineStart, shift, null, null, recordHistory: true, updateHtmlInView: true, false);
					return true;
				case VirtualKey.LEFT:
					mq3T(ctrlWithoutAlt ? SetSelectionMode.WordLeft : SetSelectionMode.Left, shift, null, null, recordHistory: true, updateHtmlInView: true, false);
					return true;
				case VirtualKey.RIGHT:
					mq3T(ctrlWithoutAlt ? SetSelectionMode.WordRight : SetSelectionMode.Right, shift, null, null, recordHistory: true, updateHtmlInView: true, false);
					return true;
				case VirtualKey.UP:
					mq3T(SetSelectionMode.Up, shift, null, null, recordHistory: true, updateHtmlInView: true, false);
					return true;
				case VirtualKey.DOWN:
					mq3T(SetSelectionMode.Down, shift, null, null, recordHistory: true, updateHtmlInView: true, false);
					return true;
				case VirtualKey.A:
					if (ctrlOnly)
					{
						mq3T(SetSelectionMode.AllTextBoxes, isRegion: true, null, null, recordHistory: true, updateHtmlInView: true, false);
					}
					// Letters without Ctrl alone return false and fall through to default
					// handling.
					return ctrlOnly;
				case VirtualKey.C:
					if (ctrlOnly)
					{
						Copy();
					}
					return ctrlOnly;
				case VirtualKey.V:
					if (ctrlOnly)
					{
						Paste();
					}
					return ctrlOnly;
				case VirtualKey.X:
					if (ctrlOnly)
					{
						Cut();
					}
					return ctrlOnly;
				case VirtualKey.Y:
					if (ctrlOnly)
					{
						Redo();
					}
					return ctrlOnly;
				case VirtualKey.Z:
					if (ctrlOnly)
					{
						Undo();
					}
					return ctrlOnly;
				default:
					return false;
				}
			}
		}

		[SpecialName]
		private bool hqEx()
		{
			// True when LqEg() is set or aqtu is set.
			if (LqEg())
			{
				return true;
			}
			return aqtu;
		}

		[SpecialName]
		private bool LqEg()
		{
			return fqtQ;
		}

		[SpecialName]
		private void uqEN(bool value)
		{
			// oqwz is reset to Rect.Empty only when the value actually changes. The Insert key
			// toggles this value.
			if (fqtQ != value)
			{
				fqtQ = value;
				oqwz = global::Geometry.Rect.Empty;
			}
		}
	}
}
