namespace gVV
{
    /// <summary>
    /// Base of the widget wrappers around list objects (combo boxes and list boxes).
    /// </summary>
    public abstract class EVc : EgS.ogZ
    {
        internal EVc(Quaratia.DocumentModel.Objects.ListObject listObject) : base(listObject)
        {
        }
    }
}
