using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Quaratia.IO;

namespace ufv
{
    /// <summary>
    /// Forward-only JSON writer of build B: subclasses write names, values and the brackets; this
    /// base keeps the stack of nesting states and offers key/value, array and scope helpers. The
    /// readable twin is Sketch.BaseJsonWriter.
    /// </summary>
    public abstract class Qfh
    {
        private readonly ifn.jfx writer;

        private readonly List<StateFlags> states;

        /// <summary>
        /// The state stack starts with one root entry marked IsFirst; the flag helpers change the
        /// innermost entry, so that root entry must never be popped.
        /// </summary>
        protected Qfh(TextWriter a)
        {
            Lraj.eraw.uYtZJ6();
            states = new List<StateFlags> { StateFlags.IsFirst };
            writer = new ifn.jfx(a);
        }

        /// <summary>Writes a property name.</summary>
        public abstract void OF6y(string a, bool b = false);

        public abstract void OF6y(Guid a);

        /// <summary>Writes a value (b: raw string, or a number written as unsigned).</summary>
        public abstract void eF6a(string a, bool b = false);

        public abstract void eF6a(long a, bool b = false);

        public abstract void eF6a(int a, bool b = false);

        public abstract void eF6a(double a);

        public abstract void eF6a(bool a);

        public abstract void eF6a(DateTime a);

        public abstract void eF6a(Guid a);

        /// <summary>Writes a null value.</summary>
        public abstract void jF6f();

        /// <summary>Begins an object.</summary>
        public abstract void WF64();

        /// <summary>Ends an object.</summary>
        public abstract void HF62();

        /// <summary>Begins an array.</summary>
        public abstract void vF6t();

        /// <summary>Ends an array.</summary>
        public abstract void KF6G();

        /// <summary>Lets a subclass write closing text once everything else is written.</summary>
        public virtual void Finish()
        {
        }

        protected ifn.jfx s2i0()
        {
            return writer;
        }

        /// <summary>Clears IsFirst on the innermost state.</summary>
        public void L2iJ()
        {
            states[states.Count - 1] &= ~StateFlags.IsFirst;
        }

        /// <summary>Sets ExpectingValue on the innermost state (a name was written).</summary>
        public void w2iS()
        {
            states[states.Count - 1] |= StateFlags.ExpectingValue;
        }

        /// <summary>Clears ExpectingValue on the innermost state (the value was written).</summary>
        public void c2i4()
        {
            states[states.Count - 1] &= ~StateFlags.ExpectingValue;
        }

        protected void o2id(StateFlags s)
        {
            states.Add(s);
        }

        protected StateFlags P2iA()
        {
            return states[states.Count - 1];
        }

        protected StateFlags i2ik()
        {
            StateFlags top = states[states.Count - 1];
            states.RemoveAt(states.Count - 1);
            return top;
        }

        /// <summary>Writes a name and a string value.</summary>
        public void f2iK(string key, string value, bool discard = false, bool raw = false)
        {
            OF6y(key, discard);
            eF6a(value, raw);
        }

        public void o2if(string key, int value, bool discard = false)
        {
            OF6y(key, discard);
            eF6a(value);
        }

        public void s2iZ(string key, double value, bool discard = false)
        {
            OF6y(key, discard);
            eF6a(value);
        }

        public void w2iP(string key, bool value, bool discard = false)
        {
            OF6y(key, discard);
            eF6a(value);
        }

        public void F2iw(string key, Guid value, bool discard = false)
        {
            OF6y(key, discard);
            eF6a(value);
        }

        /// <summary>Writes an array of Guids.</summary>
        public void w2ih(IEnumerable<Guid> list)
        {
            vF6t();
            foreach (Guid item in list)
            {
                eF6a(item);
            }
            KF6G();
        }

        /// <summary>
        /// Writes an array whose elements the callback writes, one value per item.
        /// </summary>
        public void A2im<T>(IEnumerable<T> items, sHu.JHH<T> action)
        {
            vF6t();
            foreach (T item in items)
            {
                action(item);
            }
            KF6G();
        }

        /// <summary>
        /// Writes an object whose content the callback writes; if it throws, the object stays open.
        /// </summary>
        public void h2is(gHU.FHJ callback)
        {
            WF64();
            callback();
            HF62();
        }

        /// <summary>Begins an object that disposing the returned scope ends.</summary>
        public fi0 h2ix()
        {
            WF64();
            return new fi0(this);
        }

        /// <summary>Begins an array that disposing the returned scope ends.</summary>
        public FiB s2i9()
        {
            vF6t();
            return new FiB(this);
        }

        /// <summary>
        /// Writes a quoted string; a raw value goes in unescaped, so it must hold no quote,
        /// backslash or control character.
        /// </summary>
        protected void U2ia(string value, bool raw)
        {
            writer.Q2RE('"');
            if (raw)
            {
                writer.K2Ru(value);
            }
            else
            {
                WriteEscaped(value);
            }
            writer.Q2RE('"');
        }

        /// <summary>
        /// Writes a boxed string, ulong, int, long, bool, DateTime, double or Guid; any other type
        /// (null included) throws.
        /// </summary>
        protected void F2iB(object value)
        {
            switch (value)
            {
                case string stringValue:
                    U2ia(stringValue, false);
                    break;
                case ulong ulongValue:
                    writer.K2Ru(ulongValue.ToString(CultureInfo.InvariantCulture));
                    break;
                case int intValue:
                    writer.K2Ru(intValue.ToString(CultureInfo.InvariantCulture));
                    break;
                case long longValue:
                    writer.K2Ru(longValue.ToString(CultureInfo.InvariantCulture));
                    break;
                case bool boolValue:
                    writer.K2Ru(boolValue ? "true" : "false");
                    break;
                case DateTime dateTimeValue:
                    // Milliseconds since 1970-01-01 UTC, as Date(n).
                    TimeSpan span = dateTimeValue.ToUniversalTime() - new DateTime(1970, 1, 1);
                    writer.K2Ru("Date(" + span.TotalMilliseconds.ToString(NumberFormatInfo.InvariantInfo) + ")");
                    break;
                case double doubleValue:
                    writer.K2Ru(doubleValue.ToString(NumberFormatInfo.InvariantInfo));
                    break;
                case Guid guidValue:
                    U2ia(guidValue.ToString("D"), true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Unsupported Type");
            }
        }

        /// <summary>
        /// Escapes the characters JSON requires, and U+2028/U+2029 so the text stays valid script.
        /// </summary>
        private void WriteEscaped(string value)
        {
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': writer.K2Ru("\\\\"); break;
                    case '\b': writer.K2Ru("\\b"); break;
                    case '\f': writer.K2Ru("\\f"); break;
                    case '\n': writer.K2Ru("\\n"); break;
                    case '\r': writer.K2Ru("\\r"); break;
                    case '\t': writer.K2Ru("\\t"); break;
                    case '"': writer.K2Ru("\\\""); break;
                    case '\u2028': writer.K2Ru("\\u2028"); break;
                    case '\u2029': writer.K2Ru("\\u2029"); break;
                    default: writer.Q2RE(c); break;
                }
            }
        }

        /// <summary>Ends the object when disposed.</summary>
        public struct fi0 : IDisposable
        {
            private readonly Qfh owner;

            public fi0(Qfh owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                owner.HF62();
            }
        }

        /// <summary>Ends the array when disposed.</summary>
        public struct FiB : IDisposable
        {
            private readonly Qfh owner;

            public FiB(Qfh owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                owner.KF6G();
            }
        }
    }
}
