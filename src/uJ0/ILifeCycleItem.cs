/*
 * Item contract that adds and removes handlers for processing state changes and offers a state
 * query, refresh, a type name, and a getter and updater for the IxMap.
 */
using System;
using gzw;

namespace uJ0
{
    public interface ILifeCycleItem
    {
        void AddProcessingStateChanged(EventHandler handler);
        void RemoveProcessingStateChanged(EventHandler handler);
        IFe.lFK GetState();
        void UpdateIxMap();
        void Refresh();
        string TypeName { get;  }
        qzn GetIxMap();
    }
}
