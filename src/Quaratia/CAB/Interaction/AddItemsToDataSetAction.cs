/*
 * Wraps an add-items-to-data-set action. It reads and writes the action's data set through
 * Accessor on Model and returns its column-id map inverted.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.CAB.Interaction
{
    public class AddItemsToDataSetAction : CabObject<IxAddItemsToDataSetAction>
    {
        public void SetDataSet()
        {
            // Only a Repeater supplies data here; for any other diagram object this call changes
            // nothing.
            if (DiagramObject is Repeater diagramObj)
                Accessor.SetRepeaterData(Model, diagramObj.Data);
        }

        public void SetDataSet(DataSet dataSet)
        {
            Accessor.SetData(Model, dataSet);
        }

        public DataSet GetDataSet()
        {
            return Accessor.GetData(Model);
        }

        public IDictionary<Guid, Guid> GetColumnMap()
        {
            // Swaps the keys and values of the stored map. If two keys share a value, the one
            // enumerated last wins.
            var reversedDic = new Dictionary<Guid, Guid>();
            IDictionary<Guid, Guid> ids = Accessor.GetColumnIds(Model);
            foreach (var key in ids.Keys)
            {
                reversedDic[ids[key]] = key;
            }
            return reversedDic;
        }

    }
}
