// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Parsing; no package registry
// here serves it), written from its callers in this project: the reduction of each parser's start
// rule throws Accept with the parsed tree, and Tables.Interpret returns that tree.
using System;

namespace FSharp.Text.Parsing
{
    /// <summary>Ends a parse successfully, carrying its result.</summary>
    [Serializable]
    public class Accept : Exception
    {
        internal readonly object Result;

        public Accept(object result)
        {
            Result = result;
        }
    }
}
