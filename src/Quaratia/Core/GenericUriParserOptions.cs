using System;

namespace Quaratia.Core
{
    /// <summary>
    /// Options of a generic URI parser, as flags (the values of System.GenericUriParserOptions).
    /// </summary>
    [Flags]
    public enum GenericUriParserOptions
    {
    }
}
