namespace cd9
{
    using System.Linq;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The parts of ydE that need the library pane H72.E79 and the style pane d7b.s7R, which the
    /// tree does not hold yet; this half stays out of the build until they are written.
    /// </summary>
    public partial class ydE
    {
        [SpecialName]
        public H72.E79 I4f() => 
            this.toolboxes.Values.OfType<H72.E79>().First();

        partial void CreateLibraryAndStyleToolboxes()
        {
            this.AddToolbox(new H72.E79());
            this.AddToolbox(new d7b.s7R());
        }
    }
}
