/*
 * Gives a base handler whose oFHV adds nothing to results and returns false until a subclass
 * overrides it.
 */
namespace drTq
{
    public class YrTu : nrmY.Grmi, MrT6.CrTH, JrmX.Urmf
    {
        public virtual bool oFHV(lrbk.FrbA request, System.Collections.Generic.List<DrxM.prxs> results)
        {
            return false;
        }
    }
}
