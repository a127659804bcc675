using System.Collections.Generic;
using pxsC;
using YJv;

namespace Rhz
{
    public class Ghm : IEx.LEs
    {
        public Ghm(gxsT obj) : base(obj)
        {
        }

        public override IEnumerable<gzw.qzn> EditedOuterObjects
        {
            get
            {
                // The edited object itself is reported as the only outer object, which requires
                // Target to be a global::Quaratia.Diagram.Interface.PanelState.
                return new[] { (global::Quaratia.Diagram.Interface.PanelState)Target };
            }
        }

        public override IEnumerable<oJ2> GetObjectsToSelect(bool flag = false)
        {
            // Selection goes to the object that DynamicPanel returns, not to the edited object.
            yield return ((global::Quaratia.Diagram.Interface.PanelState)Target).DynamicPanel;
        }
    }
}
