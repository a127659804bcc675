using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Quaratia.IO;

namespace Sketch
{
    /// <summary>
    /// Represents a writer that provides a fast, non-cached, forward-only way of generating Json data.
    /// </summary>
    public abstract class BaseJsonWriter
    {
        #region Nested Core	
        private readonly TextOutputWriter _writer;
        private readonly List<StateFlags> _states;

        /// <summary>
        /// Start an Object scope.
        /// </summary>
        public abstract void WriteBeginObject();
              
        /// <summary>
        /// Writes the end of an object.
        /// </summary>
        public abstract void WriteEndObject();

        /// <summary>
        /// Write a property name.
        /// </summary>
        /// <param name="name">Property name</param>
        public abstract void WriteName(string name, bool discard = false);

        /// <summary>
        /// Write a property name given as a Guid.
        /// </summary>
        /// <param name="name">Property name</param>
        public abstract void WriteName(Guid name);

        /// <summary>         
        /// Writes a text string value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(string value, bool raw = false);

        /// <summary>
        /// Write a long number value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(long value, bool quoted = false);

        /// <summary>
        /// Write an integer number value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(int value, bool quoted = false);

        /// <summary>
        /// Write a number value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(double value);

        /// <summary>
        /// Write a boolean value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(bool value);

        /// <summary>
        /// Write a DateTime value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(DateTime value);

        /// <summary>
        /// Write a Guid value.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public abstract void WriteValue(Guid value);

        public abstract void WriteNull();

        /// <summary>
        /// Start an array scope.
        /// </summary>
        public abstract void WriteBeginArray();

        /// <summary>
        /// Write the end of an array.
        /// </summary>
        public abstract void WriteEndArray();

        /// <summary>
        /// Called by Close before the underlying output is closed.
        /// </summary>
        public virtual void Finish()
        {
            
        }

        /// <summary>
        /// This method must be called after finishing writing json. It will close
        /// underlying resources including underlying streams / textwriter.
        /// </summary>
        public virtual void Close()
        {
            // Finish runs before the output is closed, so an override can still write closing
            // text. If Finish throws, the output is left open.
            Finish();

            // Closing the TextOutputWriter also closes the TextWriter or stream given to the
            // constructor, so the caller must not use it afterwards.
            this._writer.Close();  
        }

        /// <summary>
        /// Supporting Json Writer internal content
        /// </summary>
        protected TextOutputWriter Writer
        {
            get { return _writer; }
        }

        /// <summary>
        /// Sets the WritingObject flag on the current state.
        /// </summary>
        public void IncreaseObjectBegin()
        {
            var peek = _states;
            // The flag helpers only change bits on the innermost state and never push or pop.
            // Nesting depth is tracked separately by AddState and PopState.
            peek[peek.Count - 1] |= StateFlags.WritingObject;
        }

        /// <summary>
        /// Sets the WritingArray flag on the current state.
        /// </summary>
        public void IncreaseArrayBegin()
        {
            var peek = _states;
            peek[peek.Count - 1] |= StateFlags.WritingArray;
        }

        /// <summary>
        /// Sets the IsFirst flag on the current state.
        /// </summary>
        public void SetFlagValueStart()
        {
            var peek = _states;
            peek[peek.Count - 1] |= StateFlags.IsFirst;
        }

        /// <summary>
        /// Clears the IsFirst flag on the current state.
        /// </summary>
        public void ClearFlagValueEnd()
        {
            var peek = _states;
            peek[peek.Count - 1] &= ~StateFlags.IsFirst;
        }

        /// <summary>
        /// Clears the ExpectingValue flag on the current state.
        /// </summary>
        public void ValueAppendEnd()
        {
            var peek = _states;
            peek[peek.Count - 1] &= ~StateFlags.ExpectingValue;
        }

        /// <summary>
        /// Sets the ExpectingValue flag on the current state.
        /// </summary>
        public void SetFlagObjectValue()
        {
            var peek = _states;
            peek[peek.Count - 1] |= StateFlags.ExpectingValue;
        }

        /// <summary>
        /// Clears the WritingObject flag on the current state.
        /// </summary>
        public void ObjectEnd()
        {
            var peek = _states;
            peek[peek.Count - 1] &= ~StateFlags.WritingObject;
        }

        /// <summary>
        /// Clears the WritingArray flag on the current state.
        /// </summary>
        public void ArrayEnd()
        {
            var peek = _states;
            peek[peek.Count - 1] &= ~StateFlags.WritingArray;
        }
        #endregion

        #region Json Helper       
        /// <summary>
        /// ListStack keeps the end of the list as the top, which matches the Count - 1 indexing
        /// used by the flag helpers and ReplaceState.
        /// </summary>
        protected void AddState(StateFlags s)
        {
            ListStack.Push(_states, s);            
        }

        protected StateFlags PeekState()
        {
            return ListStack.Peek(_states);
        }

        protected StateFlags PopState()
        {
            return ListStack.Pop(_states);
        }

        protected void ReplaceState(StateFlags s)
        {
            // This overwrites every flag of the innermost state at once, unlike the helpers above
            // which change a single bit.
            _states[_states.Count - 1] = s;
        }

        #endregion

        #region Constructors and destructors		
        /// <summary>
        /// Initializes a new instance of the Writer class for the specified stream.
        /// </summary>
        /// <param name="outputStream">The stream to which you want to write.</param>                
        protected BaseJsonWriter(Stream outputStream)
        {
            // The state list starts with one root entry marked IsFirst. The flag helpers index the
            // last element without checking the count, so this entry must never be popped, or they
            // will throw on an empty list.
            _states = new List<StateFlags> {StateFlags.IsFirst};
            // The StreamWriter created here uses its default encoding and is owned by this writer.
            // It is released only through Close.
            this._writer = new TextOutputWriter(new StreamWriter(outputStream));
        }

        /// <summary>
        /// Initializes a new instance of the Writer class using the specified TextWriter. 
        /// </summary>
        /// <param name="outputStream">The TextWriter to which you want to write.</param>                
        protected BaseJsonWriter(TextWriter outputStream)
        {
            _states = new List<StateFlags> { StateFlags.IsFirst };
            this._writer = new TextOutputWriter(outputStream);
        }

        /// <summary>
        /// Instantiate the default object writer.
        /// </summary>
        /// <param name="writer">Must be a TextWriter</param>
        /// <returns></returns>
        public static BaseJsonWriter Create(object writer)
        {
            // Anything other than a TextWriter makes the cast throw InvalidCastException, and a
            // null argument reaches the TextJsonWriter constructor as null.
            return new TextJsonWriter((TextWriter)writer);
        }
        #endregion

        #region Write helpers
        /// <summary>
        /// Write a key/value pair for a string.
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">Property value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteString(string key, string value, bool discard = false, bool raw = false)
        {
            // The name and value are written by two separate calls. Whether discard suppresses the
            // pair is decided by the WriteName implementation, and WriteValue is still called
            // here.
            this.WriteName(key, discard);
            this.WriteValue(value, raw);
        }

        /// <summary>
        /// Write an array of strings.
        /// </summary>
        /// <param name="list">List of string values</param>                  
        public void WriteArrayOfString(IEnumerable<string> list)
        {
            this.WriteBeginArray();
            foreach(var item in list)
                this.WriteValue(item);
            this.WriteEndArray();
        }

        /// <summary>
        /// Write an array of integers.
        /// </summary>
        /// <param name="list">List of integer</param>                  
        public void WriteArrayOfNumber(IEnumerable<int> list)
        {
            this.WriteBeginArray();
            foreach (var item in list)
                this.WriteValue(item);
            this.WriteEndArray();
        }

        /// <summary>
        /// Write an array of floating point numbers.
        /// </summary>
        /// <param name="list">List of floats</param>                  
        public void WriteArrayOfNumber(IEnumerable<float> list)
        {
            this.WriteBeginArray();
            // There is no float overload, so each item is widened to double. The output can
            // therefore show the binary expansion of the float, for example 0.1f is written as
            // 0.100000001490116.
            foreach (var item in list)
                this.WriteValue(item);
            this.WriteEndArray();
        }

       
        /// <summary>
        /// Write an array of Guids.
        /// </summary>
        /// <param name="list">List of Guids</param>                  
        public void WriteArrayOfGuid(IEnumerable<Guid> list)
        {
            this.WriteBeginArray();
            foreach (var item in list)
                this.WriteValue(item);
            this.WriteEndArray();
        }


        /// <summary>
        /// Write an object whose content is written by the callback.
        /// </summary>
        public void WriteObjectBegin(WriteCallback writeCallback)
        {
            this.WriteBeginObject();
            // If the callback throws, WriteEndObject is skipped and the nesting state stays open.
            // The same applies to the array variants.
            writeCallback();
            this.WriteEndObject();
        }

        /// <summary>
        /// An ObjectWriter is especially useful in situation where you want the object writer to stay
        /// longer inside a using block. It facilitates automatic disposal of object writer.
        /// </summary>
        /// <returns></returns>
        public ObjectWriter CreateObjectWriter()
        {            
            // The object is opened before the scope is returned, so Dispose only has to close it.
            // Disposing twice writes two object ends.
            WriteBeginObject();
            return new ObjectWriter(this);
        }

        /// <summary>
        /// An ArrayWriter is especially useful in situation where you want the array writer to stay
        /// longer inside a using block. It facilitates automatic disposal of array writer.
        /// </summary>
        /// <returns></returns>
        public ArrayWriter CreateArrayWriter()
        {
            // The array is opened here and closed by disposing the returned ArrayWriter, which
            // should be used in a using block.
            WriteBeginArray();
            return new ArrayWriter(this);
        }

        /// <summary>
        /// Write a collection of objects (such as an array).
        /// </summary>
        /// <param name="items">A collection... It could be IEnumerable, IList and ICollection.</param>
        /// <param name="action">An action that takes the generic as param and allow you to write them.</param>
        public void WriteArray<T>(IEnumerable<T> items, ItemCallback<T> action)
        {
            this.WriteBeginArray();
            // The items are enumerated once. The callback writes each element itself, so it must
            // write exactly one value per item to keep the array valid.
            foreach (var item in items)
                action(item);
            this.WriteEndArray();
        }

        /// <summary>
        /// Write an array whose content is written by the callback.
        /// </summary>
        public void WriteArrayBegin(WriteCallback writeCallback)
        {
            this.WriteBeginArray();
            writeCallback();
            this.WriteEndArray();
        }

        /// <summary>
        /// Write a key/value pair for a Number value.
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">number value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteNumber(string key, int value, bool discard = false)
        {
            this.WriteName(key, discard);
            this.WriteValue(value);
        }

        /// <summary>
        /// Write a key/value pair for a Number value.
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">number value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteNumber(string key, long value, bool discard = false)
        {
            this.WriteName(key, discard);
            this.WriteValue(value);
        }

        /// <summary>
        /// Write a key/value pair for a float value.
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">number value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteNumber(string key, double value, bool discard = false)
        {
            this.WriteName(key, discard);
            this.WriteValue(value);
        }
        
        /// <summary>
        /// Write a key/value pair for a boolean value.
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">boolean value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteBoolean(string key, bool value, bool discard = false)
        {
            this.WriteName(key, discard);
            this.WriteValue(value);
        }
        
        /// <summary>
        /// Write a key/value pair for a DateTime datatype.
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">datetime value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteDateTime(string key, DateTime value, bool discard = false)
        {
            this.WriteName(key, discard);
            this.WriteValue(value);
        }

        /// <summary>
        /// Write a key/value pair for a Guid
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">guid value</param>
        /// <param name="discard">Do not write if value is empty</param>
        public void WriteGuid(string key, Guid value, bool discard = false)
        {
            this.WriteName(key, discard);
            this.WriteValue(value);
        }

        /// <summary>
        /// Write a key/value pair where both key and value are Guids
        /// </summary>
        /// <param name="key">Property name</param>
        /// <param name="value">guid value</param>
        public void WriteString(Guid key, Guid value)
        {
            this.WriteName(key);
            this.WriteValue(value);
        }

        /// <summary>
        /// Make it feel as though oj[key] = value
        /// </summary>
        /// <param name="key">Property name</param>
        public string this[string key]
        {
            // There is only a setter. Assigning a value writes a name and a string value at once,
            // so each assignment adds output and cannot be undone.
            set { WriteString(key, value);}
        }

        #endregion        

        #region Write Value Methods
        protected void WriteValueString(string value, bool raw)
        {
            this.Writer.Write('"');

            // A raw value is written between the quotes without escaping, so the caller must
            // ensure it holds no quote, backslash or control character. The Guid case relies on
            // this because the "D" format contains only hex digits and hyphens.
            if (raw)
                this.Writer.Write(value);
            else
                WriteString(value);

            this.Writer.Write('"');
        }
            
        protected void WriteValueInteger(int value, bool quoted)
        {
            if (quoted)
            {
                // The quoted form puts the number inside a Json string, so readers that lose
                // precision on large numbers can keep the exact digits.
                Writer.Write(string.Format("\"{0}\"", value));
            }
            else
            {
                // The unquoted form uses invariant digits so the output does not depend on the
                // current culture.
                Writer.Write(NumberText.ToInvariantString(value));
            }
        }

        protected void WriteValueLong(long value, bool quoted)
        {
            if (quoted)
            {
                Writer.Write(string.Format("\"{0}\"", value));
            }
            else
            {
                Writer.Write(NumberText.ToInvariantString(value));
            }
        }

        protected void WriteValueDouble(double value)
        {
            // The invariant format keeps '.' as the decimal separator. NaN and infinities are
            // written as their text names, which are not Json numbers.
            this.Writer.Write(value.ToString(NumberFormatInfo.InvariantInfo));
        }

        protected void WriteValueBoolean(bool value)
        {
            // Json literals are lowercase, while bool.ToString would give "True" and "False".
            this.Writer.Write(value ? "true" : "false");
        }

        protected void WriteValueDateTime(DateTime value)
        {
            // Converting to universal time first makes the offset independent of the machine's
            // time zone. A Local or Unspecified value is treated as local time and shifted. For
            // example, 1970-01-01 00:00:01 UTC becomes 1000 milliseconds.
            var span = (value.ToUniversalTime() - new DateTime(1970, 1, 1));
            const string s = "Date(";
            // The total can carry a fraction, so sub-millisecond ticks appear as decimals. It is
            // formatted with invariant info so a comma is never used as the decimal separator.
            // Dates before 1970 give a negative number.
            var a = span.TotalMilliseconds.ToString(NumberFormatInfo.InvariantInfo) + ")";
            this.Writer.Write(s + a);
        }

        protected void WriteValueObject(object value)
        {
            // The order of the cases does not matter because each pattern matches one exact boxed
            // type. Types with no case, such as float, decimal, short or null, fall to the default
            // and throw instead of being converted.
            switch (value)
            {
                case string stringValue:
                    WriteValueString(stringValue, false);
                    break;
                case ulong ulongValue:
                    WriteValueULong(ulongValue, false);
                    break;
                case int intValue:
                    WriteValueInteger(intValue, false);
                    break;
                case long longValue:
                    WriteValueLong(longValue, false);
                    break;
                case bool boolValue:
                    WriteValueBoolean(boolValue);
                    break;
                case DateTime dateTimeValue:
                    WriteValueDateTime(dateTimeValue);
                    break;
                case double doubleValue:
                    WriteValueDouble(doubleValue);
                    break;
                case Guid guidValue:
                    // The "D" format produces hyphenated hex digits with no braces.
                    WriteValueString(guidValue.ToString("D"), true);
                    break;

                default:
                   // Null also lands here, because a null value matches none of the type patterns.
                   throw new ArgumentOutOfRangeException(nameof(value), value, "Unsupported Type");
            }
        }
        #endregion

        /// <summary>
        /// Writes the characters of a string, escaping those that Json requires.
        /// </summary>
        /// <param name="value"></param>
        private void WriteString(string value)
        {
            // A null value throws NullReferenceException here. An empty string writes nothing
            // between the quotes.
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];

                switch (c)
                {
                    // The backslash and the quote must be escaped or they would end or corrupt the
                    // Json string.
                    case '\\':
                        Writer.Write("\\\\");
                        break;
                    case '\b':
                        Writer.Write(@"\b");
                        break;
                    case '\f':
                        Writer.Write(@"\f");
                        break;
                    case '\n':
                        Writer.Write(@"\n");
                        break;
                    case '\r':
                        Writer.Write(@"\r");
                        break;
                    case '\t':
                        Writer.Write(@"\t");
                        break;
                    case '\"':
                        Writer.Write("\\\"");
                        break;
                    // These two line and paragraph separators are valid inside a Json string but
                    // end a line in JavaScript source, so they are escaped to keep the output
                    // usable when embedded in script.
                    case '\u2028':
                        Writer.Write(@"\u2028");
                        break;
                    case '\u2029':
                        Writer.Write(@"\u2029");
                        break;
                    // Other control characters below U+0020 are written unchanged, so callers must
                    // not pass them if strict Json output is required.
                    default:
                        Writer.Write(c);
                        break;
                }
            }
        }

        /// <summary>
        /// This follows the same rules as WriteValueLong. ulong values above long.MaxValue are
        /// written exactly rather than wrapped.
        /// </summary>
        protected void WriteValueULong(ulong value, bool quoted)
        {
            if (quoted)
            {
                Writer.Write(string.Format("\"{0}\"", value));
            }
            else
            {
                Writer.Write(NumberText.ToInvariantString(value));
            }
        }

        /// <summary>
        /// Ends the object scope when disposed.
        /// </summary>
        public struct ObjectWriter : IDisposable
        {
            /// <summary>
            /// The writer is a struct so that a using block creates no heap allocation. A default
            /// instance has a null owner and throws on Dispose.
            /// </summary>
            private readonly BaseJsonWriter _owner;

            public ObjectWriter(BaseJsonWriter owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                _owner.WriteEndObject();
            }
        }

        /// <summary>
        /// Ends the array scope when disposed.
        /// </summary>
        public struct ArrayWriter : IDisposable
        {
            private readonly BaseJsonWriter _owner;

            public ArrayWriter(BaseJsonWriter owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                _owner.WriteEndArray();
            }
        }
    }
}
