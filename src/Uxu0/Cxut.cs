/*
 * Base type of WxuO, Yxum and Vxun; Rxas keeps its steps as a list of this type.
 */
namespace Uxu0
{
    internal class Cxut
    {
        internal static Cxut qd6y;

        public Cxut()
        {
        }

        internal static bool ud6d()
        {
            return qd6y == null;
        }

        internal static Cxut id6I()
        {
            return qd6y;
        }
    }
}
