/*
 * Handles keyboard and mouse input for WrEu: typed characters, deletion on either side of the
 * caret, list indent changes, joining paragraphs, fields read through XrBV.erBK and GraS.Oran, and
 * mouse press, move and release with capture. Character messages enter at pFXc, pass through WIyq
 * for command and modifier checks, and are inserted by RIyY. WIyO and LIy2 edit within one
 * paragraph inside a Wr4E scope, or hand off to eIyg, which folds one paragraph's inlines into the
 * one before it. Mouse handlers convert points with KIyl, and a press sets IsCapturingMouse so
 * later moves and the release are still handled here.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Win32.Direct2d.Text;
using static Quaratia.Win32Wrapper.User32;

namespace UrEq
{
    public partial class WrEu {
        /// <summary>
        /// WIyq sets this to true only around its RIyY call, and only when a text command was
        /// raised and not cancelled; it is reset to false right after.
        /// </summary>
        private bool IsTyping {
            get { return gIkv; }
            set { gIkv = value; }
        }

        /// <summary>
        /// Each assignment calls FFXh (true) or PFXu (false) on iIJR() before the field changes,
        /// even when the value is unchanged.
        /// </summary>
        private bool IsCapturingMouse {
            get { return zIA2; }
            set {
                if (value)
                    iIJR().FFXh();
                else
                    iIJR().PFXu();

                zIA2 = value;
            }
        }

        /// <summary>
        /// Shifts the caret paragraph's bullet level by one, down when outdent is true, and returns
        /// false with no change unless uI4H() holds, the caret is at location 0 and ListInfo passes
        /// bnJt(). Example: level 2 with outdent gives CreateBullet(1).
        /// </summary>
        private bool oIyG(bool outdent) {
            var caret = gI4s();

            if (!uI4H())
                return false;

            if (caret.Location != 0)
                return false;

            var paragraph = Data[caret.NI5m()];
            var listInfo = paragraph.ListInfo;

            if (!listInfo.bnJt())
                return false;

            int delta = outdent ? -1 : 1;

            // Only ListInfo is flagged in the mask, and the change is applied to the caret's
            // paragraph alone.
            var change = default(DrEi.MaskedFormat);
            change.sI6o(DxTextProps.ListInfo);
            listInfo = paragraph.ListInfo;
            change.Format = new HrEf.OrEd { ListInfo = zalrevo.TextIndent.CreateBullet(listInfo.IndentLevel + delta) };

            IIyC(change, new (int, CiN.Kie)[] { (caret.NI5m(), CiN.Kie.J29p) });

            return true;
        }

        /// <summary>
        /// Removes the text just right of the caret. A selection (caret differs from NI4A()) goes
        /// to PI58 instead; NIyU(caret) stops it; RIyQ(caret) joins the next paragraph through
        /// eIyg. Otherwise the caret's cluster, or the span up to the RightWord stop when wholeWord
        /// is set, goes to oIsh and the caret is placed at the span start.
        /// </summary>
        private void WIyO(bool recordChange, bool wholeWord) {
            var caret = gI4s();

            if (caret != NI4A()) {
                PI58();

                return;
            }

            if (NIyU(caret))
                return;

            var paragraph = GI49();

            if (RIyQ(caret)) {
                eIyg(FIAc.ParagraphIndex + 1, false);

                return;
            }

            float x, y;
            // The hit-test metrics give the cluster at the caret; its TextPosition and Length form
            // the range for one cluster.
            var metrics = paragraph.Layout.HitTestTextPosition(caret.Location, false, out x, out y);

            // A null changeScope is allowed in using and is simply not disposed, so no change is
            // recorded when recordChange is false.
            IDisposable changeScope = null;

            if (recordChange)
                changeScope = new Wr4E().DIUM(this, GI49());

            using (changeScope) {
                if (wholeWord) {
                    // After moving by RightWord, gI4s() reports the word stop; the length is that
                    // stop minus the cluster start, e.g. start 4 and stop 9 give (4, 5).
                    xIyL(SetSelectionMode.RightWord, false, null, null, true, false, false);

                    var current = GI49();
                    var start = metrics.TextPosition;
                    var end = gI4s();
                    current.oIsh((start, end.Location - metrics.TextPosition));
                }
                else {
                    paragraph.oIsh((metrics.TextPosition, metrics.Length));
                }

                RI5w();

                LrEU.TextPosition target = (caret.NI5m(), metrics.TextPosition);

                xIyL(SetSelectionMode.AbsoluteLeading, false, target, null, true, false, false);
            }

            nI5b(true);
        }

        /// <summary>
        /// Mirror of WIyO toward the left: a selection goes to PI58; at XI5f() in a list paragraph
        /// the list indent is cleared instead of text; vI5o() stops it; at location 0 of any
        /// paragraph after the first it joins with the previous one; otherwise the caret moves left
        /// by a char or word and the span it crossed goes to oIsh.
        /// </summary>
        private void LIy2(bool wholeWord) {
            var caret = gI4s();

            if (caret != NI4A()) {
                PI58();

                return;
            }

            var paragraph = Data[caret.NI5m()];
            if (caret.XI5f()) {
                var listInfo = paragraph.ListInfo;

                if (listInfo.bnJt()) {
                    var change = default(DrEi.MaskedFormat);
                    change.sI6o(DxTextProps.ListInfo);
                    change.Format = new HrEf.OrEd { ListInfo = zalrevo.TextIndent.NoIndent };

                    IIyC(change, null);

                    return;
                }
            }

            if (caret.vI5o())
                return;

            // Index 0 is excluded because eIyg reads Data[index - 1].
            if (caret.NI5m() != 0 && caret.Location <= 0) {
                eIyg(caret.NI5m(), true);

                return;
            }

            using (new Wr4E().DIUM(this, GI49())) {

                if (wholeWord) {
                    // The old location is kept so the length is old minus new, e.g. a caret at 10
                    // moving to 6 gives (6, 4).
                    var previousLocation = FIAc.Location;

                    xIyL(SetSelectionMode.LeftWord, false, null, null, true, false, false);

                    GI49().oIsh((FIAc.Location, previousLocation - FIAc.Location));
                }
                else {
                    xIyL(SetSelectionMode.LeftChar, false, null, null, true, false, false);

                    GI49().oIsh((FIAc.Location, 1));
                }
                
                RI5w();
            }

            nI5b(true);
        }

        /// <summary>
        /// Joins paragraph index onto index - 1: both are exported with KIs6 before Data changes,
        /// the later inlines are appended to the earlier ones, Data.LIx5(index, 1) is called, and
        /// iIsx loads the combined content into the earlier paragraph. index must be at least 1.
        /// </summary>
        private void eIyg(int index, bool moveCaret) {
            jrE7.KrE5 previous = Data[index - 1];
            jrE7.KrE5 current = Data[index];

            // The scope is opened on the earlier paragraph, which receives the combined content.
            using (new Wr4E().DIUM(this, previous)) {

                if (moveCaret)
                    xIyL(SetSelectionMode.LeftChar, false, null, null, true, false, false);

                H5N.B5e merged = previous.KIs6(null, true, null, false);
                H5N.B5e appended = current.KIs6(null, true, null, false);

                merged.Inlines.AddRange(appended.Inlines);

                Data.LIx5(index, 1);

                previous.iIsx(merged, default(xrnm.wrnp));

                RI5w();
            }

            nI5b(true);
        }

        /// <summary>
        /// Codes below 32 and code 127 are not inserted; ConvertFromUtf32 may produce two chars for
        /// codes above the 16-bit range.
        /// </summary>
        public override bool pFXc(Jrm4.HrmE sender, ref qrQv.NrQh message) {
            int code = message.gIzz();

            if (code < 32 || code == 127)
                return false;

            string text = char.ConvertFromUtf32(code);

            return WIyq(message, text);
        }

        /// <summary>
        /// Returns false when YErg() holds. Unless sqFt() holds or D21i matches the key against
        /// jIkD, a text command is raised through lFje when neither Ctrl nor Alt is down; if Cq5j()
        /// then holds, the input is consumed without insertion. Exceptions here are passed to Dqyw
        /// and insertion still goes ahead.
        /// </summary>
        private bool WIyq(qrQv.NrQh message, string text) {
            if (message.YErg())
                return false;

            bool typing = false;

            try {
                // Empty text skips key decoding and IsTyping is left untouched.
                if (text.Length==0)
                    return RIyY(text);

                var keyInfo = DirectXInterop.PlatformExtensions.ToRawKeyEvent(message);

                if (!keyInfo.sqFt()) {
                    if (!FHt.jHD.D21i(jIkD, keyInfo.bqSG())) {
                        bool control = XrBV.erBK.fEny(VirtualKey.CONTROL).DEqh();
                        bool alt = XrBV.erBK.fEny(VirtualKey.MENU).DEqh();

                        c7p.z7M command = !(control | alt) ? new c7p.z7M(text) : null;

                        if (command != null) {
                            lFje(command);

                            if (command.Cq5j())
                                return true;

                            typing = true;
                        }
                    }
                }

                var keys = keyInfo.sqFb();

                // For these two exact combinations, insertion happens only when UId4() returns
                // true; otherwise true is returned with nothing inserted.
                if (keys==(AxKeys.Back | AxKeys.LineFeed | AxKeys.Control | AxKeys.Alt) || keys==(AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift | AxKeys.Control | AxKeys.Alt))
                    if (!UId4())
                        return true;
            }
            catch (Exception ex) {
                i7U.c7J.Dqyw(ex);
            }

            IsTyping = typing;

            bool handled = RIyY(text);

            IsTyping = false;

            return handled;
        }

        /// <summary>
        /// Runs inside the fI5a() scope: WIyO(true, false) first when uI4H() and jI43() hold, else
        /// PI58(); bI50 unless RI4u() holds; then RIsX inserts at the caret and the caret advances.
        /// Always returns true.
        /// </summary>
        private bool RIyY(string text) {
            using (fI5a()) {
                if (uI4H() && jI43())
                    WIyO(true, false);
                else
                    PI58();

                var paragraph = GI49();

                if (!RI4u())
                    bI50(paragraph);

                LrEU.TextPosition caret = gI4s();

                paragraph.RIsX(caret.Location, text, UIyz());

                RI5w();

                // text.Length counts UTF-16 units, so inserting a two-unit character at 3 leaves
                // the caret at 5.
                LrEU.TextPosition? target = gI4s() + text.Length;

                xIyL(SetSelectionMode.AbsoluteLeading, false, target, null, false, false, false);

                nI5b(true);

                iIJR().Update();

                return true;
            }
        }

        /// <summary>
        /// Restores the fields read by hIy1 and iIyu, among others, to zero, false, null or
        /// IntPtr.Zero.
        /// </summary>
        public void GIyI() {
            EIkB = 0;
            QIkb = false;
            UIkX = null;
            nIk8 = null;
            aIkt = null;
            qIkz = false;
            pIAj = IntPtr.Zero;
        }

        public bool SIyE() {
            // True when bit 65536 of the zEie result is clear.
            return (GraS.Oran.zEie(trZR.krZY.lEut(IIkN, 4u)) & 65536u) == 0u;
        }

        public void bIye() {
            int conversion;
            int language;

            // The value from nEYz(0u) is kept in IIkN, which SIyE also reads; the conversion value
            // is discarded.
            IIkN = XrBV.erBK.nEYz(0u);

            GraS.Oran.hEiR(IIkN, out conversion, out language);

            aIk0 = language==1041;
            KIkC = language==1042;
        }

        /// <summary>
        /// Scaled width between the position EIkB + 1 past the caret and the one before it, never
        /// less than XIkP. Example: x of 40 and 32 at Scale 1.5 gives 12. At position 0 both
        /// hit-tests use 0, so XIkP is returned.
        /// </summary>
        private double hIy1() {
            var layout = GI49().Layout;

            var position = gI4s() + EIkB + 1;

            float left, right, y;

            layout.HitTestTextPosition(position.Location, false, out right, out y);

            layout.HitTestTextPosition(Math.Max(position.Location-1, 0), false, out left, out y);

            return Math.Max((right - left) * Scale, (double)XIkP);
        }

        /// <summary>
        /// Acts once: QIkb is cleared after pIAj is passed to sEuw, so later calls return early.
        /// </summary>
        private void iIyu() {
            if (!QIkb)
                return;

            ErZi.PrZX.sEuw(pIAj);

            QIkb = false;
        }

        /// <summary>
        /// Example: point (110, 60), origin (10, 20), Scale 2 gives (50, 20). The return value
        /// tests the unconverted point against xIJL().
        /// </summary>
        public bool KIyl(irxv.srxh point, out irxv.srxh localPoint) {
            var origin = yIJU();

            localPoint = (point - origin.Location)/Scale;

            var bounds = xIJL();

            return bounds.Contains(point);
        }

        /// <summary>
        /// Calls aIEF on iIJR().Root and starts capture, then passes point rather than localPoint
        /// to RIy3 with empty key state.
        /// </summary>
        public void eIyR(irxv.srxh point, AxMouseButtons button = AxMouseButtons.Left) {
            irxv.srxh localPoint;

            KIyl(point, out localPoint);

            iIJR().Root.aIEF(this);

            iIJR().FFXh();

            IsCapturingMouse = true;

            RIy3(point, button, default(MouseInputKeyStateFlags), false);
        }

        public override bool bFHG(Jrm4.HrmE sender, ref LrQm.urQp message) {
            if (!KIyl(DirectXInterop.PlatformExtensions.ToAxPoint(message.Point), out var localPoint))
                return false;

            rIyi(DirectXInterop.PlatformExtensions.ToAxMouseButtons(message.gEjY()), message.hEjI(), localPoint, true);

            return true;
        }

        /// <summary>
        /// Points outside are still taken while capturing, so a release outside the bounds ends the
        /// capture. When uErv() holds, the message is handled as a further press with initialPress
        /// false.
        /// </summary>
        public override bool zF6p(Jrm4.HrmE sender, ref jrQM.frQs message) {
            if (!KIyl(DirectXInterop.PlatformExtensions.ToAxPoint(message.Point), out var localPoint) && !IsCapturingMouse)
                return false;

            if (message.uErv()) {
                rIyi(DirectXInterop.PlatformExtensions.ToAxMouseButtons(message.NErV()), message.eErb(), localPoint, false);

                return true;
            }

            // Read before clearing, since the setter changes the field.
            bool wasCapturing = IsCapturingMouse;
            IsCapturingMouse = false;

            if (!wasCapturing)
                return false;

            iIJR().PFXu();

            yIyb(localPoint, DirectXInterop.PlatformExtensions.ToAxMouseButtons(message.NErV()));

            return true;
        }

        private void rIyi(AxMouseButtons button, MouseInputKeyStateFlags keyState, irxv.srxh point, bool initialPress) {
            iIJR().Root.aIEF(this);

            iIJR().FFXh();

            IsCapturingMouse = true;

            RIy3(point, button, keyState, initialPress);
        }

        /// <summary>
        /// Taken inside the bounds or during capture; the selection follows the pointer with extend
        /// true only while BIAG is set, which RIy3 does for left and right presses.
        /// </summary>
        public override bool PFvW(Jrm4.HrmE sender, ref crQP.DrQ4 message) {
            if (!KIyl(DirectXInterop.PlatformExtensions.ToAxPoint(message.Point), out var localPoint) && !IsCapturingMouse)
                return false;

            NIy5(ref localPoint);

            B7o.O78.jq5V().AFRi(srkn.frkx.Jc9n());

            if (BIAG)
                UIyJ(localPoint, true, false);

            return true;
        }

        /// <summary>
        /// Left presses set BIAG and call UIyJ, extending with Shift. Middle presses store the
        /// point in CIA7 and set gIAO. Right presses act like left ones only when WnXO rejects the
        /// scaled point for CI4e(). Always returns true.
        /// </summary>
        private bool RIy3(irxv.srxh point, AxMouseButtons button, MouseInputKeyStateFlags keyState, bool initialPress) {
            NIy5(ref point);

            if (button == AxMouseButtons.Left) {
                BIAG = true;

                bool extend = DirectXInterop.PlatformExtensions.HasShift(keyState);

                UIyJ(point, extend, initialPress);
            }

            if (button == AxMouseButtons.Middle) {
                CIA7 = point;

                gIAO = true;
            }

            if (button == AxMouseButtons.Right && !lrVk.hrVA.WnXO(CI4e(), point*Scale)) {
                BIAG = true;

                bool extend = DirectXInterop.PlatformExtensions.HasShift(keyState);

                UIyJ(point, extend, initialPress);
            }

            return true;
        }
    }
}
