using System;

namespace HrgQ
{
    /// <summary>
    /// Error raised when a chunk's stored checksum does not match the one computed while reading.
    /// </summary>
    [Serializable]
    public class trgm : Yrgo.grg8
    {
        public trgm(string message) : base(message)
        {
        }
    }
}
