/*
 * Lets callers read and replace the data set of an add-items action through Def, passing EndEdit
 * on each call, and can seed that data set from the repeater the action belongs to.
 */
using System;
using System.Collections.Generic;
using ActionModels;
using Quaratia.DocumentModel.Interaction;

namespace RepeaterActions.DataSet
{
    public class AddItemsToDataSetActionModel : ActionModelBase<IxAddItemsToDataSetAction>
    {
        public void SetDataSetFromRepeater()
        {
            // When the diagram object is not a repeater, the cast yields null and nothing is
            // written, so the stored data set stays as it was.
            var repeater = this.DiagramObject as Quaratia.DocumentModel.Objects.Repeater;
            if (repeater != null)
            {
                this.Def.SetDataSet(this.EndEdit, repeater.Data);
            }
        }


        public void UpdateDataSet(DataSets.RepeaterDataSet dataSet)
        {
            this.Def.UpdateDataSet(this.EndEdit, dataSet);
        }

        public DataSets.RepeaterDataSet GetDataSet()
        {
            return this.Def.GetDataSet(this.EndEdit);
        }

        /// <summary>
        /// Inverts Def's map: {A→X, B→Y} becomes {X→A, Y→B}; when two keys share a value, the key
        /// enumerated last overwrites the earlier one.
        /// </summary>
        public IDictionary<Guid, Guid> GetAddToActualColumnIds()
        {
            var dictionary = new Dictionary<Guid, Guid>();
            var actualToAddColIds = this.Def.GetActualToAddColIds(this.EndEdit);
            foreach (var actualCol in actualToAddColIds.Keys)
            {
                dictionary[actualToAddColIds[actualCol]] = actualCol;
            }
            return dictionary;
        }
    }
}
