using System;

namespace JlK
{
    /// <summary>
    /// Build B's reference to an adaptive view by id and name (build A: lOnM.AOnA), so that a page
    /// keeps its views when its view set is replaced by an equivalent one (see olb.ElV.mYbI, which
    /// looks the view up by id first and by name when no view has that id).
    /// </summary>
    public class hlN
    {
        public readonly Guid HYbG;
        public readonly string sYbO;

        public hlN(Guid viewId, string viewName)
        {
            HYbG = viewId;
            sYbO = viewName;
        }
    }
}
