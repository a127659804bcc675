using System;
using System.Diagnostics;

namespace VNQ
{
    /// <summary>
    /// Represents an immutable portion off text in a document. This is document related version for the Span structure.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} - (start:{Start}, len:{Length})")]
    public struct sNA
    {


        /// <summary>
        /// Empty span is span with zero length.
        /// </summary>
        public static readonly sNA WTbh;
        /// <summary>
        /// Identifies start of the span in the document.
        /// </summary>
        public readonly int OTbM;
        /// <summary>
        /// Identifies length of the document portion (not number of bytes or characters).
        /// </summary>
        public readonly int gTby;

        private static object state;



        /// <summary>
        /// This is the first zero-based index after the end of the span. The character
        /// it points to is actually not part of this span.
        /// </summary>
        public int End
        {
            get
            {
                // No overflow check: a start and length near int.MaxValue wrap to a negative End.
                return OTbM + gTby;
            }
        }

        static sNA()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Initializes new instance of the span.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="length"></param>
        public sNA(int start, int length)
        {
            VxDz.txDm.oWct5B();
            OTbM = start;
            gTby = length;
        }

        /// <summary>
        /// Checks whether the given span starts inside this span, or begins before it
        /// and ends after its start but not after its end.
        /// </summary>
        public bool HTCL(sNA span)
        {
            // The first test covers a span that starts anywhere inside this one; a zero-length
            // span here never satisfies it because End equals the start.
            if (span.OTbM >= OTbM && span.OTbM < End)
            {
                return true;
            }

            // A span ending at or before this start only touches or precedes it, so a shared
            // boundary does not count.
            if (span.End <= OTbM)
            {
                return false;
            }

            // Only reached when the given span starts before this one and ends after its start; it
            // counts only if it also ends by this End.
            return span.End <= End;
        }


        /// <summary>
        /// Checks whether span is identical.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            if (!(obj is sNA))
                return false;

            return STCz((sNA)obj);
        }

        /// <summary>
        /// Checks whether span is identical.
        /// </summary>
        /// <param name="span"></param>
        /// <returns></returns>
        public bool STCz(sNA span)
        {
            if (OTbM != span.OTbM)
            {
                return false;
            }

            return gTby == span.gTby;
        }


        /// <summary>
        /// Multiplying the start by 397 before the XOR keeps swapped pairs apart: (1,2) gives 397^2
        /// = 399 while (2,1) gives 794^1 = 795.
        /// </summary>
        public override int GetHashCode()
        {
            return OTbM * 397 ^ gTby;
        }

        public static bool operator ==(sNA span1, sNA span2)
        {
            return span1.STCz(span2);
        }

        public static bool operator !=(sNA span1, sNA span2)
        {
            return !span1.STCz(span2);
        }

        /// <summary>
        /// Shifts the span by the given amount and keeps its length, so (10,5)+3 gives (13,5); a
        /// negative adjust moves it back.
        /// </summary>
        public static sNA operator +(sNA span1, int adjust)
        {
            return (sNA)((int, int))(span1.OTbM + adjust, span1.gTby);
        }

        public static implicit operator sNA((int start, int length) value)
        {
            return new sNA(value.start, value.length);
        }

        /// <summary>
        /// Splits the span into its two fields so callers can deconstruct it into start and length.
        /// </summary>
        public void HTbw(out int startIndex, out int length)
        {
            length = gTby;
            startIndex = OTbM;
        }

        internal static bool IsStateMissing()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}
