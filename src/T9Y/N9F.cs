/*
 * Extension helpers on object. gvu8 treats null as empty and otherwise asks I2u.IsEmpty, fvud
 * negates it, and Ovu9 compares run sizes from cCYH against the size reported by eCYb.
 */
namespace T9Y
{
    public static class N9F
    {
        public static bool gvu8(this object element)
        {
            if ((Y2a.I2u)element == null)
                return true;
            return ((Y2a.I2u)element).IsEmpty();
        }

        public static bool fvud(this object element)
        {
            return !element.gvu8();
        }

        public static bool Ovu9(this object flow)
        {
            double size = ((x9B.IExpressionSource)flow).eCYb().Size;
            return Wgh.zgc.WTqi<x2q.j27>(Wgh.zgc.fTqz<x2q.j27>(((x9B.IExpressionSource)flow).cCYH(), 1), run => run.Size != size);
        }
    }
}
