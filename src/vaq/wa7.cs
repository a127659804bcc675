namespace vaq
{
    // The outline row of a diagram object: it holds the object the row stands for.
    public abstract class wa7 : tQX.ElementBase
    {
        private Gxd9.MxdE diagramObject;

        public virtual Gxd9.MxdE DiagramObject
        {
            get { return this.diagramObject; }
            set { this.diagramObject = value; }
        }
    }
}
