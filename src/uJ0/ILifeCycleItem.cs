/*
 * A contract for an item that can drop its tracked events and refresh an IxMap, with an event for
 * IxMap changes.
 */
using System;
using gzw;

namespace uJ0
{
    public interface ILifeCycleItem
    {
        event EventHandler IxMapChanged;
        IFe.lFK jCaS();
        void RemoveTrackedEvents();
        void UpdateIxMap();
        string TypeName { get;  }
        qzn KCcA();
    }
}
