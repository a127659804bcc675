/*
 * Provides the base for a streaming JSON writer. Derived classes emit each token through the
 * abstract Write* overloads, using the protected primitives (quoting, escaping, numbers, dates)
 * that send text to Output. A stack of Quaratia.IO.StateFlags, one entry per open container,
 * tracks where the writer is. The public Set/Clear methods edit only the top entry. The helper
 * methods (WriteObject, WriteArray, the typed array writers, WriteProperty and the scopes) always
 * pair a start call with an end call around caller-supplied content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Serialization {
    public abstract class JsonWriter {
        private readonly EV2L.BV2q writer;

        /// <summary>
        /// The top of the state stack is the last list element. Each constructor seeds the list
        /// with a single IsFirst entry, so there is always a top entry at root level until
        /// something pops it.
        /// </summary>
        private readonly List<Quaratia.IO.StateFlags> states;
        /// <summary>
        /// The raw flag on names and string values, and the quoted flag on integers, are passed
        /// straight through by the WriteProperty overloads. What each flag means for the output is
        /// up to the derived writer, which can use WriteQuoted, WriteInt32 and WriteInt64.
        /// </summary>
        public abstract void WriteName(string name, bool raw = false);
        public abstract void WriteName(Guid name);
        public abstract void WriteValue(string value, bool raw = false);
        public abstract void WriteValue(long value, bool quoted = false);
        public abstract void WriteValue(int value, bool quoted = false);
        public abstract void WriteValue(double value);
        public abstract void WriteValue(bool value);
        public abstract void WriteValue(DateTime value);
        public abstract void WriteValue(Guid value);

        public abstract void WriteNull();

        public abstract void WriteStartObject();

        public abstract void WriteEndObject();

        public abstract void WriteStartArray();

        public abstract void WriteEndArray();

        public virtual void Finish() { }

        /// <summary>
        /// Finish runs before Output.Close, so a derived writer can emit any pending text while the
        /// output is still open.
        /// </summary>
        public virtual void Close() {
            this.Finish();
            this.Output.Close();
        }

        protected EV2L.BV2q Output { get { return this.writer; } }

        /// <summary>
        /// The Set methods OR a flag into the top entry and the Clear methods AND it out, leaving
        /// the other bits alone. For example, with IsFirst|WritingObject on top, ClearFirst leaves
        /// just WritingObject. If the stack is empty, the index is -1 and the List indexer throws
        /// ArgumentOutOfRangeException.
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

        public void SetExpectingValue() {
            var list = this.states;

            var index = this.states.Count - 1;

            list[index] = list[index] | Quaratia.IO.StateFlags.ExpectingValue;
        }

        public void ClearExpectingValue() {
            var index = this.states.Count - 1;
            var list = this.states;
            list[index] = list[index] & ~Quaratia.IO.StateFlags.ExpectingValue;
        }

        public void ClearFirst() {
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

        protected void PushState(Quaratia.IO.StateFlags state) {
            eVaz.mVap.WVDJ<Quaratia.IO.StateFlags>(this.states, state);
        }

        protected Quaratia.IO.StateFlags PopState() { return eVaz.mVap.lVDz<Quaratia.IO.StateFlags>(this.states); }

        protected Quaratia.IO.StateFlags PeekState() { return eVaz.mVap.cVCr<Quaratia.IO.StateFlags>(this.states); }

        /// <summary>
        /// Unlike the Set/Clear methods, this overwrites every flag in the top entry at once.
        /// </summary>
        protected void ReplaceState(Quaratia.IO.StateFlags state) {
            this.states[this.states.Count - 1] = state;
        }

        /// <summary>
        /// The stream is wrapped in a new StreamWriter, which uses that class's default encoding.
        /// The TextWriter overload below wraps the given writer directly.
        /// </summary>
        protected JsonWriter(Stream stream) { this.states = new List<Quaratia.IO.StateFlags>(new Quaratia.IO.StateFlags[] { Quaratia.IO.StateFlags.IsFirst }); this.writer = new EV2L.BV2q(new StreamWriter(stream)); }

        protected JsonWriter(TextWriter textWriter) { this.states = new List<Quaratia.IO.StateFlags>(new Quaratia.IO.StateFlags[] { Quaratia.IO.StateFlags.IsFirst }); this.writer = new EV2L.BV2q(textWriter); }

        /// <summary>
        /// The argument must be a TextWriter. Any other object fails the cast with
        /// InvalidCastException, and null passes the cast as a null TextWriter.
        /// </summary>
        public static JsonWriter Create(object writer) { return new lIxx.yVzz((TextWriter)writer); }

        /// <summary>
        /// Runs body between the start and end of an object. If body throws, WriteEndObject is
        /// never reached.
        /// </summary>
        public void WriteObject(rVaK.dVau body) {
            this.WriteStartObject();
            body();
            this.WriteEndObject();
        }

        /// <summary>
        /// The returned struct writes the closing token when disposed, so a using block closes the
        /// object even when an exception leaves it. Disposing a default ObjectScope throws
        /// NullReferenceException because its owner is null.
        /// </summary>
        public ObjectScope BeginObject() {
            this.WriteStartObject();
            return new ObjectScope(this);
        }

        public ArrayScope BeginArray() {
            this.WriteStartArray();
            return new ArrayScope(this);
        }

        /// <summary>
        /// Calls writeItem once for each item, in enumeration order, inside a single array. An
        /// empty sequence still produces a start and end array with nothing between them.
        /// </summary>
        public void WriteArray<T>(IEnumerable<T> items, bVak.tVal<T> writeItem) { this.WriteArray(delegate {
            using IEnumerator<T> enumerator = items.GetEnumerator();

            while (enumerator.MoveNext()) {
                T current = enumerator.Current;
                writeItem(current);
            }
        }); }

        public void WriteStrings(IEnumerable<string> items) { this.WriteArray(delegate {
            using IEnumerator<string> enumerator = items.GetEnumerator();
            while (enumerator.MoveNext()) {
                string item = enumerator.Current;
                this.WriteValue(item, false);
            }
        }); }

        public void WriteInts(IEnumerable<int> items) { this.WriteArray(delegate {
            using IEnumerator<int> enumerator = items.GetEnumerator();

            while (enumerator.MoveNext()) {
                var number = enumerator.Current;
                this.WriteValue(number, false);
            }
        }); }

        /// <summary>
        /// Each float is widened to double before writing. Widening keeps the float's binary value,
        /// so 0.1f reaches WriteValue as about 0.10000000149.
        /// </summary>
        public void WriteFloats(IEnumerable<float> items) { this.WriteArray(delegate {
            using IEnumerator<float> enumerator = items.GetEnumerator();

            while (enumerator.MoveNext()) {
                float number = enumerator.Current;
                this.WriteValue((double)number);
            }
        }); }

        public void WriteGuids(IEnumerable<Guid> items) { this.WriteArray(delegate {
            using IEnumerator<Guid> enumerator = items.GetEnumerator();
            while (enumerator.MoveNext()) {
                var guid = enumerator.Current;
                this.WriteValue(guid);
            }
        }); }

        public void WriteArray(rVaK.dVau body) {
            WriteStartArray();
            body();
            WriteEndArray();
        }

        public void WriteProperty(string name, string value, bool rawName = false, bool rawValue = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value, rawValue);
        }

        public void WriteProperty(string name, int value, bool rawName = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value, false);
        }

        public void WriteProperty(string name, long value, bool rawName = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value, false);
        }

        public void WriteProperty(string name, double value, bool rawName = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value);
        }

        public void WriteProperty(string name, bool value, bool rawName = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value);
        }

        public void WriteProperty(string name, DateTime value, bool rawName = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value);
        }

        public void WriteProperty(string name, Guid value, bool rawName = false) {
            this.WriteName(name, rawName);
            this.WriteValue(value);
        }

        public void WriteProperty(Guid name, Guid value) {
            this.WriteName(name);
            this.WriteValue(value);
        }

        /// <summary>
        /// Set-only. Assigning writer["id"] = s writes the name and the string value with raw false
        /// for both, so both go through the derived writer's non-raw path.
        /// </summary>
        public string this[string name] {
            set {
                this.WriteProperty(name, value, false, false);
            }
        }

        /// <summary>
        /// Writes a quote, then the text, then a quote. When raw is true the text goes to Output
        /// unchanged, so the caller must make sure it needs no escaping.
        /// </summary>
        protected void WriteQuoted(string text, bool raw) {
            Output.zV2F('\"');
            if (raw) Output.FV2H(text); else WriteEscaped(text);
            Output.zV2F('\"');
        }

        protected void WriteInt64(long value, bool quoted) {
            string text;
            if (quoted) {
                // When quoted is true, a format string from lLQ0.ELQe.ULf1 is applied to the boxed
                // value. Otherwise the text comes from EVXj.StringExtensions.ToInvariantString.
                text = string.Format(lLQ0.ELQe.ULf1(226138), (object)value);
            } else { text = EVXj.StringExtensions.ToInvariantString(value); }
            Output.FV2H(text);
        }

        protected void WriteInt32(int value, bool quoted) {
            string text;
            if (quoted) text = string.Format(lLQ0.ELQe.ULf1(226138), (object)value);
            else text = EVXj.StringExtensions.ToInvariantString(value);
            Output.FV2H(text);
        }

        protected void WriteUInt64(ulong value, bool quoted) {
            string text;
            if (quoted) text = string.Format(lLQ0.ELQe.ULf1(226138), (object)value);
            else text = EVXj.StringExtensions.ToInvariantString(value);
            Output.FV2H(text);
        }

        protected void WriteDouble(double value) {
            // The invariant culture keeps the decimal separator as '.', whatever the thread
            // culture, so 1.5 always prints as 1.5 and never as 1,5.
            Output.FV2H(value.ToString(CultureInfo.InvariantCulture));
        }

        protected void WriteBoolean(bool value) {
            Output.FV2H(value ? lLQ0.ELQe.ULf1(1678) : lLQ0.ELQe.ULf1(61196));
        }

        protected void WriteDate(DateTime value) {
            // The epoch has Kind Unspecified. DateTime subtraction compares ticks only, so the
            // result is the UTC value's offset from 1970-01-01 00:00. For example, a UTC value of
            // 1970-01-01 00:00:01.5 gives 1500 milliseconds. A Local or Unspecified value is
            // converted to UTC first.
            DateTime epoch = new DateTime(1970,1,1);
            string text = lLQ0.ELQe.ULf1(226156) + (value.ToUniversalTime() - epoch).TotalMilliseconds.ToString(CultureInfo.InvariantCulture) + lLQ0.ELQe.ULf1(21124);
            Output.FV2H(text);
        }

        /// <summary>
        /// The checks run in order and each matches one exact runtime type. A boxed short or float,
        /// or null (which fails every is test), reaches the final branch and throws
        /// ArgumentOutOfRangeException. A Guid is formatted and then written with raw true, so its
        /// text skips escaping.
        /// </summary>
        protected void WriteObjectValue(object value) {
            if (value is string text) {
                this.WriteQuoted(text, false);
            } else if (value is int) {
                this.WriteInt32((int)value, false);
            } else if (value is long) {
                this.WriteInt64((long)value, false);
            } else if (value is ulong) {
                WriteUInt64((ulong)value, false);
            } else if (value is double) this.WriteDouble((double)value);
            else if (value is bool) { WriteBoolean((bool)value); }
            else if (value is DateTime) this.WriteDate((DateTime)value);
            else if (value is Guid) WriteQuoted(((Guid)value).ToString(lLQ0.ELQe.ULf1(48948)), true);
            else { throw new ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(226178), value, lLQ0.ELQe.ULf1(226188)); }
        }

        /// <summary>
        /// Works one UTF-16 char at a time, so each half of a surrogate pair passes through
        /// unchanged.
        /// </summary>
        private void WriteEscaped(string text) { int i = 0;
            while (i < text.Length) {
                char c = text[i];

                // Only chars up to U+0022 enter the switch. The listed control chars and the quote
                // are replaced by strings from lLQ0.ELQe.ULf1. Every other char in that range,
                // such as space, '!' or the remaining control chars, goes out as is through the
                // default case.
                if (c <= '\"') {
                    switch (c) {
                    case '\b': Output.FV2H(lLQ0.ELQe.ULf1(226232)); break;
                    case '\t': Output.FV2H(lLQ0.ELQe.ULf1(226248)); break;
                    case '\n': Output.FV2H(lLQ0.ELQe.ULf1(221496)); break;
                    case '\f': Output.FV2H(lLQ0.ELQe.ULf1(226240)); break;
                    case '\r': Output.FV2H(lLQ0.ELQe.ULf1(221504)); break;
                    case '\"': Output.FV2H(lLQ0.ELQe.ULf1(226224)); break;
                    default: Output.zV2F(c); break;
                    }
                }
                else if (c == '\\') Output.FV2H(lLQ0.ELQe.ULf1(226216));
                else if (c == '\u2028') Output.FV2H(lLQ0.ELQe.ULf1(226272));
                else if (c == '\u2029') Output.FV2H(lLQ0.ELQe.ULf1(226256));
                else Output.zV2F(c);
                i++;
            }
        }

        /// <summary>
        /// ObjectScope and ArrayScope each hold only their owner and write the matching end token
        /// in Dispose. Disposing a copy of a scope writes that end token again.
        /// </summary>
        public struct ObjectScope : IDisposable { private readonly JsonWriter owner;

            public ObjectScope(JsonWriter owner) {this.owner = owner;
            } public void Dispose() { owner.WriteEndObject(); }
        }

        public struct ArrayScope : IDisposable { private readonly JsonWriter owner;

            public ArrayScope(JsonWriter owner) { this.owner = owner; } public void Dispose() { owner.WriteEndArray(); }
        }
    }
}
