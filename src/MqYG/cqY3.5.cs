/*
 * Turns pointer input into caret and selection changes for a multi-paragraph text control, and
 * reads and replaces its text and selection. A position is a paragraph index plus a character
 * location, and the two selection ends are bqt6 plus QqtP and Eqt5 plus Wqt4. A press picks a
 * paragraph by vertical position, hit-tests the paragraph's text layout and hands the result to
 * mq3T. While kqtk is set, later moves extend the selection. Selection ranges are ordered before
 * they are split into per-paragraph ranges, flat offsets or extracted text. Paragraph breaks count
 * as one character when a position is moved.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform;
using Quaratia.Win32Wrapper;
using B12G;
using BMwZ;
using c17M;
using cOam;
using DAAo;
using dqhE;
using DqMf;
using fVnE;
using GVn3;
using lLQ0;
using M1kH;
using nIFf;
using NqHr;
using oqob;
using pLcp;
using pA5n = global::Geometry.Rect;
using SharpDX;
using SharpDX.DirectWrite;
using SharpDX.Mathematics.Interop;
using VqBX;
using Quaratia.Platform.Tools;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XLUl;
using XqYU;

namespace MqYG
{
    public partial class cqY3 : jqMQ, GqHx, aVnY, sVnG, IDisposable
    {
        /// <summary>
        /// Notifies bqGx() and calls eqEU(true) before Kq3g routes the press by button.
        /// </summary>
        private void Oq3r(AxMouseButtons button, User32.MouseInputKeyStateFlags keyState, dAPE point, bool flag)
        {
            bqGx().Root.Eqqr(this);
            bqGx().gFIx();
            eqEU(true);
            Kq3g(point, button, keyState, flag);
        }

        /// <summary>
        /// Returns false when sqYz cannot map the point and DqE1() is also false. Otherwise it
        /// calls fL2m and, while kqtk is set by an earlier press, extends the selection to the
        /// point.
        /// </summary>
        public override bool TL0C(mLc2 source, ref nLUK args)
        {
            if (!sqYz(global::Quaratia.Platform.Tools.WindowsHelper.ToPointD(args.Point), out dAPE point) && !DqE1())
            {
                return false;
            }
            Tq3V(ref point);
            C123.O127().fL2m(mMwX.LMwD());
            if (kqtk)
            {
                Oq3y(point, true, false);
            }
            return true;
        }

        /// <summary>
        /// A left press, or a right press for which NAZZ on WqGJ() and the scaled point returns
        /// false, sets kqtk and places the caret, extending the selection when Shift is held. A
        /// middle press only stores the point in gqta and sets Sqt7. Returns true for every button.
        /// </summary>
        private bool Kq3g(dAPE point, AxMouseButtons button, User32.MouseInputKeyStateFlags keyState, bool flag)
        {
            Tq3V(ref point);
            if (button == AxMouseButtons.Left)
            {
                kqtk = true;
                bool extend = global::Quaratia.Platform.Tools.WindowsHelper.MK_SHIFT(keyState);
                Oq3y(point, extend, flag);
            }
            if (button == AxMouseButtons.Middle)
            {
                gqta = point;
                Sqt7 = true;
            }
            if (button == AxMouseButtons.Right && !eAZd.PAZt.NAZZ(WqGJ(), point * Scale))
            {
                kqtk = true;
                bool extend = global::Quaratia.Platform.Tools.WindowsHelper.MK_SHIFT(keyState);
                Oq3y(point, extend, flag);
            }
            return true;
        }

        /// <summary>
        /// Accepts only DrawingControlToPage and throws for any other context. It inverts the
        /// transform from Rq3c, so the result maps the other way.
        /// </summary>
        private Matrix3x2 Wq3N(MatrixContext context)
        {
            Matrix3x2 matrix = Rq3c();
            if (context != MatrixContext.DrawingControlToPage)
            {
                throw new ArgumentException(ELQe.ULf1(551946));
            }
            matrix.Invert();
            return matrix;
        }

        /// <summary>
        /// Composes a translation to the frame location plus bqGb(), a rotation by cqGY() and an
        /// offset of half the bounds, with each half rounded down. For example, bounds with Right
        /// 101 and Bottom 40 give an offset of (50, 20). Both rectangles come from rqG9().
        /// </summary>
        private Matrix3x2 Rq3c()
        {
            pA5n bounds = rqG9();
            pA5n frame = rqG9();
            Matrix3x2 translation = Matrix3x2.Translation((Vector2)global::Quaratia.Platform.Tools.WindowsHelper.Vector(frame.Location + bqGb()));
            Matrix3x2 rotation = Matrix3x2.Rotation(cqGY());
            float half = 0.5f;
            Matrix3x2 offset = new Matrix3x2(1f, 0f, 0f, 1f, (float)Math.Floor(bounds.Right * half), (float)Math.Floor(bounds.Bottom * half));
            return translation * rotation * offset;
        }

        /// <summary>
        /// Has no body, so callers' points pass through unchanged.
        /// </summary>
        private void Tq3V(ref dAPE a)
        {
        }

        /// <summary>
        /// Returns the last paragraph whose BFIB() is below y, stopping at the first one that is
        /// not. Given tops 0, 20 and 40, y = 25 gives 1 and y = 0 gives -1. It also returns -1 when
        /// there are no paragraphs.
        /// </summary>
        private int yq3I(double y)
        {
            int result = -1;
            for (int i = 0; i < Data.Paragraphs.Count; i++)
            {
                if (!(Data.Paragraphs[i].BFIB() < y))
                {
                    break;
                }
                result = i;
            }
            return result;
        }

        /// <summary>
        /// A point at or above the top edge is moved to y = 1 so that it can still fall below a
        /// first paragraph whose BFIB() is 0.
        /// </summary>
        private void Oq3y(dAPE point, bool extend, bool flag)
        {
            if (point.Y <= 0.0)
            {
                point.Y = 1.0;
            }
            Wq3N(MatrixContext.DrawingControlToPage);
            // The horizontal shift by qqw2 is applied only when OqwV() is false.
            if (!OqwV())
            {
                point.X += qqw2;
            }
            int paragraphIndex = yq3I(point.Y);
            // The point lies above every paragraph, so the selection is left unchanged.
            if (paragraphIndex < 0)
            {
                return;
            }
            dqhE.oqhG paragraph = Data.Paragraphs[paragraphIndex];
            float lineTop = kq31((float)point.Y, paragraph);
            TextLayout1 layout = paragraph.Layout;
            float x = (float)point.X;
            LAAh listInfo = paragraph.ListInfo;
            // Coordinates are made relative to the paragraph: x drops the list indent, and y drops
            // the paragraph's BFIB() and the line offset from kq31.
            HitTestMetrics metrics = ((TextLayout)layout).HitTestPoint(x - listInfo.XAAS(), (float)(point.Y - paragraph.BFIB() - lineTop), out RawBool isTrailingHit, out _);
            // A hit on the trailing side of a cluster places the caret after it. For example, a
            // trailing hit at position 4 with length 1 gives position 5.
            int position = metrics.TextPosition + (isTrailingHit ? metrics.Length : 0);
            mq3T(SetSelectionMode.LogicalRange, extend, (MqY1)new ValueTuple<int, int>(paragraphIndex, position), null, true, true, flag);
        }

        /// <summary>
        /// Returns 0 unless the line height option is Browser. Otherwise it adds up the line
        /// heights from 0 and returns bqBk() of the first line whose bottom exceeds y. For example,
        /// with heights 10 and 12, y = 15 selects the second line. It returns 0 when no line
        /// reaches y.
        /// </summary>
        private float kq31(float y, dqhE.oqhG paragraph)
        {
            bool browserLineHeight = Sq37() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser;
            TqBW[] lines = paragraph.yFIb();
            float result = 0f;
            if (!browserLineHeight)
            {
                return result;
            }
            float top = 0f;
            foreach (TqBW line in lines)
            {
                float bottom = top + line.yqBZ().Height;
                if (bottom > y)
                {
                    result = line.bqBk();
                    break;
                }
                top = bottom;
            }
            return result;
        }

        private MqY1 LqEA()
        {
            return bqt6 + QqtP;
        }

        private MqY1 oqEq()
        {
            return Eqt5 + Wqt4;
        }

        private dqhE.oqhG zqEF()
        {
            return Data.Paragraphs[Eqt5.KqYM()];
        }

        /// <summary>
        /// True when the two selection ends differ, meaning the selection is not empty.
        /// </summary>
        public bool OqE9()
        {
            return LqEA() != oqEq();
        }

        /// <summary>
        /// Builds attributed content for the selected ranges only, in document order.
        /// </summary>
        public P17A FqET()
        {
            return aq3O(Pq3q());
        }

        public void iqEj(P17A value)
        {
            IqYK(value, false);
        }

        public string dqEi()
        {
            return iq3U(Pq3q());
        }

        public void pqEB(string value)
        {
            UqYu(value, false);
        }

        /// <summary>
        /// Joins the per-range text with one '\n' between ranges and none after the last. An empty
        /// list gives an empty string.
        /// </summary>
        private string iq3U(List<ValueTuple<int, KIFQ>> ranges)
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool first = true;
            foreach (var (index, range) in ranges)
            {
                if (!first)
                {
                    stringBuilder.Append('\n');
                }
                dqhE.oqhG paragraph = Data[index];
                stringBuilder.Append(paragraph.Text.ToString(range.DIFX, range.pIFZ));
                first = false;
            }
            return stringBuilder.ToString();
        }

        private P17A aq3O(List<ValueTuple<int, KIFQ>> ranges)
        {
            List<V1k9> list = new List<V1k9>();
            foreach (var (index, range) in ranges)
            {
                V1k9 item = Data[index].Mqhd(range, true, null, false);
                list.Add(item);
            }
            // Every piece except the last gets i1kb(), so the final range is left as extracted.
            for (int i = 0; i < list.Count - 1; i++)
            {
                list[i].i1kb();
            }
            return new P17A(list);
        }

        public P17A AttributedString
        {
            get
            {
                return aq3O(Iq3L());
            }
            set
            {
                // Assigning content equal to the current content does nothing, so no rebuild
                // happens and the selection is not reset.
                if (!P17A.op_Inequality(AttributedString, value))
                {
                    return;
                }
                using (uqYd())
                {
                    if (YqGp())
                    {
                        RqYX();
                    }
                    P17A attributedString = value;
                    oqob.jqoj data = Data;
                    // The rebuild keeps the current width and height. When there is no data yet,
                    // it uses a width of 500 and a very large height.
                    double width = (data != null) ? data.Width : 500.0;
                    cOam.GOad gOad = sqGV();
                    Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOptions = Sq37();
                    oqob.jqoj previous = Data;
                    Data = oqob.jqoj.hqoY(attributedString, width, gOad, lineHeightOptions, (previous != null) ? previous.Height : 3402823466385288598189568163389403648f);
                    // After the paragraphs are rebuilt, both selection ends and their offsets are
                    // reset to the start of the document.
                    Eqt5 = bqt6 = (MqY1)new ValueTuple<int, int>(0, 0);
                    QqtP = Wqt4 = 0;
                    oqYw();
                }
            }
        }

        public string Text
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Paragraphs are joined with '\n', with no break after the last one.
                for (int i = 0; i < Data.jqoZ(); i++)
                {
                    stringBuilder.Append(Data[i].Text);
                    if (i != Data.jqoZ() - 1)
                    {
                        stringBuilder.Append('\n');
                    }
                }
                return stringBuilder.ToString();
            }
            set
            {
                using (uqYd())
                {
                    if (YqGp())
                    {
                        RqYX();
                    }
                    // The new text takes the attributes of the first paragraph, so there must be
                    // at least one paragraph. Going through AttributedString rebuilds the document
                    // and resets the selection.
                    V1k9 firstParagraph = Data.Paragraphs[0].Mqhd(null, false, null, false);
                    AttributedString = P17A.g17T(value, firstParagraph.oL56());
                }
            }
        }

        public bool RqEt()
        {
            // Checks the paragraph indexes of the base positions bqt6 and Eqt5 first, then
            // compares the locations of the two full ends.
            if (bqt6.KqYM() != Eqt5.KqYM())
            {
                return false;
            }
            int location = oqEq().Location;
            return location == LqEA().Location;
        }

        /// <summary>
        /// Returns the two positions in ascending order. Equal positions keep the order they were
        /// given in.
        /// </summary>
        public ValueTuple<MqY1, MqY1> Sort(MqY1 p1, MqY1 p2)
        {
            MqY1 item = p1;
            MqY1 item2 = p2;
            if (item > item2)
            {
                MqY1 mqY = item;
                item = item2;
                item2 = mqY;
            }
            return new ValueTuple<MqY1, MqY1>(item, item2);
        }

        public MqY1 oq3A(MqY1 a, MqY1 b)
        {
            return Sort(a, b).Item1;
        }

        public MqY1 rq3M(MqY1 a, MqY1 b)
        {
            return Sort(a, b).Item2;
        }

        public bool rqEm()
        {
            return LqEA() == oqEq();
        }

        /// <summary>
        /// Splits the ordered selection into one range per paragraph. With ends (1,3) and (3,2) and
        /// paragraph 1 of length 10, the ranges are (1: 3,7), (2: whole) and (3: 0,2).
        /// </summary>
        public List<ValueTuple<int, KIFQ>> Pq3q()
        {
            (MqY1, MqY1) tuple = Sort(LqEA(), oqEq());
            MqY1 item = tuple.Item1;
            MqY1 item2 = tuple.Item2;
            if (item.KqYM() == item2.KqYM())
            {
                List<ValueTuple<int, KIFQ>> list = new List<ValueTuple<int, KIFQ>>();
                list.Add(new ValueTuple<int, KIFQ>(item.KqYM(), (KIFQ)new ValueTuple<int, int>(item.Location, item2.Location - item.Location)));
                return list;
            }
            List<ValueTuple<int, KIFQ>> list2 = new List<ValueTuple<int, KIFQ>>();
            list2.Add(new ValueTuple<int, KIFQ>(item.KqYM(), (KIFQ)new ValueTuple<int, int>(item.Location, Data[item.KqYM()].sFIY() - item.Location)));
            for (int num = item.KqYM() + 1; num < item2.KqYM(); num++)
            {
                list2.Add(new ValueTuple<int, KIFQ>(num, (KIFQ)new ValueTuple<int, int>(0, Data[num].sFIY())));
            }
            list2.Add(new ValueTuple<int, KIFQ>(item2.KqYM(), (KIFQ)new ValueTuple<int, int>(0, item2.Location)));
            return list2;
        }

        public List<ValueTuple<int, KIFQ>> Iq3L()
        {
            List<ValueTuple<int, KIFQ>> list = new List<ValueTuple<int, KIFQ>>();
            for (int num = 0; num < Data.jqoZ(); num++)
            {
                list.Add(new ValueTuple<int, KIFQ>(num, (KIFQ)new ValueTuple<int, int>(0, Data[num].sFIY())));
            }
            return list;
        }

        /// <summary>
        /// Converts the selection to a flat offset and length. With paragraph lengths 5 and 7 and
        /// ends (0,2) and (1,3), this gives offset 2 and length 6. When countNewlines is true, each
        /// crossed paragraph break adds one, giving length 7.
        /// </summary>
        public KIFQ sq3F(bool countNewlines = false)
        {
            MqY1 start = LqEA();
            MqY1 end = oqEq();
            if (start > end)
            {
                MqY1 swap = start;
                start = end;
                end = swap;
            }
            int offset = start.Location;
            for (int i = 0; i < start.KqYM(); i++)
            {
                offset += Data[i].sFIY();
            }
            int length = -start.Location;
            for (int i = start.KqYM(); i < end.KqYM(); i++)
            {
                length += Data[i].sFIY();
            }
            length += end.Location;
            if (countNewlines)
            {
                offset += start.KqYM();
                length += end.KqYM() - start.KqYM();
            }
            return (KIFQ)new ValueTuple<int, int>(offset, length);
        }

        /// <summary>
        /// Moves a position by delta characters, and crossing a paragraph break uses up one step.
        /// With lengths 5 and 7, (0,4) moved by +3 becomes (1,1), and (1,1) moved by -3 becomes
        /// (0,4). Moves are clamped at (0,0) and at the end of the last paragraph.
        /// </summary>
        private MqY1 eq3s(MqY1 position, int delta)
        {
            int offset = position.Location + delta;
            if (offset < 0)
            {
                if (position.KqYM() == 0)
                {
                    return (MqY1)new ValueTuple<int, int>(0, 0);
                }
                int previous = position.KqYM() - 1;
                // The +1 accounts for the break being crossed, since the recursion restarts at the
                // end of the previous paragraph.
                return eq3s((MqY1)new ValueTuple<int, int>(previous, Data[previous].sFIY()), offset + 1);
            }
            dqhE.oqhG paragraph = Data[position.KqYM()];
            if (offset <= paragraph.sFIY())
            {
                return (MqY1)new ValueTuple<int, int>(position.KqYM(), offset);
            }
            int next = position.KqYM() + 1;
            if (next < Data.jqoZ())
            {
                return eq3s((MqY1)new ValueTuple<int, int>(next, 0), offset - paragraph.sFIY() - 1);
            }
            return (MqY1)new ValueTuple<int, int>(position.KqYM(), paragraph.sFIY());
        }

        /// <summary>
        /// True only at the very end of the document, meaning the last paragraph at its full
        /// length.
        /// </summary>
        private bool Aq39(MqY1 position)
        {
            if (position.KqYM() != Data.jqoZ() - 1)
            {
                return false;
            }
            return Lq3H(position);
        }

        /// <summary>
        /// True when the location equals the paragraph's length, meaning the position is at that
        /// paragraph's end.
        /// </summary>
        private bool Lq3H(MqY1 position)
        {
            return Data[position.KqYM()].sFIY() == position.Location;
        }
    }
}
