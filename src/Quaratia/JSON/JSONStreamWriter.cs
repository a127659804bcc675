/*
 * Writes JSON-style output to a text writer through the NovaStreamWriter base, tracking nesting as
 * a stack of state flags. Each value or property name first calls Comma to decide on a separator,
 * then writes its token, then marks the entry as written. Start methods push a new state flagged
 * IsFirst, and end methods pop it. Property names end with ':' followed by EndPropertyName.
 */
using Quaratia.IO;

namespace Quaratia.JSON
{
    public class JSONStreamWriter : NovaStreamWriter
    {
        public JSONStreamWriter(System.IO.TextWriter ns) : base(ns)
        {

        }

        #region Required
        /// <summary>
        /// Writes a property name followed by its separator to the stream.
        /// </summary>
        public override void WritePropertyName(string obj, bool enclose = false)
        {
            GetState();
            Comma();
            WriteString(obj, enclose);
            GetStreamWriter().Write(':');
            EndPropertyName();
        }

        /// <summary>
        /// Writes a Guid property name to the stream.
        /// </summary>
        public override void WritePropertyName(System.Guid obj)
        {
            // The "D" format gives the hyphenated 36-character form, and passing true asks
            // WriteString to enclose it.
            WritePropertyName(obj.ToString(@"D"), true);
        }

        /// <summary>
        /// Writes a String to the stream.
        /// </summary>
        public override void Write(string obj, bool enclose = false)
        {
            Comma();
            if (obj == null)
            {
                WriteNull();
                return;
            }
            WriteString(obj, enclose);
            MarkEntryWritten();
        }

        /// <summary>
        /// Writes a Guid to the stream.
        /// </summary>
        public override void Write(System.Guid obj)
        {
            Write(obj.ToString(@"D"), true);
        }
        #endregion

        public override void WriteNull()
        {
            Comma();
            // Null values are written as the literal text NULL_TOKEN, not as a JSON null keyword.
            GetStreamWriter().Write("NULL_TOKEN");
            MarkEntryWritten();
        }

        public override void WriteStartObject()
        {
            Comma();
            GetStreamWriter().Append('{');
            // The new level starts with IsFirst, so its first entry gets no leading comma.
            PushState(Quaratia.IO.StateFlags.WritingObject | Quaratia.IO.StateFlags.IsFirst);
        }

        public override void WriteEndObject()
        {
            // Closing brackets skip Comma because no separator goes before them.
            GetStreamWriter().Write('}');
            // MarkEntryWritten runs after PopState, so it acts on the state that is current once
            // this level is gone.
            PopState();
            MarkEntryWritten();
        }

        public override void WriteStartArray()
        {
            Comma();
            GetStreamWriter().Write('[');

            PushState(Quaratia.IO.StateFlags.WritingArray | Quaratia.IO.StateFlags.IsFirst);
        }

        public override void WriteEndArray()
        {
            GetStreamWriter().Write(']');
            PopState();
            MarkEntryWritten();
        }

        #region Primatives

        public override void Write(int obj, bool enclose = false)
        {
            Comma();
            WriteInt32(obj, enclose);
            MarkEntryWritten();
        }
        public override void Write(long obj, bool enclose = false)
        {
            Comma();
            WriteInt64(obj, enclose);
            MarkEntryWritten();
        }
        public override void Write(double obj)
        {
            Comma();
            WriteDouble(obj);
            MarkEntryWritten();
        }
        public override void Write(bool obj)
        {
            Comma();
            WriteBool(obj);
            MarkEntryWritten();
        }
        public override void Write(System.DateTime obj)
        {
            Comma();
            WriteDateTime(obj);
            MarkEntryWritten();
        }

        /// <summary>
        /// For example, writing 1 and then 2 inside a new array: the first call sees IsFirst,
        /// clears it and writes nothing, and the second call writes ',', giving [1,2].
        /// </summary>
        private void Comma()
        {
            Quaratia.IO.StateFlags flags = GetState();
            // A value that directly follows a property name inside an object gets no comma.
            if (flags.HasFlag(Quaratia.IO.StateFlags.WritingObject) && flags.HasFlag(Quaratia.IO.StateFlags.ExpectingValue))
            {
                return;
            }
            if (Quaratia.IO.StateFlagsHelper.IsFirst(flags))
            {
                ClearFirst();
                return;
            }
            GetStreamWriter().Write(',');
        }
        #endregion
    }
}
