using System;
using System.Collections.Generic;

namespace lOnM
{
    /// <summary>
    /// Build A's reference to an adaptive view by id and name, so that a page keeps its views when
    /// its view set is replaced by an equivalent one (see iOnT.AdaptiveViewSet.GetAppliedView).
    /// </summary>
    public class AOnA
    {
        public readonly Guid ROnF;
        public readonly string DOns;

        public AOnA(Guid viewId, string viewName)
        {
            ROnF = viewId;
            DOns = viewName;
        }

        /// <summary>The views as a stored list of id and name entries.</summary>
        public static ValueModel.ValueList GOnq(IEnumerable<COnD.eOn7> views)
        {
            ValueModel.ValueList list = new ValueModel.ValueList();
            foreach (COnD.eOn7 view in views)
            {
                list.Add(new UO6F.pO6L(view.Id, view.Name));
            }
            return list;
        }

        /// <summary>The references that GOnq stored.</summary>
        public static IEnumerable<AOnA> iOnL(ValueModel.ValueList list)
        {
            foreach (UO6F.pO6L entry in list)
            {
                yield return new AOnA(entry.Value, entry.TO6T());
            }
        }
    }
}
