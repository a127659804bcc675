namespace Quaratia.StringFunctionsParser
{
    /// <summary>
    /// The less-than comparison, shared as BinaryOp.Less; like the other comparisons its result is
    /// Boolean.
    /// </summary>
    public class Less : BinaryOp
    {
        internal Less() {}

        public override string ToString() { return IFunctionLib.Less; }

        protected override bool Numeric => false;
    }
}
