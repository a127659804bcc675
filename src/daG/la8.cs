namespace daG
{
    // The outline node of a dynamic panel; its children are the panel's state nodes.
    public class la8 : kaa.Pau
    {
        public Quaratia.DocumentModel.Objects.DynamicPanel VtdJ()
        {
            return (Quaratia.DocumentModel.Objects.DynamicPanel)this.nC6p();
        }
    }
}
