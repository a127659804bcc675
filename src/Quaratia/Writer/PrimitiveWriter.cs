/*
 * Writes structured text (quoted and escaped strings, numbers, booleans, dates, objects and
 * arrays) through a wrapped output, and leaves the punctuation rules to subclasses. The public
 * readable methods forward to abstract primitives that a subclass, such as the one Create returns,
 * implements. Those subclasses call back into the protected Write*Value helpers to emit literals,
 * and into a list of StateFlags to track where they are. The list starts with one IsFirst entry,
 * and every Set/Clear method edits only its last entry, so the list must not be empty when they
 * run. The composite helpers (WriteObject, WriteArray, WriteProperty and the scopes) only sequence
 * Begin, value and End calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Quaratia.IO;

namespace Quaratia.Writer
{
    public abstract class PrimitiveWriter
    {
        /// <summary>
        /// Every Write*Value helper and every subclass writes through this output; it is set once
        /// in a constructor and closed by Close.
        /// </summary>
        private readonly eV8.RVa writer;
        /// <summary>
        /// Holds one entry for the root, added by the constructors, and one for each entry pushed
        /// by subclasses; the last entry is the current one.
        /// </summary>
        private readonly List<StateFlags> stateStack;
        private static PrimitiveWriter sharedInstance;

        /// <summary>
        /// Each forwarder passes its bool unchanged as the primitive's second argument, whatever
        /// that parameter is named there.
        /// </summary>
        public void WriteName(string name, bool isReferenced = false) => oC5t(name, isReferenced);
        public void WriteName(Guid name) => oC5t(name);
        public void WriteValue(string value, bool isReferenced = false) => JC5l(value, isReferenced);
        public void WriteValue(long value, bool isReferenced = false) => JC5l(value, isReferenced);
        public void WriteValue(int value, bool isReferenced = false) => JC5l(value, isReferenced);
        public void WriteValue(double value) => JC5l(value);
        public void WriteValue(bool value) => JC5l(value);
        public void WriteValue(DateTime value) => JC5l(value);
        public void WriteValue(Guid value) => JC5l(value);
        public void WriteNull() => BC51();
        public void BeginObject() => OC5G();
        public void EndObject() => KC5E();
        public void BeginArray() => UC5y();
        public void EndArray() => nC5x();

        /// <summary>
        /// The writing primitives under the names build C's writers (tVy.TVb) override and its
        /// callers use; the readable names above forward to them.
        /// </summary>
        public abstract void oC5t(string name, bool raw = false);
        public abstract void oC5t(Guid name);
        public abstract void JC5l(string value, bool raw = false);
        public abstract void JC5l(long value, bool unsigned = false);
        public abstract void JC5l(int value, bool unsigned = false);
        public abstract void JC5l(double value);
        public abstract void JC5l(bool value);
        public abstract void JC5l(DateTime value);
        public abstract void JC5l(Guid value);
        public abstract void BC51();
        public abstract void OC5G();
        public abstract void KC5E();
        public abstract void UC5y();
        public abstract void nC5x();

        /// <summary>
        /// Does nothing here; Close calls it before closing Writer, so an override can still emit
        /// output.
        /// </summary>
        public virtual void Finish()
        {
        }

        public virtual void Close()
        {
            Finish();
            Writer.Close();
        }

        protected eV8.RVa Writer
        {
            get
            {
                return writer;
            }
        }

        /// <summary>
        /// Sets the WritingObject bit on the last entry and keeps its other bits; on an empty list,
        /// Count - 1 is -1 and the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetWritingObject()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] | StateFlags.WritingObject;
        }

        public void SetWritingArray()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] | StateFlags.WritingArray;
        }

        public void SetFirst()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] | StateFlags.IsFirst;
        }

        public void SetExpectingValue()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] | StateFlags.ExpectingValue;
        }

        /// <summary>
        /// Clears only the ExpectingValue bit, so IsFirst | ExpectingValue becomes IsFirst; the
        /// other Clear methods work the same way on their own bit.
        /// </summary>
        public void ClearExpectingValue()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] & ~StateFlags.ExpectingValue;
        }

        public void ClearFirst()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] & ~StateFlags.IsFirst;
        }

        public void ClearWritingObject()
        {
            var list = stateStack;
            int index = stateStack.Count - 1;
            list[index] = list[index] & ~StateFlags.WritingObject;
        }

        /// <summary>
        /// Push, pop and peek go through Wgh.zgc helpers on the same list; the Set/Clear methods
        /// treat its last entry as current, so those helpers must keep that order.
        /// </summary>
        protected void PushState(StateFlags state)
        {
            Wgh.zgc.bTq6<StateFlags>(stateStack, state);
        }

        protected StateFlags PopState()
        {
            return Wgh.zgc.dTqr<StateFlags>(stateStack);
        }

        protected StateFlags PeekState()
        {
            return Wgh.zgc.QTqp<StateFlags>(stateStack);
        }

        /// <summary>
        /// Overwrites the whole current entry, unlike the Set/Clear methods, which change single
        /// bits.
        /// </summary>
        protected void ReplaceState(StateFlags state)
        {
            stateStack[stateStack.Count - 1] = state;
        }

        /// <summary>
        /// Wraps the stream in a new StreamWriter, UTF-8 by default, and seeds the list with
        /// IsFirst, so the first top-level item counts as first and the Set/Clear methods have an
        /// entry to edit.
        /// </summary>
        protected PrimitiveWriter(Stream stream)
        {
            VxDz.txDm.oWct5B();
            stateStack = new List<StateFlags>
            {
                StateFlags.IsFirst
            };
            writer = new eV8.RVa(new StreamWriter(stream));
        }

        /// <summary>
        /// Same setup as the Stream constructor, but uses the given TextWriter directly.
        /// </summary>
        protected PrimitiveWriter(TextWriter textWriter)
        {
            VxDz.txDm.oWct5B();
            stateStack = new List<StateFlags>
            {
                StateFlags.IsFirst
            };
            writer = new eV8.RVa(textWriter);
        }

        /// <summary>
        /// Casts the argument to TextWriter, so any other type throws InvalidCastException; the
        /// result is a tVy.TVb over that writer.
        /// </summary>
        public static PrimitiveWriter Create(object writer)
        {
            return new tVy.TVb((TextWriter)writer);
        }

        /// <summary>
        /// Wraps action's output in BeginObject and EndObject; with no try/finally, an exception
        /// from action leaves EndObject uncalled.
        /// </summary>
        public void WriteObject(Lg5.Ogg action)
        {
            BeginObject();
            action();
            EndObject();
        }

        /// <summary>
        /// Begins the object at once and returns a scope whose Dispose ends it, for use in a using
        /// statement.
        /// </summary>
        public ObjectScope BeginObjectScope()
        {
            BeginObject();
            return new ObjectScope(this);
        }

        public ArrayScope BeginArrayScope()
        {
            BeginArray();
            return new ArrayScope(this);
        }

        /// <summary>
        /// Wraps items and callback in a helper whose WriteItems runs inside WriteArray(Lg5.Ogg),
        /// so the sequence is enumerated once and only after BeginArray.
        /// </summary>
        public void WriteArray<T>(IEnumerable<T> items, ugr.Callback<T> action)
        {
            var itemWriter = new ItemArrayWriter<T>
            {
                items = items,
                action = action,
            };
            WriteArray(new Lg5.Ogg(itemWriter.WriteItems));
        }

        /// <summary>
        /// Each string goes through WriteValue with false, so it is escaped, not raw.
        /// </summary>
        public void WriteArray(IEnumerable<string> items)
        {
            var itemWriter = new StringArrayWriter
            {
                items = items,
                owner = this,
            };
            WriteArray(new Lg5.Ogg(itemWriter.WriteItems));
        }

        public void WriteArray(IEnumerable<int> items)
        {
            var itemWriter = new Int32ArrayWriter
            {
                items = items,
                owner = this,
            };
            WriteArray(new Lg5.Ogg(itemWriter.WriteItems));
        }

        /// <summary>
        /// Floats are widened to double first; the widening keeps the exact value, so 0.1f can
        /// print with more digits than its literal.
        /// </summary>
        public void WriteArray(IEnumerable<float> items)
        {
            var itemWriter = new SingleArrayWriter
            {
                items = items,
                owner = this,
            };
            WriteArray(new Lg5.Ogg(itemWriter.WriteItems));
        }

        public void WriteArray(IEnumerable<Guid> items)
        {
            var itemWriter = new GuidArrayWriter
            {
                items = items,
                owner = this,
            };
            WriteArray(new Lg5.Ogg(itemWriter.WriteItems));
        }

        /// <summary>
        /// Same bracketing as WriteObject, using BeginArray and EndArray; an exception from action
        /// skips EndArray.
        /// </summary>
        public void WriteArray(Lg5.Ogg action)
        {
            BeginArray();
            action();
            EndArray();
        }

        /// <summary>
        /// The first flag goes with the name and the second with the value.
        /// </summary>
        public void WriteProperty(string name, string value, bool isReferenced = false, bool isValueReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value, isValueReferenced);
        }

        /// <summary>
        /// Only the name gets isReferenced; the value always gets false as its flag.
        /// </summary>
        public void WriteProperty(string name, int value, bool isReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value, false);
        }

        public void WriteProperty(string name, long value, bool isReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value, false);
        }

        public void WriteProperty(string name, double value, bool isReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value);
        }

        public void WriteProperty(string name, bool value, bool isReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value);
        }

        public void WriteProperty(string name, DateTime value, bool isReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value);
        }

        public void WriteProperty(string name, Guid value, bool isReferenced = false)
        {
            WriteName(name, isReferenced);
            WriteValue(value);
        }

        public void WriteProperty(Guid name, Guid value)
        {
            WriteName(name);
            WriteValue(value);
        }

        /// <summary>
        /// The indexer is set-only: writer["a"] = "b" writes the same as WriteProperty("a", "b").
        /// </summary>
        public string this[string name] { set { WriteProperty(name, value, false, false); } }

        /// <summary>
        /// The names build C's callers use for the helpers above, one name for each overload.
        /// </summary>
        public void NTac(string name, string value, bool isReferenced = false, bool isValueReferenced = false) => WriteProperty(name, value, isReferenced, isValueReferenced);
        public void KTaN(string name, int value, bool isReferenced = false) => WriteProperty(name, value, isReferenced);
        public void uTaS(string name, long value, bool isReferenced = false) => WriteProperty(name, value, isReferenced);
        public void KTan(string name, double value, bool isReferenced = false) => WriteProperty(name, value, isReferenced);
        public void LTaU(string name, bool value, bool isReferenced = false) => WriteProperty(name, value, isReferenced);
        public void yTa6(string name, Guid value, bool isReferenced = false) => WriteProperty(name, value, isReferenced);
        public void YTad(Lg5.Ogg action) => WriteObject(action);
        public ObjectScope zTa9() => BeginObjectScope();
        public ArrayScope aTaH() => BeginArrayScope();
        public void UTaF<T>(IEnumerable<T> items, ugr.Callback<T> action) => WriteArray<T>(items, action);
        public void zTaV(IEnumerable<string> items) => WriteArray(items);
        public void bTa5(IEnumerable<Guid> items) => WriteArray(items);

        /// <summary>
        /// The names build C's writers use for the output and the state stack.
        /// </summary>
        protected eV8.RVa lTiy() => Writer;
        protected StateFlags RTao() => PeekState();
        protected void QTaD(StateFlags state) => PushState(state);
        protected StateFlags nTa7() => PopState();
        protected void NTap(string value, bool raw) => WriteStringValue(value, raw);
        protected void jTit(object value) => WritePrimitive(value);

        /// <summary>
        /// After a property name: its value comes next.
        /// </summary>
        protected void RTaI() => SetExpectingValue();

        /// <summary>
        /// After a complete value (a literal, a reference or a closed container): the container no
        /// longer waits for a value, and its next item is not the first.
        /// </summary>
        protected void uTab()
        {
            ClearExpectingValue();
            ClearFirst();
        }

        /// <summary>
        /// Encloses the text in two double-quote characters. With raw set, the escaping pass is
        /// skipped, so a quote or backslash in value would end up unescaped inside the quotes.
        /// </summary>
        protected void WriteStringValue(string value, bool raw)
        {
            Writer.CTxg('"');
            if (raw)
            {
                Writer.TTx3(value);
            }
            else
            {
                WriteEscaped(value);
            }
            Writer.CTxg('"');
        }

        /// <summary>
        /// When formatted is set, a format string from the wxDc.FxDB table is applied; otherwise
        /// the MelsaVan ToCultureString extension formats the number. The Int32 and UInt64 helpers
        /// below follow the same pattern.
        /// </summary>
        protected void WriteInt64Value(long value, bool formatted)
        {
            string text;
            text = formatted switch {
                true => string.Format(wxDc.FxDB.bJku(220842), value),
                false => global::MelsaVan.StringExtensions.ToCultureString(value),
            };
            Writer.TTx3(text);
        }

        protected void WriteInt32Value(int value, bool formatted)
        {
            string text;
            text = formatted switch {
                true => string.Format(wxDc.FxDB.bJku(220842), value),
                false => global::MelsaVan.StringExtensions.ToCultureString(value),
            };
            Writer.TTx3(text);
        }

        protected void WriteUInt64Value(ulong value, bool formatted)
        {
            string text;
            text = formatted switch {
                true => string.Format(wxDc.FxDB.bJku(220842), value),
                false => global::MelsaVan.StringExtensions.ToCultureString(value),
            };
            Writer.TTx3(text);
        }

        /// <summary>
        /// Uses the invariant culture, so 1.5 is written as 1.5 even under a culture with a comma
        /// separator; NaN and the infinities come out as their invariant names.
        /// </summary>
        protected void WriteNumberValue(double value)
        {
            Writer.TTx3(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Both literals are read from the wxDc.FxDB table.
        /// </summary>
        protected void WriteBooleanValue(bool value)
        {
            Writer.TTx3(value switch {
                true => wxDc.FxDB.bJku(1678),
                false => wxDc.FxDB.bJku(62178),
            });
        }

        /// <summary>
        /// Writes the count of milliseconds since 1970-01-01, between a prefix and a suffix taken
        /// from the table.
        /// </summary>
        protected void WriteDateTimeValue(DateTime value)
        {
            DateTime epoch;
            // epoch has Kind Unspecified; DateTime subtraction ignores Kind and compares ticks
            // only.
            epoch = new DateTime(1970, 1, 1);
            string text;
            text = wxDc.FxDB.bJku(220860);
            TimeSpan sinceEpoch = default(TimeSpan);
            // ToUniversalTime converts Local and Unspecified values from local time and leaves Utc
            // values as they are; for example, 1970-01-02 00:00 UTC gives 86400000.
            sinceEpoch = value.ToUniversalTime() - epoch;
            // TotalMilliseconds is a double, so sub-millisecond ticks show as a fraction (1.5 ms
            // prints as 1.5), and dates before 1970 give a negative count.
            var milliseconds = sinceEpoch.TotalMilliseconds;
            text = text + milliseconds.ToString(CultureInfo.InvariantCulture) + wxDc.FxDB.bJku(22070);
            Writer.TTx3(text);
        }

        /// <summary>
        /// Chooses a writer by runtime type. Types not listed, such as float, short or decimal, and
        /// null all reach default and throw ArgumentOutOfRangeException.
        /// </summary>
        protected void WritePrimitive(object value)
        {
            switch (value)
            {
                case string text:
                    WriteStringValue(text, false);
                    break;
                case int int32Value:
                    WriteInt32Value(int32Value, false);
                    break;
                case long int64Value:
                    WriteInt64Value(int64Value, false);
                    break;
                // ulong needs its own case because a boxed ulong never matches the long pattern.
                case ulong uint64Value:
                    WriteUInt64Value(uint64Value, false);
                    break;
                case double doubleValue:
                    WriteNumberValue(doubleValue);
                    break;
                case bool boolValue:
                    WriteBooleanValue(boolValue);
                    break;
                case DateTime dateValue:
                    WriteDateTimeValue(dateValue);
                    break;
                case Guid guidValue:
                    // Guids are formatted with a format string from the table and written with the
                    // raw flag, which skips the escaping pass.
                    WriteStringValue(guidValue.ToString(wxDc.FxDB.bJku(50340)), true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(220882), value, wxDc.FxDB.bJku(220892));
            }
        }

        /// <summary>
        /// Walks the string one character at a time. Each of the nine listed characters is replaced
        /// by a table string, and every other character is written unchanged; for example, "a\nb"
        /// writes a, the newline replacement, then b. A null value throws NullReferenceException at
        /// value.Length.
        /// </summary>
        private void WriteEscaped(string value)
        {
            int index;
            index = 0;
            while (index < value.Length)
            {
                char ch = value[index];
                switch (ch)
                {
                    case '\b':
                        Writer.TTx3(wxDc.FxDB.bJku(220936));
                        break;
                    case '\t':
                        Writer.TTx3(wxDc.FxDB.bJku(220952));
                        break;
                    case '\n':
                        Writer.TTx3(wxDc.FxDB.bJku(216262));
                        break;
                    case '\f':
                        Writer.TTx3(wxDc.FxDB.bJku(220944));
                        break;
                    case '\r':
                        Writer.TTx3(wxDc.FxDB.bJku(216270));
                        break;
                    case '"':
                        Writer.TTx3(wxDc.FxDB.bJku(220928));
                        break;
                    case '\\':
                        Writer.TTx3(wxDc.FxDB.bJku(220920));
                        break;
                    case '\u2028':
                        Writer.TTx3(wxDc.FxDB.bJku(220976));
                        break;
                    case '\u2029':
                        Writer.TTx3(wxDc.FxDB.bJku(220960));
                        break;
                    default:
                        Writer.CTxg(ch);
                        break;
                }
                index = index + 1;
            }
        }

        /// <summary>
        /// Applies the same substitutions as WriteEscaped but returns a new string; the argument is
        /// cast to string, so a non-string throws InvalidCastException.
        /// </summary>
        private static string Escape(object value)
        {
            StringBuilder builder;
            string text;
            int index;
            char ch;
            builder = new StringBuilder();
            text = (string)value;
            index = 0;
            while (index < text.Length)
            {
                ch = text[index];
                switch (ch)
                {
                    case '\b':
                        builder.Append(wxDc.FxDB.bJku(220936));
                        break;
                    case '\t':
                        builder.Append(wxDc.FxDB.bJku(220952));
                        break;
                    case '\n':
                        builder.Append(wxDc.FxDB.bJku(216262));
                        break;
                    case '\f':
                        builder.Append(wxDc.FxDB.bJku(220944));
                        break;
                    case '\r':
                        builder.Append(wxDc.FxDB.bJku(216270));
                        break;
                    case '"':
                        builder.Append(wxDc.FxDB.bJku(220928));
                        break;
                    case '\\':
                        builder.Append(wxDc.FxDB.bJku(220920));
                        break;
                    case '\u2028':
                        builder.Append(wxDc.FxDB.bJku(220976));
                        break;
                    case '\u2029':
                        builder.Append(wxDc.FxDB.bJku(220960));
                        break;
                    default:
                        builder.Append(ch);
                        break;
                }
                index += 1;
            }
            return builder.ToString();
        }

        internal static bool HasNoSharedInstance()
        {
            return sharedInstance == null;
        }

        internal static PrimitiveWriter GetSharedInstance()
        {
            return sharedInstance;
        }

        /// <summary>
        /// Dispose calls EndObject once for each call, so a copy of the struct disposed as well
        /// ends a second object. A default(ObjectScope) has a null owner, and its Dispose throws
        /// NullReferenceException.
        /// </summary>
        public struct ObjectScope : IDisposable
        {
            private readonly PrimitiveWriter owner;

            public ObjectScope(PrimitiveWriter owner)
            {
                VxDz.txDm.oWct5B();
                this.owner = owner;
            }

            public void Dispose()
            {
                owner.EndObject();
            }
        }

        /// <summary>
        /// Array counterpart of ObjectScope; Dispose calls EndArray, with the same copy and default
        /// rules.
        /// </summary>
        public struct ArrayScope : IDisposable
        {
            private readonly PrimitiveWriter owner;

            public ArrayScope(PrimitiveWriter owner)
            {
                VxDz.txDm.oWct5B();
                this.owner = owner;
            }

            public void Dispose()
            {
                owner.EndArray();
            }
        }

        /// <summary>
        /// Carries items and callback into a parameterless method that matches Lg5.Ogg; the
        /// callback alone decides how, or whether, each item is written.
        /// </summary>
        private sealed class ItemArrayWriter<T>
        {
            public IEnumerable<T> items;

            public ugr.Callback<T> action;

            public ItemArrayWriter()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// Enumerates items lazily at this point; an exception from the sequence or the
            /// callback stops the loop before EndArray.
            /// </summary>
            internal void WriteItems()
            {
                foreach (var item in items)
                {
                    action(item);
                }
            }
        }

        private sealed class StringArrayWriter
        {
            public IEnumerable<string> items;

            public PrimitiveWriter owner;

            public StringArrayWriter()
            {
                VxDz.txDm.oWct5B();
            }

            internal void WriteItems()
            {
                foreach (var item in items)
                {
                    owner.WriteValue(item, false);
                }
            }
        }

        /// <summary>
        /// Each int goes through WriteValue with false as its flag.
        /// </summary>
        private sealed class Int32ArrayWriter
        {
            public IEnumerable<int> items;

            public PrimitiveWriter owner;

            public Int32ArrayWriter()
            {
                VxDz.txDm.oWct5B();
            }

            internal void WriteItems()
            {
                foreach (var item in items)
                {
                    owner.WriteValue(item, false);
                }
            }
        }

        private sealed class SingleArrayWriter
        {
            public IEnumerable<float> items;

            public PrimitiveWriter owner;

            public SingleArrayWriter()
            {
                VxDz.txDm.oWct5B();
            }

            internal void WriteItems()
            {
                foreach (var item in items)
                {
                    owner.WriteValue((double)item);
                }
            }
        }

        /// <summary>
        /// Each Guid goes through WriteValue(Guid), which reaches the subclass's JC5l(Guid).
        /// </summary>
        private sealed class GuidArrayWriter
        {
            public IEnumerable<Guid> items;

            public PrimitiveWriter owner;

            public GuidArrayWriter()
            {
                VxDz.txDm.oWct5B();
            }

            internal void WriteItems()
            {
                foreach (var item in items)
                {
                    owner.WriteValue(item);
                }
            }
        }
    }
}
