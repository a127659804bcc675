namespace gzw
{
    public abstract partial class qzn
    {
        /// <summary>The document's entry for this package; null without a document or entry.</summary>
        public vzf.wzO VmMZ()
        {
            return document?.Wm04(PackageId);
        }
    }
}
