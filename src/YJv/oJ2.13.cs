namespace YJv
{
    /// <summary>
    /// Members of oJ2 that need the readable TextRectObject, which does not compile yet.
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>
        /// The short name paths and ToString show: the name, else up to 20 characters of a text
        /// object's original text on one line, else null (twin: readable ObjectBase.NameOrText).
        /// </summary>
        public string c0yE()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }
            if (this is Quaratia.DocumentModel.Objects.TextRectObject textObject && global::MelsaVan.StringExtensions.IsNotBlank(textObject.OriginalText))
            {
                return global::MelsaVan.StringExtensions.ReplaceLineBreaksWith(global::MelsaVan.StringExtensions.First(textObject.OriginalText, 20), " ");
            }
            return null;
        }
    }
}
