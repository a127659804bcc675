namespace Quaratia.StringFunctionsParser
{
    /// <summary>
    /// The string join, shared as BinaryOp.Concatenation (build B: wrMo.yrM8, the second of
    /// prMB.orM0's shared operators); like it, it keeps the numeric default of BinaryOp.
    /// </summary>
    public class Concatenation : BinaryOp
    {
        internal Concatenation() {}

        public override string ToString() { return IFunctionLib.Concatenation; }
    }
}
