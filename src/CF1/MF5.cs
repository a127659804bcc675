using System;
using Quaratia.DocumentModel;
using pxsC;
using gzw;
using rVz;

namespace CF1
{
    /// <summary>
    /// A sitemap folder: its id and its name. Build B holds the same class as j9Z.C9U.
    /// </summary>
    public class MF5 : gxsT
    {
        Guid folderId;
        string folderName;
        qVm changedHandlers;
        public MF5(qzn diagramObject, string name) : base(diagramObject)
        {
            Name = name;
            FolderId = Guid.NewGuid();
        }

        public MF5(qzn diagramObject, Guid id) : base(diagramObject, id)
        {
        }

        /// <summary>
        /// A folder of this project rebuilt from a folder object read back from a stored sitemap
        /// item (GxsV.hxsP): it keeps that object's id and, when it is a folder, its folder id and
        /// name.
        /// </summary>
        public MF5(qzn diagramObject, gxsT stored) : base(diagramObject, stored.EmsJ())
        {
            MF5 folder = stored as MF5;
            if (folder != null)
            {
                folderId = folder.FolderId;
                folderName = folder.Name;
            }
            else
            {
                FolderId = Guid.NewGuid();
            }
        }


        public override string TypeName => wxDc.FxDB.bJku(296476);

        public Guid FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }

        public string Name
        {
            get { return folderName; }
            set
            {
                // The handlers are raised only when the name actually changes, so assigning the
                // same name raises nothing.
                if (folderName != value)
                {
                    folderName = value;
                    OnPropertyChanged(System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The handler list is created on first use; until then removing and raising do nothing.
        /// </summary>
        public void AddChangedHandler(System.EventHandler h)
        {
            if (changedHandlers == null)
            {
                changedHandlers = new qVm();
            }
            changedHandlers.Add(h, true);
        }
        public void RemoveChangedHandler(System.EventHandler h)
        {
            // Reading the field into a local means a null list is checked and used through the
            // same reference.
            qVm qvm = changedHandlers;
            qvm?.Remove(h);
        }

        void OnPropertyChanged(System.EventArgs e)
        {
            qVm qvm = changedHandlers;
            qvm?.Raise(this, e);
        }
    }
}
