using Quaratia.Constants;
using Keys = Quaratia.Constants.AxKeysExtensions;

namespace DNa
{
    /// <summary>
    /// Build C's name for the key helpers of Quaratia.Constants.AxKeysExtensions; each member is
    /// the helper of the same meaning there.
    /// </summary>
    public static class wNu
    {
        public static bool QTbL(AxKeys a, AxKeys b) => Keys.KeyCombination(a, b);

        public static bool aTbz(AxKeys a) => Keys.HasShiftKey(a);

        public static bool eTDt(AxKeys a) => Keys.HasControlKey(a);

        public static bool HTDM(AxKeys a) => Keys.HasAltKey(a);

        public static bool iTDu(AxKeys a) => Keys.HasMacControlKeys(a);

        public static bool KTDO(AxKeys a, AxKeys b, AxKeys c) => Keys.Range(a, b, c);

        public static AxKeys oTDx(AxKeys a) => Keys.AsNotModifier(a);

        public static AxKeys pTDa(AxKeys a) => Keys.Code(a);

        public static AxKeys MTDi(AxKeys a) => Keys.Modifier(a);

        public static bool YTDk(AxKeys a) => Keys.IsModifier(a);

        public static AxKeys NTDP(AxKeys a, AxKeys b, bool set = true) => Keys.Set(a, b, set);

        /// <summary>The digit key moved 40 up to its keypad twin (D0..D9 to NumPad0..NumPad9).</summary>
        public static AxKeys KTDR(AxKeys a) => Keys.AsModifier(a);

        public static int UTD3(AxKeys a) => Keys.ToInt32(a);

        public static AxKeys UTD1(int a) => Keys.FromInt32(a);
    }
}
