/*
 * RepeaterPackage presents a Repeater object as an ObjectPackage. It tracks a target repeater and
 * caches that repeater's BaseDiagram, which DiagramCore hands to the base class. Most overrides
 * forward to Repeater, including OwnerObject, Fill, DataSource and Columns. Name is empty, Border
 * is null, and the package reports itself as neither global nor a sub-package.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.ErrorManagement;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using StringUtil = global::MelsaVan.StringExtensions;
using Quaratia.Utils;
using BaseDiagram = global::pJE.tJh;

namespace Quaratia.Common.FormModel
{
    public class RepeaterPackage : ObjectPackage
    {
        Quaratia.DocumentModel.Objects.Repeater _targetRepeater;
        BaseDiagram _targetDiagram;

        public RepeaterPackage(IDocumentOwner owner) : base(owner)
        {
        }

        public RepeaterPackage(IDocumentOwner owner, Guid id) : base(owner, id)
        {
        }

        public Quaratia.DocumentModel.Objects.Repeater Repeater
        {
            get { return _targetRepeater; }
            set
            {
                // Assigning the same reference does nothing. Otherwise the cached diagram is
                // cleared and then taken from the new repeater, so setting A then B leaves
                // B.BaseDiagram, and setting null leaves it null. The diagram is read only at
                // assignment time.
                if (_targetRepeater != value)
                {
                    if (_targetRepeater != null)
                        _targetDiagram = null;
                    _targetRepeater = value;
                    if (_targetRepeater != null)
                        _targetDiagram = _targetRepeater.BaseDiagram;
                }
            }
        }

        /// <summary>
        /// DataSource, Fill, DisplayName and OnLoadComplete dereference Repeater without a null
        /// check, unlike Columns.
        /// </summary>
        public RepeaterDataSource DataSource { get { return Repeater.DataSource; } }

        public override string TypeName { get { return "Repeater"; } }
        public override bool IsGlobalObject { get { return false; } }
        public override bool IsSubPackage { get { return false; } }

        protected override BaseDiagram DiagramCore { get { return _targetDiagram; } }

        public override DiagramObject OwnerObject { get { return Repeater; } }

        public override string Name { get { return ""; } }

        public override string DisplayName
        {
            get
            {
                // If the owner's name has no value according to StringUtil.HasValue, a fixed
                // string table entry is returned instead.
                string name = OwnerObject.Name;
                if (StringUtil.HasValue(name))
                    return name;
                return StringTable.Get(36644);
            }
        }

        public override FillStyle Fill { get { return Repeater.Fill; } }

        public override BorderStyle Border { get { return null; } }

        protected override void OnLoadComplete()
        {
            // Base load completion runs first, and only then is the repeater's inner repeater
            // check invalidated.
            base.OnLoadComplete();
            Repeater.InvalidateInnerRepeaterCheck();
        }

        public override IEnumerable<Pair<Guid, string>> Columns
        {
            get
            {
                // With no repeater this returns null, not an empty sequence, so callers must
                // handle null.
                if (Repeater == null)
                    return null;
                // Select is deferred, so Data.Columns is read each time the result is enumerated,
                // not when the property is read.
                return Repeater.Data.Columns.Select(column => new Pair<Guid, string>(column.Id, column.Name));
            }
        }
    }
}
