/*
 * Moves the caret and selection of a paragraph-based text control and turns the caret into an
 * on-screen rectangle. Select turns a flat character offset into a paragraph and offset and passes
 * it to SetMouseRange. SetMouseRange handles each SetSelectionMode: it updates the caret Eqt5 with
 * its trailing flag Wqt4 and the other end bqt6, then runs its follow-up calls only if something
 * moved. Vertical, word and Home/End moves use DirectWrite line metrics and hit tests on each
 * paragraph's Layout; word moves group characters into letter-or-digit, whitespace, punctuation
 * and other runs. The caret rectangle is cached in oqwz, cleared at the start of each
 * SetMouseRange call, rebuilt by Snap_Point, scaled by Scale and offset by rqG9(), while Rqt8
 * keeps the horizontal position across consecutive Up and Down moves.
 */
using System;
using System.Linq;
using Rqdm;
using dqhE;
using xyj5;
using wzeT;
using Utilities.Numerics;
using XqYU;
using Quaratia.Patman;
using lLQ0;
using Quaratia.Platform.Win32.Direct2d;
using Quaratia.Platform.Win32.Direct2d.Text;
using gOVC;
using ZqgD;
using FaJ6;
using nIFf;
using Newtonsoft.Json;
using AMKM;
using DqMf;
using pA5n = global::Geometry.Rect;
using HqmH;
using lqHN;
using YqMn;
using eVaz;

namespace MqYG
{
    public partial class cqY3 : jqMQ
    {
        /// <summary>
        /// Selects from start to eq3s(loc, length), where loc is start turned into a paragraph
        /// index and offset; with includeParagraphNewlines each paragraph boundary counts as one
        /// more character. Example: for paragraphs whose sFIY() is 5 and 3 and start 7, the flag
        /// makes end 6 after the first paragraph, giving loc (1, 1); without it loc is (1, 2). If
        /// start lies past every paragraph, loc stays (0, 0).
        /// </summary>
        public void Select(int start, int length = 0, bool includeParagraphNewlines = false)
        {
            MqY1 loc;
            int end;
            oqhG par;

            end = 0;
            loc = (MqY1)(0, 0);

            for (int f = 0; f < Data.jqoZ(); ++f)
            {
                par = Data[f];
                // Using <= lets an offset equal to sFIY() land at that paragraph's end instead of
                // at the next paragraph's start.
                if (start - end <= par.sFIY())
                {
                    loc = (MqY1)(f, start - end);
                    break;
                }
                end += par.sFIY();

                if (includeParagraphNewlines)
                {
                    ++end;
                }
            }

            // Range mode with b false and f true sets both ends directly from loc and the computed
            // end, after RqYX and pqYp have run.
            SetMouseRange(SetSelectionMode.Range, false, loc, eq3s(loc, length), true, true, false);
        }

        /// <summary>
        /// Central caret update: a picks the movement, b keeps the other end instead of collapsing
        /// it onto the new caret, c and d supply positions for AbsoluteLeading and Range, e gates
        /// gq3o, f runs RqYX and pqYp first, and g, stored into mqtR when b is false, triggers
        /// sq3Q. Wqt4 is the trailing-edge flag that goes with Eqt5.
        /// </summary>
        private void SetMouseRange(SetSelectionMode a, bool b, MqY1? c = null, MqY1? d = null, bool e = true, bool f = false, bool g = false)
        {
            Tq3p((Yqm9)new ValueTuple<Dqdd, DxTextProps>(null, DxTextProps.None));
            Gq38(null);
            oqwz = pA5n.Empty;

            if (!b)
            {
                mqtR = g;
            }

            if (f)
            {
                RqYX();
                pqYp();
            }

            // Rqt8 is the x remembered by Text_Selection_Move_Vertical; every mode except Up and
            // Down discards it, so the next vertical move measures the column again.
            switch (a)
            {
                case SetSelectionMode.Up:
                case SetSelectionMode.Down:
                    break;
                default:
                    Rqt8 = null;
                    break;
            }

            // Caret and LqEA() are captured before the move so the end of the method can tell
            // whether anything changed and in which direction.
            MqY1 loc = oqEq();
            MqY1 povCaret = loc;
            MqY1 last = LqEA();

            switch (a)
            {
                case SetSelectionMode.Left:
                    // With a non-empty selection and no extension, Left only collapses to the end
                    // chosen by oq3A; the one-character step back happens only when extending or
                    // when both ends are equal, and never while Eqt5.fqY9() holds.
                    bool eat = b ? true : loc == last;
                    if (!b)
                    {
                        Eqt5 = oq3A(loc, last);
                    }
                    Wqt4 = 0;

                    if (eat && !Eqt5.fqY9())
                    {
                        Eqt5 = eq3s(Eqt5, -1);
                        nq3v();
                    }
                    break;

                // Mirrors Left, with rq3M choosing the collapse end and Aq39 blocking the forward
                // step.
                case SetSelectionMode.Right:
                    bool eat2 = b ? true : loc == last;

                    if (!b)
                    {
                        Eqt5 = rq3M(loc, last);
                    }
                    Wqt4 = 0;

                    if (eat2 && !Aq39(Eqt5))
                    {
                        Eqt5 = eq3s(Eqt5, 1);
                    }
                    break;

                case SetSelectionMode.LeftChar:
                    Eqt5 = loc;
                    Eqt5 = eq3s(loc, -1);
                    Wqt4 = 0;
                    break;

                case SetSelectionMode.RightChar:
                    break;

                case SetSelectionMode.Up:
                case SetSelectionMode.Down:
                    Text_Selection_Move_Vertical(a, b);
                    break;

                case SetSelectionMode.LeftWord:
                case SetSelectionMode.RightWord:
                    // c is 0 and d is true here, so the returned preCharType, and thus Wqt4, is 0.
                    var tuple = Text_Selection_Get_Word_Move(a, loc, 0, true);
                    Eqt5 = tuple.Item1;
                    Wqt4 = tuple.Item2;
                    break;

                case SetSelectionMode.Home:
                case SetSelectionMode.End:
                    Text_Selection_Move_Home_End(a);
                    break;

                case SetSelectionMode.First:
                    Eqt5 = (MqY1)(0, 0);
                    Wqt4 = 0;
                    break;

                // Places the caret at offset int.MaxValue of the last paragraph; b is forced true
                // so the (0, 0) end set here survives the collapse step below.
                case SetSelectionMode.All:
                    bqt6 = (MqY1)(0, 0);
                    QqtP = 0;
                    Eqt5 = (MqY1)(Data.jqoZ() - 1, int.MaxValue);
                    Wqt4 = 0;
                    nq3v();
                    b = true;
                    break;

                case SetSelectionMode.Last:
                    Eqt5 = (MqY1)(Data.jqoZ() - 1, int.MaxValue);
                    Wqt4 = 0;
                    nq3v();
                    break;

                case SetSelectionMode.AbsoluteLeading:
                    // c must be supplied for this mode; reading Value of a null Nullable throws
                    // InvalidOperationException.
                    Eqt5 = c.Value;
                    Wqt4 = 0;
                    break;

                case SetSelectionMode.Range:
                    // Both ends come from c and d, which must be non-null, and b is forced true so
                    // they are not collapsed afterward.
                    bqt6 = c.Value;
                    QqtP = 0;
                    Eqt5 = d.Value;
                    Wqt4 = 0;
                    nq3v();
                    b = true;
                    break;

                default:
                    throw new ArgumentException(ELQe.ULf1(551964), ELQe.ULf1(552010));
            }

            switch (a)
            {
                case SetSelectionMode.Up:
                case SetSelectionMode.Down:
                    break;
                default:
                    Rqt8 = null;
                    break;
            }

            loc = oqEq();

            // Without extension the other end is collapsed onto the new caret, leaving an empty
            // selection.
            if (!b)
            {
                bqt6 = jqtC = loc;
                QqtP = 0;
            }

            if (g || mqtR)
            {
                sq3Q();
            }

            if (!OqwV() && a != SetSelectionMode.All)
            {
                // Vq3f receives whether the caret ended up after its position from before the
                // call.
                Vq3f((loc > povCaret));
            }
            // The follow-up work runs only when the caret or LqEA() moved, or yq3u() is null;
            // otherwise only WqYt runs.
            if (oqEq() != povCaret || LqEA() != last || yq3u() == null)
            {
                if (e)
                {
                    gq3o();
                }

                // Because oqwz was cleared at the top, this rebuilds the caret rectangle for the
                // new position.
                var cp = Snap_Point();

                Tq3w(cp);

                DqwJ = true;
                eqYQ();
                lqHN.yqHg mt = bqGx();

                if (mt != null)
                {
                    YqMn.bqMv root = mt.Root;

                    if (root != null)
                    {
                        root.MLkv(rqG9());
                    }
                }
            }

            WqYt();
        }

        /// <summary>
        /// Moves the caret one visual line up or down, crossing paragraph edges and keeping the
        /// horizontal position. Without extension it starts from the end of the Sort pair that
        /// faces the direction of travel: start for Up, end for Down.
        /// </summary>
        private void Text_Selection_Move_Vertical(SetSelectionMode a, bool b)
        {
            MqY1 loc = oqEq();
            MqY1 start, end;
            (start, end) = Sort(LqEA(), oqEq());

            if (!b)
            {
                loc = (a == SetSelectionMode.Up) ? start : end;
            }

            oqhG p = Data[loc.KqYM()];
            int par = loc.KqYM();
            oqhG target = p;

            SharpDX.DirectWrite.LineMetrics[] metrics = p.Layout.GetLineMetrics();
            Text_Selection_Normalize_Line_Metrics(metrics, loc.Location, out int lineNum, out int lineStart);

            if (a == SetSelectionMode.Up)
            {
                if (lineNum > 0)
                {
                    --lineNum;
                    // lineStart for the new line is rebuilt from the Length values of the line
                    // metrics through the mVap helpers.
                    lineStart = mVap.jVC0<SharpDX.DirectWrite.LineMetrics>(mVap.bVCL<SharpDX.DirectWrite.LineMetrics>(metrics, lineNum), line => line.Length);
                }
                else if (loc.KqYM() == 0)
                {
                    // Up from the first line of the first paragraph goes to (0, 0) and drops the
                    // remembered x.
                    Eqt5 = (MqY1)(0, 0);
                    Wqt4 = 0;
                    Rqt8 = null;
                    return;
                }
                else
                {
                    par = loc.KqYM() - 1;
                    target = Data[par];
                    metrics = target.Layout.GetLineMetrics();
                    lineNum = metrics.Length - 1;
                    // The previous paragraph's last line starts that line's Length before the
                    // paragraph's sFIY().
                    lineStart = target.sFIY() - metrics[lineNum].Length;
                }
            }
            else
            {
                if (lineNum + 1 < metrics.Length)
                {
                    ++lineNum;
                    lineStart = mVap.jVC0<SharpDX.DirectWrite.LineMetrics>(mVap.bVCL<SharpDX.DirectWrite.LineMetrics>(metrics, lineNum), line => line.Length);
                }
                else if (loc.KqYM() < Data.jqoZ() - 1)
                {
                    par = loc.KqYM() + 1;
                    target = Data[par];
                    lineNum = 0;
                    lineStart = 0;
                }
                else
                {
                    // Down from the last line of the last paragraph goes to Data.End.
                    Eqt5 = Data.End;
                    Wqt4 = 0;
                    Rqt8 = null;
                    return;
                }
            }

            float px;

            // A collapsing move takes x from the selection edge. Otherwise an x stored in Rqt8 by
            // an earlier vertical move is reused, so passing through a short line returns to the
            // first column on a longer one. The first move measures the caret, honoring its
            // trailing flag, and stores the result.
            if (start != end && !b)
            {
                p.Layout.HitTestTextPosition(loc.Location, false, out px, out float _);
            }
            else if (Rqt8.HasValue)
            {
                px = Rqt8.Value;
            }
            else
            {
                p.Layout.HitTestTextPosition(oqEq().Location, Wqt4 > 0, out px, out float _);
                Rqt8 = px;
            }

            // Aims at the vertical middle of the target line, the top at lineStart plus half the
            // hit height, then maps px back to a text position.
            var hit = target.Layout.HitTestTextPosition(lineStart, false, out float _, out float lineY);
            lineY += hit.Height / 2f;
            hit = target.Layout.HitTestPoint(px, lineY, out var trailing, out var _);

            // The trailing edge is kept only for a real character that is not whitespace;
            // otherwise the caret takes the leading edge of the hit.
            bool whitespace = hit.Length > 0 ? char.IsWhiteSpace(target.Text[hit.TextPosition]) : false;

            Eqt5 = (MqY1)(par, hit.TextPosition);
            Wqt4 = (trailing && hit.Length > 0 && !whitespace) ? 1 : 0;
        }

        /// <summary>
        /// Computes a word move from b + c; d allows moving across paragraph edges and off a word
        /// boundary. Exits that do not move return (b, c) unchanged, and the other paths return
        /// preCharType 0.
        /// </summary>
        private (MqY1 loc, int preCharType) Text_Selection_Get_Word_Move(SetSelectionMode a, MqY1 b, int c, bool d)
        {
            MqY1 e = b + c;
            (MqY1 loc, int preCharType) tuple = (e, 0);

            if (a == SetSelectionMode.LeftWord)
            {
                if (e.fqY9())
                {
                    return (b, c);
                }
                else if (e.LqYT())
                {
                    if (!d)
                    {
                        return (b, c);
                    }
                    // When e.LqYT() holds, the move steps one position back through eq3s instead
                    // of searching for a word.
                    tuple.loc = eq3s(e, -1);
                    return tuple;
                }

                var findWordStart = Text_Selection_Find_Word(e).Item1;

                // Already at a word start, the search repeats from one character earlier to reach
                // the previous word. Example: in "foo bar" at offset 4 the first search gives 4,
                // and the second, from 3, skips the space and gives 0.
                if (findWordStart.DIFX == e.Location && d)
                {
                    var nextSearch = Text_Selection_Find_Word(e - 1).Item1;
                    tuple.loc.Location = nextSearch.DIFX;
                }
                else
                {
                    tuple.loc.Location = findWordStart.DIFX;
                }
                return tuple;
            }
            else if (a == SetSelectionMode.RightWord)
            {
                if (Lq3H(e))
                {
                    if (!d)
                    {
                        return (b, c);
                    }
                    // When Lq3H(e) holds, the caret goes to offset 0 of the next paragraph, or
                    // stays at e in the last one.
                    if (tuple.loc.KqYM() != Data.jqoZ() - 1)
                    {
                        tuple.loc = (MqY1)(e.KqYM() + 1, 0);
                    }
                    return tuple;
                }

                var search = Text_Selection_Find_Word(e);

                // Without d, being at a word start means no move.
                if (search.Item1.DIFX == e.Location && !d)
                {
                    return (b, c);
                }

                // Jumps to the next word start; if the run reaches the paragraph end there is
                // none, so sFIY() is used instead. Example: "foo bar" from offset 1 gives 4.
                if (search.Item2 != null)
                {
                    tuple.loc.Location = search.Item2.Value;
                }
                else
                {
                    tuple.loc.Location = Data.Paragraphs[tuple.loc.KqYM()].sFIY();
                }
                return tuple;
            }

            throw new ArgumentException(ELQe.ULf1(552030), ELQe.ULf1(552010));
        }

        /// <summary>
        /// Other accepts every character, so a run classed Other spreads both ways up to the
        /// paragraph ends; an unlisted category also returns true.
        /// </summary>
        private bool Text_Selection_Id_Is_In_Char_Category(char c, CharType cat)
        {
            switch (cat)
            {
                case CharType.LetterOrNumber:
                    return char.IsLetterOrDigit(c);
                case CharType.Punctuation:
                    return char.IsPunctuation(c);
                case CharType.Whitespace:
                    return char.IsWhiteSpace(c);
                case CharType.Other:
                    return true;
            }

            return true;
        }

        /// <summary>
        /// Classes a character for word scanning; anything that is not a letter or digit,
        /// whitespace or punctuation, such as a symbol, is Other.
        /// </summary>
        private CharType Get_Char_Type(char c)
        {
            if (char.IsLetterOrDigit(c))
            {
                return CharType.LetterOrNumber;
            }
            if (char.IsWhiteSpace(c))
            {
                return CharType.Whitespace;
            }
            if (char.IsPunctuation(c))
            {
                return CharType.Punctuation;
            }
            return CharType.Other;
        }

        /// <summary>
        /// Finds the run around a position: wordStart is built from (p, max(0, end - p - 1)), and
        /// nextWordStart is the first non-transparent offset after the run, or null when the run
        /// reaches the text end. Example: in "foo bar", offset 1 gives (0, 2) and 4, while offset 5
        /// gives (4, 2) and null.
        /// </summary>
        private (KIFQ wordStart, int? nextWordStart) Text_Selection_Find_Word(MqY1 a)
        {
            var paragraph = Data.Paragraphs[a.KqYM()];

            var p = a.Location;

            // If we are pointing at the end of the line, move one character back 
            if (p == paragraph.Text.Length)
            {
                --p;
            }

            // Scan back until we find a non-whitespace character
            while (p > 0 && Text_Selection_Id_Char_Is_Transparent(paragraph.Text[p]))
            {
                --p;
            }

            // The category comes from the character at p after the backward skip, so a position in
            // spaces after a word takes that word's category.
            var cat = Get_Char_Type(paragraph.Text[p]);

            // Scan back until we find a different type of char.
            while (p > 0 && Text_Selection_Id_Is_In_Char_Category(paragraph.Text[p - 1], cat))
            {
                --p;
            }

            // The forward scan starts at the original location, not at p, so a location on
            // whitespace after a word leaves end at that location.
            int end = a.Location;

            // Move forward until we find a different cat
            while (end < paragraph.Text.Length && Text_Selection_Id_Is_In_Char_Category(paragraph.Text[end], cat))
            {
                ++end;
            }

            var wstart = (KIFQ)(p, Math.Max(0, end - p - 1));

            // Scan forwards until we find a non-whitespace character.
            int? wend = default;
            // A next word start is computed only when the run stops before the text end, skipping
            // whitespace and control characters.
            if (end < paragraph.Text.Length)
            {
                int postend = end;

                while (postend < paragraph.sFIY() && Text_Selection_Id_Char_Is_Transparent(paragraph.Text[postend]))
                {
                    ++postend;
                }
                wend = postend;
            }

            return (wstart, wend);
        }

        private bool Text_Selection_Id_Char_Is_Transparent(char a)
        {
            if (char.IsWhiteSpace(a))
            {
                return true;
            }
            if (char.IsControl(a))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts the caret at the start of its visual line in the layout of zqEF(); End then adds
        /// the line's Length minus its TrailingWhitespaceLength, so the caret lands before trailing
        /// spaces. Example: a 12-character line starting at 0 with one trailing space ends at 11.
        /// </summary>
        private void Text_Selection_Move_Home_End(SetSelectionMode a) // Move home/end
        {
            var metrics = zqEF().Layout.GetLineMetrics();
            Text_Selection_Normalize_Line_Metrics(metrics, Eqt5.Location, out int line, out int lineStart);
            Eqt5.Location = lineStart;
            Wqt4 = 0;

            if (a == SetSelectionMode.End)
            {
                Eqt5 = Eqt5 + (metrics[line].Length - metrics[line].TrailingWhitespaceLength);
                Wqt4 = 0;
                nq3v();
            }
        }

        private void Text_Selection_Normalize_Line_Metrics(SharpDX.DirectWrite.LineMetrics[] a, int b, out int c, out int d)
        {
            int e;
            int f = 0, g = 0;
            for (e = 0; e < a.Length; ++e)
            {
                f = g;
                g = f + a[e].Length;

                if (g > b)
                {
                    break;
                }
            }

            c = Math.Min(e, a.Length - 1);
            d = f;
        }

        /// <summary>
        /// Leading-edge x of a location in its paragraph's layout, before any scaling.
        /// </summary>
        private double Text_Selection_Get_Caret_X(MqY1 a)
        {
            float f;
            Data.Paragraphs[a.KqYM()].Layout.HitTestTextPosition(a.Location, false, out f, out float _);
            return f;
        }

        /// <summary>
        /// Undoes the scaling of the cached caret rectangle: X and Y are taken relative to rqG9()
        /// and divided by Scale, with X rounded to a whole number away from zero. The third
        /// component is iqtG, and Height is passed through as cached.
        /// </summary>
        public pA5n eq3d()
        {
            pA5n cp = Snap_Point();
            pA5n area = rqG9();
            double scale = Scale;

            return new pA5n(
                NumericExtensions.Round((cp.X - area.X) / scale, 0, MidpointRounding.AwayFromZero),
                (cp.Y - area.Y) / scale,
                (double)iqtG,
                cp.Height
            );
        }

        private pA5n Snap_Point()
        {
            // The caret point is computed lazily and cached. SetMouseRange resets it to pA5n.Empty,
            // so it is recomputed once after each move.
            if (oqwz == pA5n.Empty)
            {
                // RqG0() becomes the third component of the rectangle, and uqGX() becomes an
                // offset subtracted from the scaled x.
                oqwz = Point_From_Text_Location(RqG0(), uqGX());
            }
            return oqwz;
        }

        /// <summary>
        /// Hit-tests oqEq() + Bqtn in the zqEF() paragraph layout, shifts x by ListInfo.XAAS() and
        /// y by BFIB() and kq31, then scales the result and offsets it by rqG9().
        /// </summary>
        private pA5n Point_From_Text_Location(double a, double b)
        {
            var p = zqEF();
            var layout = p.Layout;

            var pos = oqEq() + Bqtn;

            var swp = layout.HitTestTextPosition(pos.Location, false, out float x, out float y);

            float yPos = kq31(y, p);

            x += p.ListInfo.XAAS();

            // When OqE9() holds, the metrics and top come from a zero-length range hit at
            // Eqt5.Location instead of from the point hit.
            if (OqE9())
            {
                var hit = layout.HitTestTextRange(Eqt5.Location, 0, 0f, 0f);
                swp = hit[0];
                y = hit[0].Top + (float)p.BFIB();
            }
            else
            {
                y += (float)p.BFIB();
            }

            pA5n pane = rqG9();
            double scale = Scale;

            // X is rounded to a whole number away from zero, and the height is the hit height
            // times Scale.
            return (pA5n)(
                NumericExtensions.Round(x * scale - b + pane.X, 0, MidpointRounding.AwayFromZero),
                (y + yPos) * scale + pane.Y,
                a,
                swp.Height * scale
            );
        }
    }
}
