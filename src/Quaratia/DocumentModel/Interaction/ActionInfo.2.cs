namespace Quaratia.DocumentModel.Interaction
{
    public abstract partial class ActionInfo
    {
        /// <summary>The info's own text for its target path, as the action editor shows it.</summary>
        public virtual string GetText(CF6.oFZ path = null)
        {
            return Describe();
        }

        /// <summary>The info's text after a header that names its target.</summary>
        public virtual string GetInfoText(string header, CF6.oFZ path)
        {
            return header + GetText(path);
        }
    }
}
