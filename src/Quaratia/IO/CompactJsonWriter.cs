using System;
using System.IO;

namespace Quaratia.IO
{
    /// <summary>
    /// Writes JSON text without whitespace.
    /// </summary>
    public class CompactJsonWriter : JsonTextWriterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompactJsonWriter"/> class.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> to write to.</param>
        public CompactJsonWriter(TextWriter writer)
            : base(writer)
        {
        }

        public override void WritePropertyName(string name, bool raw = false)
        {
            GetState();
            WriteSeparator();
            WriteStringLiteral(name, raw);
            // No separator follows the colon; the value written next sees ExpectingValue and
            // skips its comma.
            GetOutput().Write(':');
            OnPropertyNameWritten();
        }

        public override void WritePropertyName(Guid name)
        {
            WritePropertyName(name.ToString(Strings.Get(49976)), true);
        }

        public override void WriteNull()
        {
            WriteSeparator();
            GetOutput().WriteRaw(Strings.Get(31236));
            OnValueWritten();
        }

        public override void WriteValue(string value, bool raw = false)
        {
            // A null string is written as the null literal, not as an empty string.
            if (value == null)
            {
                WriteNull();
                return;
            }

            WriteSeparator();
            WriteStringLiteral(value, raw);
            OnValueWritten();
        }

        public override void WriteValue(long value, bool raw = false)
        {
            WriteSeparator();
            WriteInt64Literal(value, raw);
            OnValueWritten();
        }

        public override void WriteValue(int value, bool raw = false)
        {
            WriteSeparator();
            WriteInt32Literal(value, raw);
            OnValueWritten();
        }

        public override void WriteValue(double value)
        {
            WriteSeparator();
            WriteDoubleLiteral(value);
            OnValueWritten();
        }

        public override void WriteValue(bool value)
        {
            WriteSeparator();
            WriteBooleanLiteral(value);
            OnValueWritten();
        }

        public override void WriteValue(DateTime value)
        {
            WriteSeparator();
            WriteDateTimeLiteral(value);
            OnValueWritten();
        }

        public override void WriteValue(Guid value)
        {
            WriteValue(value.ToString(Strings.Get(49976)), true);
        }

        private void WriteSeparator()
        {
            // Decides what goes before the next item in the current container.
            StateFlags state = GetState();

            // A value directly after a property name follows the colon, so no comma.
            if ((state & StateFlags.WritingObject) != 0 && (state & StateFlags.ExpectingValue) != 0)
            {
                return;
            }

            // The first item in a container gets no comma; clearing the flag makes every later
            // item get one.
            if (StateFlagsHelper.IsFirst(state))
            {
                ClearFirst();
                return;
            }

            GetOutput().Write(',');
        }

        public override void WriteStartObject()
        {
            WriteSeparator();
            GetOutput().Append('{');
            // Pushed after the brace so the first member starts with no comma.
            PushState(StateFlags.WritingObject | StateFlags.IsFirst);
        }

        public override void WriteEndObject()
        {
            // Closing needs no separator; PopState comes before OnValueWritten so the object
            // counts as one value in its parent.
            GetOutput().Write('}');
            PopState();
            OnValueWritten();
        }

        public override void WriteStartArray()
        {
            WriteSeparator();
            GetOutput().Write('[');
            // Same as for objects: the new array level starts with IsFirst so its first element
            // has no comma.
            PushState(StateFlags.WritingArray | StateFlags.IsFirst);
        }

        public override void WriteEndArray()
        {
            GetOutput().Write(']');
            PopState();
            // Marks the finished array as a value in the enclosing container, so a following
            // sibling gets a comma.
            OnValueWritten();
        }
    }
}
