namespace lAMw
{
    /// <summary>
    /// Common base of the small document items aAMV.YAMc, fAMU.cAM1 and sAMN.dAMg; they take
    /// nothing from it.
    /// </summary>
    public abstract class UAME
    {
    }
}
