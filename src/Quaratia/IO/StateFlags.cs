/*
 * Four single-bit uint flags that combine freely; 0 means no flag is set.
 */
using System;
using Newtonsoft.Json;

namespace Quaratia.IO
{
    [Flags]
    public enum StateFlags : uint
    {
        WritingObject = 0x01,
        WritingArray = 0x02,
        ExpectingValue = 0x04,
        IsFirst = 0x08
    }
}
