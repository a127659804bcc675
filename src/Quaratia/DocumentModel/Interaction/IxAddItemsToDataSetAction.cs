using System;
using System.Collections.Generic;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// This interaction will add a set of items to a repater DataSet. The items will not
    /// be added to the dataset in Quaratia, but will instead appear in the published page.
    /// </summary>
    public partial class IxAddItemsToDataSetAction : IxRepeaterAction<AddItemsToDataSetInfo>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent context of this interaction instance.</param>
        public IxAddItemsToDataSetAction(gzw.qzn parent)
            : base(parent, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent context of this interaction instance.</param>
        /// <param name="id">Id of this interaction instance.</param>
        public IxAddItemsToDataSetAction(gzw.qzn parent, Guid id)
            : base(parent, id)
        {
        }

        /// <summary>
        /// Whether or not this interaction, in its current state, will cause a
        /// Repeater it is attached to to refresh.
        /// </summary>
        public override bool CausesRepeaterRefresh
        {
            // Always true, because adding items changes what the repeater shows.
            get { return true; }
        }

        protected override IEnumerable<string> SectionNames
        {
            get { yield return Localizer.Translate("AddedBlocks"); }
        }

        public override string TypeName => "IxAddItemsToDataSet";

        protected override AddItemsToDataSetInfo CreateInfoForPath(CF6.oFZ key) => new AddItemsToDataSetInfo(Vmsi());

        /// <summary>
        /// Maps ids of the repeater's own columns to ids in the add set; this throws if no action
        /// info exists for the key.
        /// </summary>
        public IDictionary<Guid, Guid> GetActualToAddColIds(CF6.oFZ key) => PathsInfoMap[key].ActualColToAddCol;

        /// <summary>The data set of the items to add for the path (the key as stored, not resolved).</summary>
        public UJo.BJY GetDataSet(CF6.oFZ key) => PathsInfoMap[key].AddDataSet;

        /// <summary>
        /// Gives back a copy, so changes to it have no effect until they are passed to
        /// UpdateDataSet.
        /// </summary>
        public UJo.BJY CopyAddDataSet(CF6.oFZ key) => (UJo.BJY) PathsInfoMap[key].AddDataSet.Copy(Vmsi());

        public void UpdateDataSet(CF6.oFZ key, UJo.BJY newDataSet)
        {
            PathsInfoMap[key].n1rQ(newDataSet);
            OnActionChanged();
        }

        /// <summary>
        /// Builds or resyncs the add set against the columns of the repeater's data set.
        /// </summary>
        public void SetDataSet(CF6.oFZ key, UJo.BJY actual)
        {
            // The action is marked modified only when an existing add set had to change.
            if (PathsInfoMap[key].r1ro(actual))
            {
                OnActionChanged();
            }
        }
    }
}
