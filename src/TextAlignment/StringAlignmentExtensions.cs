/*
 * Converts an AxStringAlignment to RPStringAlignment by one direct cast, with no mapping or checks
 * on individual values.
 */
using Quaratia.Platform;
using Quaratia.Document;

namespace TextAlignment
{
    static class StringAlignmentExtensions 
    {    
        public static RPStringAlignment ToDocumentAlignment(this AxStringAlignment alignment)
        {
            return (RPStringAlignment)alignment;
        }
    }
}
