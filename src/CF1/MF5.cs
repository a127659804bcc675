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
