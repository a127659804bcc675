/*
 * An L1mF whose new sort is null, so Commit applies null.
 */
using iygO;
using RIkh;

namespace e1m3
{
    public class h1mY : H1ms.L1mF
    {
        public h1mY(WIkm data, int column, bool refresh) : base(data, column, null, refresh)
        {
        }
    }
}
