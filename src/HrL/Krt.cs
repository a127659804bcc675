/*
 * Extension that builds a new Erc from a WrKo color, copying its A, B and R components and passing
 * its lnQH value to Bgk.
 */
using MryA;
using yr1;

namespace HrL
{
    internal static class Krt
    {
        public static Erc Hge(this XrKJ.WrKo source)
        {
            var color = new Erc();

            color.A = source.A;
            color.B = source.B;
            color.Bgk(source.lnQH());
            color.R = source.R;

            return color;
        }
    }
}
