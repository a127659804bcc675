/*
 * Defines a row-selection data-set action that reports it causes a repeater refresh and builds a
 * DeleteItemsFromDataSetInfo whenever an info is needed for a diagram path.
 */
using System;
using System.Collections.Generic;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxDeleteItemsFromDataSetAction : DataSetActionWithRowSelection<DeleteItemsFromDataSetInfo>
    {
        public IxDeleteItemsFromDataSetAction(gzw.qzn page) : base(page)
        {
        }

        public IxDeleteItemsFromDataSetAction(gzw.qzn page, Guid id) : base(page, id)
        {
        }

        public override bool CausesRepeaterRefresh => true;
        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return Strings.SectionNames1;
            }
        }

        public override string TypeName
        {
            get { return Strings.IxDeleteItemsFromDataSetAction_TypeName; }
        }

        protected override DeleteItemsFromDataSetInfo CreateInfoForPath(DiagramObjectPath d)
        {
            // The path argument is ignored: every info is built from the page returned by Vmsi(),
            // with the page-only constructor.
            return new DeleteItemsFromDataSetInfo(Vmsi());
        }
    }

    public partial class DeleteItemsFromDataSetInfo : DataSetInfoWithRowSelection
    {
        public DeleteItemsFromDataSetInfo(gzw.qzn page) : base(page)
        {
            // Only the page-only constructor sets SelectionType to This; the constructor taking an
            // item id leaves whatever the base class sets.
            SelectionType = ItemSelectionType.This;
        }

        public DeleteItemsFromDataSetInfo(gzw.qzn page, Guid itemId) : base(page, itemId)
        {
        }

        public override string TypeName => Strings.DeleteItemsFromDataSetInfo_TypeName;
    }
}
