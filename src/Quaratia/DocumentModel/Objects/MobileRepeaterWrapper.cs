/*
 * Presents a Repeater as a non-container Widget, forwarding its fill, data source and columns to
 * the wrapped repeater and supplying its own type name and display name. The Repeater setter
 * decides what GetBaseDiagram returns, and OnLoadComplete needs a repeater to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.JsonConverters;
using Newtonsoft.Json;
using Saveable;
using Quaratia.DocumentModel.FragmentConversion;
using Quaratia.DocumentModel.FragmentConversion.Aggregators;
using Quaratia.DocumentModel.Exceptions;
using StringHelper = global::MelsaVan.StringExtensions;
using BaseDiagram = global::pJE.tJh;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Wraps a repeater.
    /// </summary>
    public class MobileRepeaterWrapper : Widget
    {
        private Quaratia.DocumentModel.Objects.Repeater repeater;
        private BaseDiagram baseDiagram;

        /// <summary>
        /// The base diagram is kept only while detached. Setting null after repeater R stores
        /// R.BaseDiagram, while setting any non-null repeater clears the stored diagram to null.
        /// </summary>
        public Quaratia.DocumentModel.Objects.Repeater Repeater { get => this.repeater; set { if (this.repeater != value) { if (this.repeater != null) { this.baseDiagram = this.repeater.BaseDiagram; } this.repeater = value; if (this.repeater != null) { this.baseDiagram = null; } } } }
        /// <summary>
        /// Reads through the property with no null check, so it requires a repeater to be set.
        /// </summary>
        public IDataSource Data { get => this.Repeater.GetDataSource(); }

        public override string TypeName { get => "MobileRepeater"; }
        public override bool IsContainer() { return false; }
        public override bool IsSubPackage { get => false; }
        protected override BaseDiagram GetBaseDiagram() { return this.baseDiagram; }

        public override DiagramObject GetWrappedObject() { return this.Repeater; }
        public override string Name { get => ""; }
        public override string GetDisplayName()
        {
            string name = this.GetWrappedObject().Name;
            // A name that StringHelper.HasText rejects falls back to the fixed label "Repeater".
            if (!StringHelper.HasText(name)) { return "Repeater"; }
            return name;
        }
        public override Quaratia.DocumentModel.Styles.IFill Fill { get => this.Repeater.Fill; }

        public override Quaratia.DocumentModel.Styles.IStyle GetOverrideStyle() { return null; }
        public MobileRepeaterWrapper(IObjectParent parent) : base(parent)
        {
        }
        public MobileRepeaterWrapper(IObjectParent parent, System.Guid id) : base(parent, id)
        {
        }

        /// <summary>
        /// The base completion runs before the repeater's inner-repeater check is invalidated, and
        /// the call needs Repeater to be non-null.
        /// </summary>
        protected override void OnLoadComplete()
        {
            { base.OnLoadComplete(); this.Repeater.InvalidateInnerRepeaterCheck(); }
        }
        /// <summary>
        /// With no repeater this yields null rather than an empty sequence; otherwise it lazily
        /// pairs each data column's Id with its Name.
        /// </summary>
        public override IEnumerable<KeyValuePair<Guid, string>> Columns { get => Repeater == null ? null : Repeater.Data.Columns.Select(x => new KeyValuePair<Guid, string>(x.Id, x.Name)); }
    }
}
