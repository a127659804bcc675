/*
 * A ControlledCollection of DiagramNode items, named by the string passed to its base.
 */
using Quaratia.DataModel;
namespace Quaratia.UI
{
    public class DiagramNodeCollection : ControlledCollection<DiagramNode>
    {
        public DiagramNodeCollection(string name)
            : base(name)
        {
        }
    }
}
