/*
 * Reads and writes a data set through ntp7() keyed by VylF(), can refresh it from the attached
 * Repeater's Data, and inverts the stored column-id map.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using UJo;
using YG1;

namespace KTf
{
    public class ATO : kGg<IxAddItemsToDataSetAction>
    {
        public void UpdateDataSetFromDiagram()
        {
            Repeater rep = DiagramObject as Repeater;
            // A diagram object that is not a Repeater leaves the stored data set untouched.
            if (rep != null)
            {
                ntp7().SetDataSet(VylF(), rep.Data);
            }
        }

        public void UpdateDataSet(BJY val)
        {
            ntp7().UpdateDataSet(VylF(), val);
        }

        public BJY GetDataSet()
        {
            return ntp7().GetDataSet(VylF());
        }

        /// <summary>
        /// Each value of the map from ntp7() becomes a key pointing back at its own key, so {A→D}
        /// yields {D→A}; if two keys share a value, the one enumerated last wins.
        /// </summary>
        public IDictionary<Guid, Guid> GetDesignToActualColIds()
        {
            Dictionary<Guid, Guid> result = new Dictionary<Guid, Guid>();
            IDictionary<Guid, Guid> actualToDesign = ntp7().GetActualToAddColIds(VylF());

            foreach (Guid col in actualToDesign.Keys)
            {
                result[actualToDesign[col]] = col;
            }
            return result;
        }

    }
}
