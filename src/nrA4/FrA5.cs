/*
 * Extension mrA8 feeds a ugrv.zgrf receiver's kgrl value into an IrMg.srMr argument's irMU.
 */
namespace nrA4
{
    public static partial class FrA5
    {
        public static IrMg.srMr.eVNU mrA8(this object a, object b)
        {
            // Either cast throws InvalidCastException when its operand has another runtime type.
            return ((IrMg.srMr)b).irMU(((ugrv.zgrf)a).kgrl());
        }

        internal static bool YFTX()
        {
            return GFTW == null;
        }
    }
}
