using MryA;
using yr1;

namespace HrL
{
    internal static class Krt
    {
        /// <summary>
        /// Copies channels one at a time; the green channel comes from lnQH.
        /// </summary>
        public static RPColor Hge(this XrKJ.WrKo source)
        {
            var color = new RPColor();

            color.A = source.A;
            color.B = source.B;
            color.G = source.lnQH();
            color.R = source.R;

            return color;
        }
    }
}
