using System;
using System.IO;
using Quaratia.IO.Extensions;
using Quaratia.Writer;

namespace Quaratia.IO
{
    /// <summary>
    /// Writes JSON text without whitespace. Build C's JSON writer on PrimitiveWriter (the base
    /// this file knows as JsonTextWriterBase); it overrides the writing primitives under the
    /// names PrimitiveWriter declares them by, and the readable WriteName/WriteValue/WriteNull
    /// forwards there reach them.
    /// </summary>
    public class CompactJsonWriter : PrimitiveWriter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompactJsonWriter"/> class.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> to write to.</param>
        public CompactJsonWriter(TextWriter writer)
            : base(writer)
        {
        }

        public override void oC5t(string name, bool raw = false)
        {
            PeekState();
            WriteSeparator();
            WriteStringValue(name, raw);
            // No separator follows the colon; the value written next sees ExpectingValue and
            // skips its comma.
            Writer.CTxg(':');
            SetExpectingValue();
        }

        public override void oC5t(Guid name)
        {
            WriteName(name.ToString(Strings.Get(49976)), true);
        }

        public override void BC51()
        {
            WriteSeparator();
            Writer.TTx3(Strings.Get(31236));
            ClearExpectingValue();
        }

        public override void JC5l(string value, bool raw = false)
        {
            // A null string is written as the null literal, not as an empty string.
            if (value == null)
            {
                WriteNull();
                return;
            }

            WriteSeparator();
            WriteStringValue(value, raw);
            ClearExpectingValue();
        }

        public override void JC5l(long value, bool raw = false)
        {
            WriteSeparator();
            WriteInt64Value(value, raw);
            ClearExpectingValue();
        }

        public override void JC5l(int value, bool raw = false)
        {
            WriteSeparator();
            WriteInt32Value(value, raw);
            ClearExpectingValue();
        }

        public override void JC5l(double value)
        {
            WriteSeparator();
            WriteNumberValue(value);
            ClearExpectingValue();
        }

        public override void JC5l(bool value)
        {
            WriteSeparator();
            WriteBooleanValue(value);
            ClearExpectingValue();
        }

        public override void JC5l(DateTime value)
        {
            WriteSeparator();
            WriteDateTimeValue(value);
            ClearExpectingValue();
        }

        public override void JC5l(Guid value)
        {
            WriteValue(value.ToString(Strings.Get(49976)), true);
        }

        private void WriteSeparator()
        {
            // Decides what goes before the next item in the current container.
            StateFlags state = PeekState();

            // A value directly after a property name follows the colon, so no comma.
            if ((state & StateFlags.WritingObject) != 0 && (state & StateFlags.ExpectingValue) != 0)
            {
                return;
            }

            // The first item in a container gets no comma; clearing the flag makes every later
            // item get one.
            if (state.IsFirst())
            {
                ClearFirst();
                return;
            }

            Writer.CTxg(',');
        }

        public override void OC5G()
        {
            WriteSeparator();
            Writer.CTxg('{');
            // Pushed after the brace so the first member starts with no comma.
            PushState(StateFlags.WritingObject | StateFlags.IsFirst);
        }

        public override void KC5E()
        {
            // Closing needs no separator; PopState comes before ClearExpectingValue so the object
            // counts as one value in its parent.
            Writer.CTxg('}');
            PopState();
            ClearExpectingValue();
        }

        public override void UC5y()
        {
            WriteSeparator();
            Writer.CTxg('[');
            // Same as for objects: the new array level starts with IsFirst so its first element
            // has no comma.
            PushState(StateFlags.WritingArray | StateFlags.IsFirst);
        }

        public override void nC5x()
        {
            Writer.CTxg(']');
            PopState();
            // Marks the finished array as a value in the enclosing container, so a following
            // sibling gets a comma.
            ClearExpectingValue();
        }
    }
}
