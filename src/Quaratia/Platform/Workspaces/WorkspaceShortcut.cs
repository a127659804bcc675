/*
 * Holds a workspace shortcut's settings (file name, workspace name, project id, location,
 * read-only and hidden flags, and file type) on top of the gxsT base, which receives the owner and
 * optionally an id. It also keeps a collection of referenced Guids that callers query and edit
 * through IsReferenced, AddReference and RemoveReference. GetFileNameWithExtension joins FileName
 * with an extension chosen by whether FileType is TeamRp.
 */
using Quaratia.Platform;
using doj;
using gzw;
using Jr9;
using pxsC;
using System;
using VxDz;
using wxDc;

namespace Quaratia.Platform.Workspaces
{
    public class WorkspaceShortcut : gxsT
    {
        /// <summary>
        /// Created in both constructors and readonly, so the reference methods never see it null;
        /// it is touched only through Contains, Add and Remove.
        /// </summary>
        private readonly Jr9.brh<Guid> referencedIds;
        private doj.UoC documentSettings;
        private string fileName;
        private string workspaceName;
        private string projectId;
        private bool isReadOnly;
        private string location;
        private bool isHidden;
        private ShortcutFileType fileType;

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public string WorkspaceName
        {
            get
            {
                return workspaceName;
            }
            set
            {
                workspaceName = value;
            }
        }

        public string ProjectId
        {
            get
            {
                return projectId;
            }
            set
            {
                projectId = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public bool IsHidden
        {
            get
            {
                return isHidden;
            }
            set
            {
                isHidden = value;
            }
        }

        public ShortcutFileType FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                fileType = value;
            }
        }

        /// <summary>
        /// TeamRp selects one FxDB.bJku result as the extension, and every other file type selects
        /// the other. A null FileName yields just the extension, since C# string concatenation
        /// treats null as empty.
        /// </summary>
        public string GetFileNameWithExtension()
        {
            string name = FileName;
            string extension;
            if (FileType != ShortcutFileType.TeamRp)
            {
                extension = FxDB.bJku(10400);
            }
            else
            {
                extension = FxDB.bJku(10366);
            }
            return name + extension;
        }

        public UoC DocumentSettings
        {
            get
            {
                return documentSettings;
            }
            set
            {
                // Stores the object returned by value.Copy(Vmsi()) rather than the passed object
                // itself. value must be non-null because Copy is called on it.
                documentSettings = (UoC)value.Copy(Vmsi());
            }
        }

        /// <summary>
        /// Location and ProjectId start as empty strings, while FileName and WorkspaceName stay
        /// null until assigned.
        /// </summary>
        public WorkspaceShortcut(qzn owner)
            : base(owner)
        {
            txDm.oWct5B();
            referencedIds = new Jr9.brh<Guid>();
            Location = "";
            ProjectId = "";
        }

        /// <summary>
        /// Same setup as the owner-only constructor, with the id also passed to the base.
        /// </summary>
        public WorkspaceShortcut(qzn owner, Guid id)
            : base(owner, id)
        {
            txDm.oWct5B();
            referencedIds = new Jr9.brh<Guid>();
            Location = "";
            ProjectId = "";
        }

        public bool IsReferenced(Guid id)
        {
            return referencedIds.Contains(id);
        }

        public void AddReference(Guid id)
        {
            referencedIds.Add(id);
        }

        public void RemoveReference(Guid id)
        {
            referencedIds.Remove(id);
        }

        /// <summary>
        /// Overrides the base type name with a value returned by FxDB.bJku.
        /// </summary>
        public override string TypeName
        {
            get
            {
                return FxDB.bJku(300856);
            }
        }
    }
}
