namespace RrhP
{
    /// <summary>
    /// The options of one file or folder dialog. The dialog runner (OOH.oFRz) picks the dialog to
    /// show by the kind: save (prhM.Yrhs), open (Wrhm.Brhp) or folder (zrh0.VrhQ).
    /// </summary>
    public abstract class Nrh4
    {
    }
}
