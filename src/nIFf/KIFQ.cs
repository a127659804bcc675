using System;
using System.Diagnostics;

namespace nIFf
{
    /// <summary>
    /// An immutable portion of text in a document: its start and length (build C's twin is VNQ.sNA).
    /// </summary>
    [DebuggerDisplay("{GetType().Name} - (start:{DIFX}, len:{pIFZ})")]
    public struct KIFQ
    {
        /// <summary>The span of zero length.</summary>
        public static readonly KIFQ lIFW;

        /// <summary>Start of the span in the document.</summary>
        public readonly int DIFX;

        /// <summary>Length of the document portion.</summary>
        public readonly int pIFZ;

        public KIFQ(int start, int length)
        {
            DIFX = start;
            pIFZ = length;
        }

        /// <summary>The first index after the span.</summary>
        public int End
        {
            get { return DIFX + pIFZ; }
        }

        public override bool Equals(Object obj)
        {
            if (!(obj is KIFQ))
                return false;
            KIFQ span = (KIFQ)obj;
            return DIFX == span.DIFX && pIFZ == span.pIFZ;
        }

        public override int GetHashCode()
        {
            return DIFX * 397 ^ pIFZ;
        }

        public static bool operator ==(KIFQ span1, KIFQ span2)
        {
            return span1.Equals(span2);
        }

        public static bool operator !=(KIFQ span1, KIFQ span2)
        {
            return !span1.Equals(span2);
        }

        /// <summary>Splits the span into its start and length.</summary>
        public void NIFe(out int startIndex, out int length)
        {
            length = pIFZ;
            startIndex = DIFX;
        }

        public static implicit operator KIFQ((int start, int length) value)
        {
            return new KIFQ(value.start, value.length);
        }
    }
}
