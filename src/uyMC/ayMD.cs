namespace uyMC
{
    /// <summary>
    /// Build A's diagram that holds the item template of a repeater widget. Build B holds the same
    /// class as XIe.CIr.
    /// </summary>
    public class ayMD : HyA8.lyA4
    {
        public ayMD(cOam.GOad package, System.Guid id) : base(package, id)
        {
        }

        public Quaratia.DocumentModel.Objects.Repeater Repeater { get; set; }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(17382);
            }
        }

        public override eI6b.FI6j pL6W()
        {
            return Repeater;
        }
    }
}
