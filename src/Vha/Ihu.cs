namespace Vha
{
    /// <summary>
    /// Base of build C's annotation edits (field value BJb.VJR, owner HJi.qJy, static fields
    /// yJS.PJM): each names in KCF6 the object whose annotations it changes, or null when the
    /// annotation has no owner. Build B's twin is vcx.lcb (HFZk).
    /// </summary>
    public abstract class Ihu : global::MelsaVanLib.Edits.CommandEditBase
    {
        [System.Runtime.CompilerServices.SpecialName]
        public abstract SJf.NJO KCF6();
    }
}
