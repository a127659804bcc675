using System;

namespace Yrgo
{
    /// <summary>
    /// Error raised when the input of a chunked image stream is bad, e.g. a negative chunk length.
    /// </summary>
    [Serializable]
    public class grg8 : LrgB.erg0
    {
        public grg8(string message) : base(message)
        {
        }
    }
}
