namespace PtI
{
    /// <summary>
    /// Makes fonts from a family name and a size; the display (norratra.HtN) sets up its fonts
    /// with it. The platform services (Ft1) are one.
    /// </summary>
    public interface IFontParser
    {
        pxAF.gxAJ wCl4(string name, double size);
    }
}
