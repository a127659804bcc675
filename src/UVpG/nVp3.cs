/*
 * Serializes values as JSON-style text through a wrapped text writer. Subclasses supply the
 * abstract name, value and paired begin/end members, while this base keeps a list of state flags
 * whose last entry describes the current nesting level. It also supplies helpers that format
 * numbers, booleans, dates, GUIDs and escaped strings. Composite helpers bracket work between
 * cLDi/uLDB or xLDY/cLD3, either directly or through a disposable struct whose Dispose issues the
 * closing call, and Close runs Finish before closing the underlying writer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UVpG {
    public abstract class nVp3 {
        /// <summary>
        /// Output target shared by every formatting helper; subclasses reach it through GVzV.
        /// </summary>
        private readonly EV2L.BV2q writer;

        /// <summary>
        /// Flag sets per nesting level. The Set and Clear methods edit only the last entry, and
        /// both constructors seed the list with a single IsFirst entry, so there is an entry to
        /// edit from the start.
        /// </summary>
        private readonly List<Quaratia.IO.StateFlags> states;
        public abstract void vLDT(string name, bool raw = false);
        public abstract void vLDT(Guid name);
        public abstract void tLDj(string value, bool raw = false);
        public abstract void tLDj(long value, bool quoted = false);
        public abstract void tLDj(int value, bool quoted = false);
        public abstract void tLDj(double value);
        public abstract void tLDj(bool value);
        public abstract void tLDj(DateTime value);
        public abstract void tLDj(Guid value);

        public abstract void MLDb();

        public abstract void cLDi();

        public abstract void uLDB();

        public abstract void xLDY();

        public abstract void cLD3();

        /// <summary>
        /// Hook for subclasses to emit trailing output; the base does nothing.
        /// </summary>
        public virtual void Finish() { }

        public virtual void Close() {
            // Finish runs before the writer is closed so anything it emits still reaches the
            // output.
            this.Finish();
            this.GVzV().Close();
        }

        protected EV2L.BV2q GVzV() { return this.writer; }

        /// <summary>
        /// The Set and Clear methods OR in or mask out one flag on the last state entry, leaving
        /// other flags and outer levels unchanged; on an empty list the index is -1 and the list
        /// indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetWritingObject() {
            var list = this.states;

            var index = list.Count - 1;

            list[index] = list[index] | Quaratia.IO.StateFlags.WritingObject;
        }

        public void SetWritingArray() {
            var list = this.states;

            var index = this.states.Count - 1;

            list[index] = list[index] | Quaratia.IO.StateFlags.WritingArray;
        }

        public void SetFirst() {
            var list = this.states;

            var index = list.Count - 1;
            list[index] = list[index] | Quaratia.IO.StateFlags.IsFirst;
        }

        public void FVpd() {
            var list = this.states;

            var index = this.states.Count - 1;

            list[index] = list[index] | Quaratia.IO.StateFlags.ExpectingValue;
        }

        public void EVpQ() {
            var index = this.states.Count - 1;
            var list = this.states;
            list[index] = list[index] & ~Quaratia.IO.StateFlags.ExpectingValue;
        }

        public void mVpo() {
            var list = this.states;
            var index = list.Count - 1;

            list[index] = list[index] & ~Quaratia.IO.StateFlags.IsFirst;
        }

        public void ClearWritingArray() {
            var index = this.states.Count - 1;
            var list = this.states;
            list[index] = list[index] & ~Quaratia.IO.StateFlags.WritingArray;
        }

        public void ClearWritingObject() {
            var index = this.states.Count - 1;
            var list = this.states;
            list[index] = list[index] & ~Quaratia.IO.StateFlags.WritingObject;
        }

        /// <summary>
        /// JVpf, KVpv and wVpn delegate to generic helpers of eVaz.mVap that take the whole state
        /// list rather than only its last entry.
        /// </summary>
        protected void JVpf(Quaratia.IO.StateFlags state) {
            eVaz.mVap.WVDJ<Quaratia.IO.StateFlags>(this.states, state);
        }

        protected Quaratia.IO.StateFlags KVpv() { return eVaz.mVap.lVDz<Quaratia.IO.StateFlags>(this.states); }

        protected Quaratia.IO.StateFlags wVpn() { return eVaz.mVap.cVCr<Quaratia.IO.StateFlags>(this.states); }

        /// <summary>
        /// Overwrites every flag of the current level at once, unlike the Set and Clear methods,
        /// which each change one flag.
        /// </summary>
        protected void ReplaceState(Quaratia.IO.StateFlags state) {
            this.states[this.states.Count - 1] = state;
        }

        /// <summary>
        /// The stream is wrapped in a StreamWriter, so text is encoded with StreamWriter's default
        /// UTF-8 encoding.
        /// </summary>
        protected nVp3(Stream stream) { this.states = new List<Quaratia.IO.StateFlags>(new Quaratia.IO.StateFlags[] { Quaratia.IO.StateFlags.IsFirst }); this.writer = new EV2L.BV2q(new StreamWriter(stream)); }

        protected nVp3(TextWriter textWriter) { this.states = new List<Quaratia.IO.StateFlags>(new Quaratia.IO.StateFlags[] { Quaratia.IO.StateFlags.IsFirst }); this.writer = new EV2L.BV2q(textWriter); }

        /// <summary>
        /// The argument is cast to TextWriter, so a non-null object of any other type throws
        /// InvalidCastException.
        /// </summary>
        public static nVp3 Create(object writer) { return new lIxx.yVzz((TextWriter)writer); }

        /// <summary>
        /// Runs body between cLDi and uLDB; if body throws, uLDB is not called.
        /// </summary>
        public void nVp0(rVaK.dVau body) {
            this.cLDi();
            body();
            this.uLDB();
        }

        /// <summary>
        /// Calls cLDi now and leaves the matching uLDB to the returned struct's Dispose, so callers
        /// can wrap the writing in a using block.
        /// </summary>
        public uIHJ aVpW() {
            this.cLDi();
            return new uIHJ(this);
        }

        public HIHp tVpX() {
            // Same pattern as aVpW, pairing xLDY here with cLD3 in HIHp.Dispose.
            this.xLDY();
            return new HIHp(this);
        }

        /// <summary>
        /// All items are written inside one VVpk bracket, each through writeItem; an empty sequence
        /// still produces the opening and closing calls.
        /// </summary>
        public void zVpZ<T>(IEnumerable<T> items, bVak.tVal<T> writeItem) { this.VVpk(delegate {
            using IEnumerator<T> enumerator = items.GetEnumerator();

            while (enumerator.MoveNext()) {
                T current = enumerator.Current;
                writeItem(current);
            }
        }); }

        public void sVpu(IEnumerable<string> items) { this.VVpk(delegate {
            using IEnumerator<string> enumerator = items.GetEnumerator();
            while (enumerator.MoveNext()) {
                string item = enumerator.Current;
                this.tLDj(item, false);
            }
        }); }

        public void WriteInts(IEnumerable<int> items) { this.VVpk(delegate {
            using IEnumerator<int> enumerator = items.GetEnumerator();

            while (enumerator.MoveNext()) {
                var number = enumerator.Current;
                this.tLDj(number, false);
            }
        }); }

        /// <summary>
        /// Each float is widened to double before formatting, so the printed digits reflect the
        /// double's exact binary value rather than the float's shortest form.
        /// </summary>
        public void WriteFloats(IEnumerable<float> items) { this.VVpk(delegate {
            using IEnumerator<float> enumerator = items.GetEnumerator();

            while (enumerator.MoveNext()) {
                float number = enumerator.Current;
                this.tLDj((double)number);
            }
        }); }

        public void YVpa(IEnumerable<Guid> items) { this.VVpk(delegate {
            using IEnumerator<Guid> enumerator = items.GetEnumerator();
            while (enumerator.MoveNext()) {
                var guid = enumerator.Current;
                this.tLDj(guid);
            }
        }); }

        public void VVpk(rVaK.dVau body) {
            xLDY();
            body();
            cLD3();
        }

        /// <summary>
        /// The name is written first, then the value; the raw flags pass through unchanged, leaving
        /// escaping choices to the caller.
        /// </summary>
        public void DVp7(string name, string value, bool rawName = false, bool rawValue = false) {
            this.vLDT(name, rawName);
            this.tLDj(value, rawValue);
        }

        public void BVpD(string name, int value, bool rawName = false) {
            this.vLDT(name, rawName);
            this.tLDj(value, false);
        }

        public void dVpC(string name, long value, bool rawName = false) {
            this.vLDT(name, rawName);
            this.tLDj(value, false);
        }

        public void MVpR(string name, double value, bool rawName = false) {
            this.vLDT(name, rawName);
            this.tLDj(value);
        }

        public void BVp6(string name, bool value, bool rawName = false) {
            this.vLDT(name, rawName);
            this.tLDj(value);
        }

        public void LVpP(string name, DateTime value, bool rawName = false) {
            this.vLDT(name, rawName);
            this.tLDj(value);
        }

        public void vVp5(string name, Guid value, bool rawName = false) {
            this.vLDT(name, rawName);
            this.tLDj(value);
        }

        public void dVp4(Guid name, Guid value) {
            this.vLDT(name);
            this.tLDj(value);
        }

        /// <summary>
        /// Set-only; assigning w["k"] = "v" is the same as DVp7("k", "v") with both raw flags
        /// false.
        /// </summary>
        public string this[string name] {
            set {
                this.DVp7(name, value, false, false);
            }
        }

        /// <summary>
        /// Wraps text in double-quote characters; raw text is copied verbatim, while other text
        /// goes through WriteEscaped.
        /// </summary>
        protected void EVp8(string text, bool raw) {
            GVzV().zV2F('\"');
            if (raw) GVzV().FV2H(text); else WriteEscaped(text);
            GVzV().zV2F('\"');
        }

        /// <summary>
        /// Unquoted values go through ToInvariantString; quoted ones are formatted with a pattern
        /// from lLQ0.ELQe.ULf1, the same pattern the int and ulong writers use.
        /// </summary>
        protected void cVpJ(long value, bool quoted) {
            string text;
            if (quoted) {
                text = string.Format(lLQ0.ELQe.ULf1(226138), (object)value);
            } else { text = EVXj.StringExtensions.ToInvariantString(value); }
            GVzV().FV2H(text);
        }

        protected void RVp2(int value, bool quoted) {
            string text;
            if (quoted) text = string.Format(lLQ0.ELQe.ULf1(226138), (object)value);
            else text = EVXj.StringExtensions.ToInvariantString(value);
            GVzV().FV2H(text);
        }

        protected void WriteUInt64(ulong value, bool quoted) {
            string text;
            if (quoted) text = string.Format(lLQ0.ELQe.ULf1(226138), (object)value);
            else text = EVXj.StringExtensions.ToInvariantString(value);
            GVzV().FV2H(text);
        }

        /// <summary>
        /// Invariant culture keeps the decimal separator a period, so 1.5 prints as 1.5 even where
        /// the current culture uses a comma.
        /// </summary>
        protected void YVpz(double value) {
            GVzV().FV2H(value.ToString(CultureInfo.InvariantCulture));
        }

        protected void gVzx(bool value) {
            GVzV().FV2H(value ? lLQ0.ELQe.ULf1(1678) : lLQ0.ELQe.ULf1(61196));
        }

        /// <summary>
        /// Writes milliseconds since 1970-01-01 between two decoded strings. The value is first
        /// converted to UTC, with Unspecified kinds treated as local, so 1970-01-01 00:00:01 UTC
        /// yields 1000. Ticks finer than a millisecond appear as a fraction, for example 1000.5.
        /// </summary>
        protected void PVzr(DateTime value) {
            DateTime epoch = new DateTime(1970,1,1);
            string text = lLQ0.ELQe.ULf1(226156) + (value.ToUniversalTime() - epoch).TotalMilliseconds.ToString(CultureInfo.InvariantCulture) + lLQ0.ELQe.ULf1(21124);
            GVzV().FV2H(text);
        }

        /// <summary>
        /// Chooses a writer by runtime type and always passes quoted false; GUIDs are formatted
        /// with a decoded format string and written raw. Null and any unlisted type, such as float
        /// or decimal, reach the throw.
        /// </summary>
        protected void bVzg(object value) {
            if (value is string text) {
                this.EVp8(text, false);
            } else if (value is int) {
                this.RVp2((int)value, false);
            } else if (value is long) {
                this.cVpJ((long)value, false);
            } else if (value is ulong) {
                WriteUInt64((ulong)value, false);
            } else if (value is double) this.YVpz((double)value);
            else if (value is bool) { gVzx((bool)value); }
            else if (value is DateTime) this.PVzr((DateTime)value);
            else if (value is Guid) EVp8(((Guid)value).ToString(lLQ0.ELQe.ULf1(48948)), true);
            else { throw new ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(226178), value, lLQ0.ELQe.ULf1(226188)); }
        }

        /// <summary>
        /// Walks the text one character at a time. Every code up to '"' (34), which covers all
        /// control characters, space and '!', enters the switch. Only backspace, tab, newline, form
        /// feed, carriage return and the quote get replacement strings, and the rest are written
        /// unchanged. Backslash and U+2028/U+2029 are also replaced, so "a\tb" writes a, the tab's
        /// replacement, then b.
        /// </summary>
        private void WriteEscaped(string text) { int i = 0;
            while (i < text.Length) {
                char c = text[i];

                if (c <= '\"') {
                    switch (c) {
                    case '\b': GVzV().FV2H(lLQ0.ELQe.ULf1(226232)); break;
                    case '\t': GVzV().FV2H(lLQ0.ELQe.ULf1(226248)); break;
                    case '\n': GVzV().FV2H(lLQ0.ELQe.ULf1(221496)); break;
                    case '\f': GVzV().FV2H(lLQ0.ELQe.ULf1(226240)); break;
                    case '\r': GVzV().FV2H(lLQ0.ELQe.ULf1(221504)); break;
                    case '\"': GVzV().FV2H(lLQ0.ELQe.ULf1(226224)); break;
                    default: GVzV().zV2F(c); break;
                    }
                }
                else if (c == '\\') GVzV().FV2H(lLQ0.ELQe.ULf1(226216));
                else if (c == '\u2028') GVzV().FV2H(lLQ0.ELQe.ULf1(226272));
                else if (c == '\u2029') GVzV().FV2H(lLQ0.ELQe.ULf1(226256));
                else GVzV().zV2F(c);
                i++;
            }
        }

        /// <summary>
        /// Disposing ends the bracket opened by aVpW. A default instance has no owner, so disposing
        /// it throws NullReferenceException, and disposing twice calls uLDB twice.
        /// </summary>
        public struct uIHJ : IDisposable { private readonly nVp3 owner;

            public uIHJ(nVp3 owner) {this.owner = owner;
            } public void Dispose() { owner.uLDB(); }
        }

        /// <summary>
        /// Disposing calls cLD3 to end the bracket opened by tVpX, with the same default-instance
        /// and double-dispose behavior as uIHJ.
        /// </summary>
        public struct HIHp : IDisposable { private readonly nVp3 owner;

            public HIHp(nVp3 owner) { this.owner = owner; } public void Dispose() { owner.cLD3(); }
        }
    }
}
