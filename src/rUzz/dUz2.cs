/*
 * A yUdP entry that stores a TValue payload in the public field mOxN and passes all its display
 * arguments to the base constructor unchanged.
 */
namespace rUzz
{
    public class dUz2<TValue> : nUd5.yUdP
    {
        public TValue mOxN;
        public dUz2(TValue value, string text = "", FontServices.FontSpec style = null, Quaratia.Platform.AxStringAlignment horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment verticalAlignment = Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Regular, bool option = true) : base(text, style, horizontalAlignment, verticalAlignment, controlSize, option)
        {
            dLvA.DLvO.MTTr();
            mOxN = value;
        }
    }
}
