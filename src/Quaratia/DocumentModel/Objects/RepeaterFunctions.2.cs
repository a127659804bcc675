namespace Quaratia.DocumentModel.Objects
{
    using System.Collections.Generic;
    using System.Linq;

    // Waits on Repeater.ReadTimeIntoPayloadsInDiagramScoped, which the tree declares nowhere.
    public static partial class RepeaterFunctions
    {
        public static void InsertTimingInCaches(this IEnumerable<YJv.oJ2> os)
        {
            foreach (var r in LJz.DiagramObjectExtensions.FlattenObjects(os, false, true, true, false, false, false, null).OfType<Repeater>())
                r.ReadTimeIntoPayloadsInDiagramScoped();
        }
    }
}
