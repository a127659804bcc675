/*
 * Presents a Repeater as a page resource, forwarding its resource, fill, form context, refresh and
 * columns to that repeater. It remembers the diagram of a repeater that was detached and returns
 * it as the owning project while no repeater is attached.
 */
using Quaratia.DocumentModel.Forms;
using Quaratia.DocumentModel.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using QuaratiaRP;
using BaseDiagram = global::pJE.tJh;

namespace Quaratia
{
    public class RepeaterObject : PageResourceObject
    {
        private Repeater repeater;
        /// <summary>
        /// This holds a value only while no repeater is attached. It keeps the BaseDiagram of the
        /// repeater that was last removed.
        /// </summary>
        private BaseDiagram orderedPanelParent;
        public RepeaterObject(IResourceOwner parent) : base(parent)
        { }
        public RepeaterObject(IResourceOwner parent, Guid iD) : base(parent, iD)
        { }
        public Repeater Repeater
        {
            get
            {
                return repeater;
            }
            set
            {
                // Example: set A, then null, and orderedPanelParent holds A.BaseDiagram. Then set
                // B, and it becomes null again.
                if (repeater != value)
                {
                    if (repeater != null)
                    {
                        orderedPanelParent = repeater.BaseDiagram;
                    }
                    repeater = value;
                    if (repeater != null)
                    {
                        orderedPanelParent = null;
                    }
                }
            }
        }
        public override PageResource Resource
        {
            get
            {
                return Repeater;
            }
        }

        public override string TypeName
        {
            get
            {
                return "repeater";
            }
        }
        public override bool IsPackage => false;
        public override bool IsSubPackage => false;

        protected override BaseDiagram GetOwningProject()
        {
            // This returns null whenever a repeater is attached.
            return orderedPanelParent;
        }
        public FormContext FormContext
        {
            get
            {
                return Repeater.FormContext;
            }
        }
        public override string Name
        {
            get
            {
                // Name is always empty. DisplayName is the one that shows the repeater's name.
                return String.Empty;
            }
        }
        public override string DisplayName
        {
            get
            {
                // Resource returns Repeater, so with no repeater attached this line throws.
                string result = Resource.Name;
                if (!String.IsNullOrEmpty(result))
                {
                    return result;
                }
                // This is the fallback label when the repeater's name is null or empty.
                return "Repeater";
            }
        }
        public override StyleData Fill
        {
            get
            {
                return Repeater.Fill;
            }
        }
        public override Master Master
        {
            get
            {
                return null;
            }
        }

        protected override void RefreshResource()
        {
            // The base refresh runs before the repeater rebuilds its items.
            base.RefreshResource();
            Repeater.RefreshItems();
        }
        public override IEnumerable<KeyValuePair<Guid, string>> Columns
        {
            get
            {
                if (Repeater != null)
                {
                    List<RepeaterColumn> tempResult = Repeater.Data.Columns;
                    // Select is lazy, so the pairs are built from the Columns list as it stands
                    // when the caller enumerates them.
                    return tempResult.Select(x => new KeyValuePair<Guid, string>(x.Guid, x.Name));
                }
                // With no repeater this returns null, not an empty sequence, so callers must check
                // for it.
                return null;
            }
        }
    }
}
