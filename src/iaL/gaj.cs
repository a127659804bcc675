namespace iaL
{
    // The outline node of a repeater; its children are the objects of the repeater's base diagram.
    public class gaj : kaa.Pau
    {
        public pJE.tJh Diagram
        {
            get { return ((Quaratia.DocumentModel.Objects.Repeater)this.nC6p()).BaseDiagram; }
        }
    }
}
