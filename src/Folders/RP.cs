/*
 * Defines four document-model types. Folder stores an id and a name and notifies weakly held
 * handlers only when the name really changes. MasterModeEdit reads, at construction, the master
 * links that GlobalVariables resolves for a set of items and records each one's current mode. On
 * Commit it applies its own stored mode to those links, and on vLCy it restores the recorded
 * modes, both only for Normal edits. GlobalVariables and WidgetSettings only supply constructors
 * and a fixed type name.
 */
using System;
using System.Collections.Generic;

namespace Folders
{
    public class Folder : wORE.RORG
    {
        private Guid folderId = default(Guid); public Guid FolderId { get { return folderId; } set { folderId = value; } }
        /// <summary>
        /// The check uses string value equality, so assigning the same text, or null over null,
        /// raises no event.
        /// </summary>
        private string name = null; public string Name { get { return name; } set { if (name != value) { name = value; OnNameChanged(System.EventArgs.Empty); } } }

        [System.Runtime.CompilerServices.SpecialName]
        public void AddNameChanged(System.EventHandler handler)
        {
            // The handler list is created on the first subscription, so a Folder that nobody
            // subscribes to never allocates one.
            do { if (nameChangedHandlers == null) { nameChangedHandlers = new pIyO.SimpleWeakEvent(); } } while (false); do { nameChangedHandlers.Add(handler, true); } while (false);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void RemoveNameChanged(System.EventHandler handler)
        {
            {
                // If nothing was ever added, the field is still null and removal does nothing.
                pIyO.SimpleWeakEvent handlers = nameChangedHandlers;if (handlers != null)
                {
                    handlers.Remove(handler);
                }

                return;
            }
        }

        private void OnNameChanged(System.EventArgs e)
        {
            {
                // The folder itself is passed as sender. With no subscribers, changing the name
                // only stores the value.
                pIyO.SimpleWeakEvent handlers = nameChangedHandlers;if (handlers != null)
                {
                    handlers.Raise(this, e);
                }

                return;
            }
        }

        private pIyO.SimpleWeakEvent nameChangedHandlers = null;
        /// <summary>
        /// FolderId stays Guid.Empty and Name stays null until they are assigned, and no event is
        /// raised here.
        /// </summary>
        public Folder(cOam.GOad document, System.Guid id) : base(document, id)
        {
        }
        /// <summary>
        /// Name is set through its setter, but the handler list is still null at this point, so no
        /// handler runs.
        /// </summary>
        public Folder(cOam.GOad document, string folderName) : base(document)
        {
            this.FolderId = System.Guid.NewGuid();
            this.Name = folderName;
        }

        public override string TypeName { get { return "Folder"; } }
    }
}
namespace MasterEdits
{
    public class MasterModeEdit : R1w1.D1wy
    {
        private readonly Quaratia.DocumentModel.MasterTreeMapEditType editType;
        private readonly global::System.Collections.Hashtable originalModes;
        private readonly System.Collections.ArrayList masters;
        private readonly bool hasMissingMasters;
        /// <summary>
        /// This mode keeps its default until SetMasterMode is called, and Commit copies it onto
        /// every collected master.
        /// </summary>
        private Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode = default(Quaratia.Platform.ObjectPersistanceContext.MasterMode); [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.ObjectPersistanceContext.MasterMode GetMasterMode() { return masterMode; } [System.Runtime.CompilerServices.SpecialName]
        public void SetMasterMode(Quaratia.Platform.ObjectPersistanceContext.MasterMode mode) { masterMode = mode; }
        public override void Commit()
        {
            // This runs before any mode is applied, whenever some item's Guid found no master.
            if (this.hasMissingMasters)
            {
                this.M1wO("masters that have been deleted have unset masterIds");
            }

            // For any other edit type, Commit and vLCy leave the masters untouched and only call
            // the base.
            if (this.editType == Quaratia.DocumentModel.MasterTreeMapEditType.Normal)
            {
                foreach (kOSb.MasterBlobLink master in this.masters)
                {
                    master.SetMasterMode(this.GetMasterMode());
                }
            }

            base.Commit();
        }

        public override void vLCy()
        {
            if (this.editType == Quaratia.DocumentModel.MasterTreeMapEditType.Normal)
            {
                foreach (kOSb.MasterBlobLink master in this.masters)
                {
                    // Every master in the list has an entry here, because the constructor adds to
                    // both collections together.
                    master.SetMasterMode((Quaratia.Platform.ObjectPersistanceContext.MasterMode)this.originalModes[master]);
                }
            }

            base.vLCy();
        }

        public MasterModeEdit(GlobalVariableModel.GlobalVariables globalVariables, System.Collections.Generic.IEnumerable<byyy.NyyI> items, Quaratia.DocumentModel.MasterTreeMapEditType type) : base(true)
        {
            editType = type;
            originalModes = new global::System.Collections.Hashtable();
            masters = new global::System.Collections.ArrayList();
            foreach (byyy.NyyI item in items)
            {
                // Items whose value is not a Guid are skipped. For example, one non-Guid item, one
                // Guid that resolves and one that does not give a single master and set
                // hasMissingMasters to true.
                global::System.Object value = globalVariables.dy9E(item);if (value is System.Guid)
                {
                    kOSb.MasterBlobLink master = (kOSb.MasterBlobLink)globalVariables.rFrX().gODS((System.Guid)value);if (master == null)
                    {
                        hasMissingMasters = true;
                    }
                    else
                    {
                        masters.Add(master);
                        // If two items resolve to the same master, it appears twice in the list,
                        // but it has only one recorded mode.
                        originalModes[master] = master.GetMasterMode();
                    }
                }
            }
        }
    }
}
namespace GlobalVariableModel
{
    public class GlobalVariables : uy1P.ky16
    {
        public GlobalVariables(cOam.GOad document) : base(document)
        {
        }

        public GlobalVariables(cOam.GOad document, System.Guid id) : base(document, id)
        {
        }

        public override string TypeName { get { return "GlobalVariables"; } }

        protected override string FL6w() { return global::AIVB.sIVi.UIVh("SUkkScVfaHJYYl5e"); }

        protected override string HLK7() { return "GlobalVariables"; }
    }
}
namespace WidgetSettingsModel
{
    /// <summary>
    /// Sealed, and adds nothing to its base except the two constructors and the type name.
    /// </summary>
    public sealed class WidgetSettings : byyy.NyyI
    {
        public WidgetSettings(cOam.GOad document) : base(document)
        {
        }

        public WidgetSettings(cOam.GOad document, System.Guid id) : base(document, id)
        {
        }

        public override string TypeName { get { return "WidgetSettings"; } }
    }
}
