/*
 * Defines a sub-package model and the shared base class for objects owned by a PackageData.
 * OwnedBase gives each object a non-empty Guid identity, and that Guid drives equality, hashing
 * and ordering. It also tracks a loading flag, holds an attachable schema, and implements copy,
 * clone and stream round-trips. Each of these builds a PersistenceContext for the object and then
 * rebuilds an object from it under a new owner. SubPackage adds a name with a change event, folder
 * and package-id lists, and comparisons by content rather than by Guid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.Components.Admin
{
    public sealed class SubPackage : OwnedBase, IPageFolderParent
    {
        /// <summary>
        /// Stored and returned as given, with no copying or validation.
        /// </summary>
        private PageFolder _rootFolder;
        private Guid _subPackageId;
        private bool _isSubPackage;
        private List<Guid> _screenshotPkgs;
        private List<Guid> _rdoPkgs;
        private string _name;
        private List<PageFolder> _folders;
        private HandlerCollection _nameChanged;

        public SubPackage(PackageData owner) : base(owner)
        {
            // Both constructors create all three lists, so the getters never return null before a
            // setter replaces them.
            _screenshotPkgs = new List<Guid>();
            _rdoPkgs = new List<Guid>();
            _folders = new List<PageFolder>(0);
        }

        public SubPackage(PackageData owner, Guid uniqueID) : base(owner, uniqueID)
        {
            _screenshotPkgs = new List<Guid>();
            _rdoPkgs = new List<Guid>();
            _folders = new List<PageFolder>(0);
        }

        public PageFolder RootFolder
        {
            get { return _rootFolder; }
            set { _rootFolder = value; }
        }

        public Guid SubPackageId
        {
            get { return _subPackageId; }
            set
            {
                _subPackageId = value;
            }
        }

        public bool IsSubPackage
        {
            get { return _isSubPackage; }
            set
            {
                _isSubPackage = value;
            }
        }

        /// <summary>
        /// The setters copy the sequence with ToList, so later changes to the caller's sequence are
        /// not seen; passing null throws ArgumentNullException from ToList.
        /// </summary>
        public IEnumerable<Guid> LoadedScreenshotPackages { get { return _screenshotPkgs; } set { _screenshotPkgs = value.ToList(); } }

        public IEnumerable<Guid> LoadedRdoPackages { get { return _rdoPkgs; } set { _rdoPkgs = value.ToList(); } }

        /// <summary>
        /// The handler collection is created on the first subscription; removing a handler before
        /// any subscription does nothing.
        /// </summary>
        public event EventHandler NameChanged
        {
            add
            {
                if (_nameChanged == null)
                {
                    _nameChanged = new HandlerCollection();
                }
                _nameChanged.Add(value, true);
            }
            remove
            {
                HandlerCollection handlers = _nameChanged;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        private void OnNameChanged(EventArgs e)
        {
            HandlerCollection handlers = _nameChanged;
            if (handlers != null)
            {
                handlers.Invoke(this, e);
            }
        }

        /// <summary>
        /// The setter raises NameChanged on every assignment, even when the new value equals the
        /// old one.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnNameChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The getter returns the live internal list, while the setter copies the given sequence
        /// into a new list.
        /// </summary>
        public IEnumerable<PageFolder> Folders
        {
            get { return _folders; }
            set { _folders = new List<PageFolder>(value); }
        }

        public string FolderTypeName
        {
            get { return "<unreadable>"; }
        }

        /// <summary>
        /// Compares only Name, SubPackageId and the folder contents, so the Guid identity,
        /// IsSubPackage, RootFolder and the loaded package lists play no part; a null other throws
        /// when its Name is read.
        /// </summary>
        public bool IsEquivalentTo(SubPackage other)
        {
            if (Name != other.Name)
            {
                return false;
            }
            if (SubPackageId != other.SubPackageId)
            {
                return false;
            }
            return PageFolder.AreEqual(Folders, other.Folders);
        }

        public bool DiffersFrom(SubPackage other)
        {
            return !IsEquivalentTo(other);
        }

        /// <summary>
        /// Both sequences are sorted by SubPackageId so that matching ids line up by index. For
        /// example, {id2, id1} against {id1', id2'} becomes id1-id1' and id2-id2'. Because OrderBy
        /// is stable, entries with duplicate ids keep their input order when paired.
        /// </summary>
        public static bool AreEquivalent(IEnumerable<SubPackage> first, IEnumerable<SubPackage> second)
        {
            List<SubPackage> firstSorted = first.OrderBy(x => x.SubPackageId).ToList();
            List<SubPackage> secondSorted = second.OrderBy(x => x.SubPackageId).ToList();
            if (firstSorted.Count != secondSorted.Count)
            {
                return false;
            }
            for (int i = 0; i < firstSorted.Count; i++)
            {
                if (firstSorted[i].DiffersFrom(secondSorted[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override string TypeName
        {
            get { return "<unreadable>"; }
        }
    }

	/// <summary>
	/// The debugger text calls UniqueIdentifier, which reads Owner, so it fails for an object with
	/// no owner.
	/// </summary>
	[DebuggerDisplay("{GetType().Name}: {UniqueIdentifier}")]
	public abstract class OwnedBase : IComparable, IDisposable
	{
		private Guid _uniqueID;
		private bool _loading;
	    private PackageData _owner;
        private Schema _schema;
        private SchemaAssembler _schemaAssembler;

		public abstract string TypeName { get; }

        public abstract void CommitObjectData();

        public abstract void LoadObjectData();

	    /// <summary>
	    /// Rejects Guid.Empty. A PackageData built with a null owner becomes its own owner. Every
	    /// object starts in the loading state until CompleteLoading runs.
	    /// </summary>
	    protected OwnedBase(PackageData owner, Guid uniqueID)
	    {
	        if (uniqueID == Guid.Empty)
	        {
	            throw new InvalidOperationException("Unique Identifier of object must not be empty Guid.");
	        }
            Owner = owner == null && this is PackageData ? (PackageData)this : owner;
            InitializeUniqueID(uniqueID);
	        IsLoading = true;
	    }

		public Guid UniqueID
		{
			get { return _uniqueID; }
			private set { _uniqueID = value; }
		}

		public string UniqueIdentifier
		{
			get
			{
				// Joins the first four characters of GuidFormatter.Encode(..., 62u) applied to
				// this object's id with the same prefix of the owner's package id, giving an
				// eight-character tag; Owner must be set.
				return GuidFormatter.Encode(UniqueID, 62u).Substring(0, 4) + GuidFormatter.Encode(Owner.OwningPackageId, 62u).Substring(0, 4);
			}
		}

        protected void InitializeUniqueID(Guid uniqueID)
        {
            UniqueID = uniqueID;
        }

		/// <summary>
		/// Assigns a fresh Guid, which changes the identity used by ==, Equals, GetHashCode and
		/// CompareTo.
		/// </summary>
		public void AssignNewUniqueID()
		{
			UniqueID = Guid.NewGuid();
		}

		/// <summary>
		/// Two nulls, or the same reference, count as equal; exactly one null is unequal; otherwise
		/// only the Guids are compared.
		/// </summary>
		public static bool operator ==(OwnedBase a, OwnedBase b)
		{
			if (ReferenceEquals(a, b)) return true;

			if (ReferenceEquals(b, null) || ReferenceEquals(a, null)) return false;
			return a.HasSameId(b);
		}

		public static bool operator !=(OwnedBase a, OwnedBase b)
		{
            return !(a == b);
        }

		/// <summary>
		/// A non-OwnedBase argument becomes null through the as cast and yields false.
		/// </summary>
		public override bool Equals(object obj)
		{
            return HasSameId(obj as OwnedBase);
        }

        public bool HasSameId(OwnedBase other)
        {
            return !ReferenceEquals(other, null) && UniqueID == other.UniqueID;
        }

        public override int GetHashCode()
        {
            return UniqueID.GetHashCode();
        }

		public bool IsLoading
		{
			get { return _loading; }
			private set { _loading = value; }
		}

		public PackageData Owner
		{
			get { return _owner; }
			private set { _owner = value; }
		}

		/// <summary>
		/// A non-sub-package owner is returned directly. A sub-package owner yields its
		/// ContainerPackage if that is set, and otherwise the package found in the project
		/// component by the owner's OwningPackageId and an empty Guid.
		/// </summary>
		public virtual PackageData OwningIdentifiedContainer
		{
			get
			{
				if (!Owner.IsSubPackage)
				{
				    return Owner;
				}

				PackageData result = Owner.ContainerPackage;
				if (result != null)
				{
					return result;
				}

			    return (PackageData)Owner.AsProjectComponent().GetSubPackageByUID(Owner.OwningPackageId, new Guid());
			}
		}

        /// <summary>
        /// A PackageData reads its own OwningPackageId, and any other object reads its owner's. The
        /// protected setter stores nothing at this level.
        /// </summary>
        public virtual Guid OwningPackageId
        {
            get
            {
                PackageData owningPackage = this as PackageData;
                if (!(this is PackageData))
                {
                    owningPackage = Owner;
                }

                return owningPackage.OwningPackageId;
            }
            protected set
            {
            }
        }

		public virtual QuaratiaFileFormatVersions OwningDesignVersion
		{
			get { return Owner.OwningDesignVersion; }
		}

        protected Schema Schema
        {
            get { return _schema; }
            private set { _schema = value; }
        }

		protected PersistenceContext Context
		{
			// Requires AttachSchema to have run first, since Schema is null until then and again
			// after DetachSchema.
			get { return Schema.GetPersistenceContext(); }
		}

        public SchemaAssembler SchemaAssembler
        {
            get { return _schemaAssembler; }
            private set { _schemaAssembler = value; }
        }

		/// <summary>
		/// Throws InvalidCastException for a non-OwnedBase argument; null sorts this object first
		/// by returning -1.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			OwnedBase op = (OwnedBase)obj;
			if (op == null)
			{
				return -1;
			}
            return UniqueID.CompareTo(op.UniqueID);
		}

		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
		}

	    public void AttachToOwner(PackageData owner)
	    {
            Owner = owner;
	    }

	    public OwnedBase Copy()
	    {
	        return Copy(Owner);
	    }

	    public OwnedBase Copy(PackageData newOwner)
	    {
	        Dictionary<Guid, Guid> listIdsToNewIds;
	        return Copy(newOwner, out listIdsToNewIds);
	    }

        /// <summary>
        /// Copy always serialises sub-packages internally and remaps ids, returning the map from
        /// old ids to new ones.
        /// </summary>
        public virtual OwnedBase Copy(PackageData newOwner, out Dictionary<Guid, Guid> oldIdsToNewIds)
		{
            return CopyInternal(CreateContext(this, SubPackageHandling.SaveAllInternally), newOwner, out oldIdsToNewIds, true);
		}

        /// <summary>
        /// Unlike Copy, a clone keeps the original ids because remapping is off; saveAllExternally
        /// only picks the sub-package handling.
        /// </summary>
        public OwnedBase CloneTo(PackageData newOwner, bool saveAllExternally = false)
        {
            SubPackageHandling handling =
                !saveAllExternally
                    ? SubPackageHandling.SaveAllInternally
                    : SubPackageHandling.SaveAllExternally;
            Dictionary<Guid, Guid> dictionary;
            return CopyInternal(CreateContext(this, handling), newOwner, out dictionary, false);
        }

	    public virtual OwnedBase Clone()
	    {
	        return CloneTo(Owner, false);
	    }

        /// <summary>
        /// The caller owns the returned MemoryStream. LoadFromStream rewinds a seekable stream
        /// before reading, so a stream from here can be passed straight back.
        /// </summary>
        public static Stream SaveToStream(object obj, bool saveAllExternally = false)
        {
            MemoryStream memoryStream = new MemoryStream();
            SubPackageHandling handling = saveAllExternally ? SubPackageHandling.SaveAllExternally : SubPackageHandling.SaveAllInternally;
            ContextSerializer.Save(CreateContext(obj, handling), memoryStream);
            return memoryStream;
        }

	    public static OwnedBase LoadFromStream(object stream, object owner)
	    {
	        if (((Stream)stream).CanSeek)
	        {
	            ((Stream)stream).Seek(0L, SeekOrigin.Begin);
	        }
	        Dictionary<Guid, Guid> dictionary;
	        return CopyInternal((PersistenceContext)ContextSerializer.Load(stream, 96d, false), owner, out dictionary, true);
	    }

        /// <summary>
        /// Every context is made without names and is prepared before it is returned. The default
        /// handling applies only when a caller omits it, and all callers here pass one.
        /// </summary>
        private static PersistenceContext CreateContext(object obj, SubPackageHandling handling = SubPackageHandling.SaveAllExternally)
        {
            PersistenceContext context = new PersistenceContext((OwnedBase)obj, null);
            context.IncludeNames = false;
            context.SubPackageHandling = handling;
            context.Prepare();
            return context;
        }

        /// <summary>
        /// The owner and project component are set first, then ids are remapped, references
        /// resolved and the context completed, and only then is the object built. A null owner
        /// leaves both the owner and the project component null.
        /// </summary>
        private static OwnedBase CopyInternal(object data, object owner, out Dictionary<Guid, Guid> oldIdsToNewIds, bool remapIds = true)
        {
            PersistenceContext context = (PersistenceContext)data;
            context.ProjectComponent = owner != null ? ((PackageData)owner).AsProjectComponent() : null;
            context.Owner = (PackageData)owner;
            PersistenceContext.RemapIds(data, remapIds, out oldIdsToNewIds);
            context.ResolveReferences();
            context.Complete();
            return context.BuildObject();
        }

        /// <summary>
        /// The assembler is taken from the new schema at attach time; DetachSchema clears only
        /// Schema and leaves the last assembler in place.
        /// </summary>
        public void AttachSchema(Schema schema)
        {
            Schema = schema;
            SchemaAssembler = Schema.GetAssembler();
        }

        public void DetachSchema()
        {
            Schema = null;
        }

        /// <summary>
        /// Clears the loading flag before calling OnLoadComplete, so overrides already see
        /// IsLoading as false.
        /// </summary>
        internal void CompleteLoading()
        {
            IsLoading = false;
            OnLoadComplete();
        }

        public virtual void PreLoadComplete()
        {
        }

        protected virtual void OnLoadComplete()
        {
        }
    }
}
