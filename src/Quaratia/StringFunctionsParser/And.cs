namespace Quaratia.StringFunctionsParser
{
    /// <summary>
    /// The logical and, shared as BinaryOp.And; like Or its result is Boolean.
    /// </summary>
    public class And : BinaryOp
    {
        internal And() {}

        public override string ToString() { return IFunctionLib.And; }

        protected override bool Numeric => false;
    }
}
