using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaratia.Platform.ObjectPersistanceContext;

namespace C9D
{
    public class LibraryActionFolder : AxShape
    {
        /// <summary>
        /// Constructs a new <see cref="LibraryActionFolder"/> Action Folder.
        /// </summary>
        /// <param name="model">The model that contains this action folder.</param>
        public LibraryActionFolder(ModelBase model) : base(model){}

        /// <summary>
        /// Constructs an Action Folder with a known identifier.
        /// </summary>
        /// <param name="model">The model that contains this folder.</param>
        /// <param name="id">The unique identfier from the initial creation of this folder.</param>
        public LibraryActionFolder(ModelBase model, Guid id) : base(model, id){}

        /// <inheritdoc/>
        public override string TypeName { get { return StringResources.Get(300028); } }

        /// <summary>
        /// Gets or sets the list of Action Folders for this action folder.
        /// </summary>
        public IEnumerable<AxShape> Folders { get; set; }
    }
}

namespace s91
{
    /// <summary>
    /// An Action Folder is a node whose tree holds script folders.
    /// </summary>
    public class ActionFolder : ScriptObjectNode
    {
        /// <summary>
        /// Concstructs a new Action Folder.
        /// </summary>
        /// <param name="model">The model that contains this action folder.</param>
        public ActionFolder(ModelBase model) : base(model){}

        /// <summary>
        /// Constructs an Action Folder with a known identifier.
        /// </summary>
        /// <param name="model">The model that contains this folder. </param>
        /// <param name="id">The unique identfier from the initial creation of this folder.</param>
        public ActionFolder(ModelBase model, Guid id) : base(model, id){}

        /// <inheritdoc/>
        public override string TypeName { get { return StringResources.Get(301928); } }

        /// <summary>
        /// Gets a list of Folder id's for each child of this node
        /// </summary>
        public List<Guid> ChildFolderIds
        {
            get
            {
                var ret = new List<Guid>();

                foreach (var child in Tree.GetChildArray())
                {
                    // Separators carry no folder, so they are left out and the list holds one id
                    // per real folder child.
                    if (child is Shapes.SeparatorFragment) continue;

                    var o = GetIdOrModel(child);
                    if (o is ScriptFolder)
                    {
                        ret.Add(((ScriptFolder)o).FolderId);
                    }
                    else
                    {
                        // Non-ScriptFolder children are taken to hold a bare Guid; any other value
                        // makes the cast throw.
                        ret.Add((Guid)o);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets the prefix used when building paths.
        /// </summary>
        protected virtual string PathPrefix { get { return ""; } }

        /// <summary>
        /// Returns a path for this folder
        /// </summary>
        public string GetFullPath()
        {
            SegmentList<string> parents = new SegmentList<string>();
            foreach (var child in Tree.Children)
            {
                parents.Add(GetDisplayName(child));
            }

            return ScriptObjectNode.CombinePath(PathPrefix, parents);
        }

        /// <inheritdoc/>
        protected override string GetPath(Shapes.Fragment fragment, object idOrModel, SegmentList<string> parents, string startMarker = null)
        {
            var name = GetName(fragment);
            // A fragment with a resolvable name uses that name as its path; the marker and prefix
            // logic below only applies to unnamed fragments.
            if (name.Length > 0) return name;

            // A start marker beginning with the resource 3272 text gets the resource 33154 text
            // put in front of it before it is used.
            if (startMarker != null && startMarker.StartsWith(StringResources.Get(3272))) startMarker = StringResources.Get(33154) + startMarker;

            if (idOrModel is Guid)
            {
                // For bare ids the given start marker, when present, takes the place of
                // PathPrefix.
                return ScriptObjectNode.CombinePath(startMarker ?? PathPrefix, parents);
            }
            else
            {
                return base.GetPath(fragment, idOrModel, parents, startMarker);
            }
        }

        /// <summary>
        /// Gets the key of the parent folder
        /// </summary>
        protected virtual string ParentFolderKey { get { return ""; } }

        /// <summary>
        /// Changes the name of this folder
        /// </summary>
        /// <param name="fragment">The tree node (normally a child of this folder, can be this) for this folder</param>
        /// <param name="newValue">The new name for the folder</param>
        public override void Rename(Shapes.Fragment fragment, string newValue)
        {
            var idOrModel = GetIdOrModel(fragment);

            var model = idOrModel as ScriptFolder;
            if (model != null)
            {
                // Renaming a loaded ScriptFolder only sets its Name; the persistence context is
                // not called.
                model.Name = newValue;
                return;
            }

            if (idOrModel is Guid)
            {
                var id = (Guid)idOrModel;
                // A node id with no loaded node is renamed through the persistence context under
                // ParentFolderKey instead of on a shape.
                var shape = PersistenceContext.GetNode(id);
                if (shape == null)
                {
                    PersistenceContext.ChangeNameOfNode(id, ParentFolderKey, newValue);
                    return;
                }

                shape.Name = newValue;
            }
        }

        /// <summary>
        /// Returns the name for the given fragment/node of this folder
        /// </summary>
        /// <param name="fragment">The tree node (normally a child of this folder, can be this) for this folder</param>
        public override string GetName(Shapes.Fragment fragment)
        {
            var idOrModel = GetIdOrModel(fragment);

            var model = idOrModel as ScriptFolder;
            if (model != null) return model.Name;

            if (idOrModel is Guid)
            {
                var id = (Guid)idOrModel;
                var shape = PersistenceContext.GetNode(id);
                if (shape != null) return shape.Name;
            }

            // A fragment whose node cannot be resolved yields an empty name rather than null.
            return "";
        }

        /// <inheritdoc/>
        public override string GetDisplayName(Shapes.Fragment fragment)
        {
            return GetName(fragment);
        }

        /// <summary>
        /// Creates the reference result for a fragment of this folder
        /// </summary>
        /// <param name="nodeReference">The reference to the tree node (normally a child of the folder, could be this folder) to find</param>
        protected override NodeResult CreateNodeResult(object nodeReference)
        {
            var model = nodeReference as ScriptFolder;
            if (model != null)
            {
                return new ShapeNodeResult(model);
            }

            // Only a ScriptFolder or a Guid can be turned into a node result; any other reference
            // throws.
            if (!(nodeReference is Guid))
            {
                throw new Exception(StringResources.Get(301972));
            }

            var id = (Guid)nodeReference;

            var shape = PersistenceContext.GetNode(id);

            return new NodeIdResult(id, shape.TypeName);
        }

        /// <inheritdoc/>
        protected override object ResolveNodeResult(NodeResult result)
        {
            var failure = result as NodeFailure;
            if (failure != null)
            {
                // Failures other than NotLoaded resolve to their description text, not to a
                // folder.
                if (failure.Type != NodeFailureKind.NotLoaded)
                {
                    return failure.Describe();
                }
                // A node that is not loaded is stood in for by a ScriptFolder built from the
                // failure's id.
                return new ScriptFolder(Model, (Guid)failure);
            }

            var shapeResult = result as ShapeNodeResult;
            // Shapes that are models, and results that are not shape results, resolve to the bare
            // node id.
            if (shapeResult == null || shapeResult.Shape is ModelBase)
            {
                return result.ConvertTo<NodeIdResult>().Value;
            }
            return shapeResult.Shape;
        }

        /// <summary>
        /// Returns the design document type of the model that contains this folder
        /// </summary>
        protected Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType DocumentType
        {
            // Assumes the containing model is a DesignDocumentModel; any other model makes this
            // cast throw.
            get { return ((DesignDocumentModel)Model).DocumentType; }
        }

        /// <summary>
        /// Checks that a fragment matches none of the given fragments
        /// </summary>
        /// <param name="fragments">The list of fragments to check</param>
        /// <param name="fragment">The fragment to check the list for</param>
        public override bool IsUniqueAmong(ArrayList fragments, Shapes.Fragment fragment)
        {
            // A null fragment never clashes with anything and counts as unique.
            if (fragment == null) return true;

            var id = GetFolderId(fragment);

            foreach (Shapes.Fragment thisFragment in fragments)
            {
                var thisId = GetFolderId(thisFragment);
                // A fragment is rejected if it overlaps any entry or carries the same folder id,
                // so the check fails on either clash.
                if (ScriptObjectNode.Overlaps(fragment, thisFragment)) return false;
                if (id == thisId) return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override Guid GetFolderId(Shapes.Fragment fragment)
        {
            var o = GetIdOrModel(fragment);
            var folder = o as ScriptFolder;
            if (folder != null) return folder.FolderId;

            // Anything that is not a ScriptFolder is cast straight to Guid; any other kind of
            // value makes this cast throw.
            return (Guid)o;
        }

        /// <summary>
        /// Gets the folder path from the root to the <paramref name="fragment"/>.
        /// </summary>
        /// <param name="fragment">The child node to build the path of.</param>
        public string GetFolderPath(Shapes.Fragment fragment)
        {
            ArrayList items = new ArrayList();
            var part = fragment.ParentNode;

            // The walk starts at the parent of the fragment, so the fragment's own name is not
            // part of the returned path.
            while (!part.IsRoot)
            {
                var folder = GetIdOrModel(part) as ScriptFolder;
                // Climbing stops at the first ancestor that is not a ScriptFolder, so the path
                // covers only the unbroken run of ScriptFolder ancestors.
                if (folder == null) break;

                items.Add(folder.Name);
                part = part.ParentNode;
            }

            var sb = new System.Text.StringBuilder();
            bool first = true;
            // Names were gathered from the innermost ancestor outward, so they are read back in
            // reverse to give a root-first path such as "a/b".
            for (var i = items.Count - 1; i >= 0; i--)
            {
                var item = items[i] as string;
                if (first) first = false;
                else sb.Append('/');
                sb.Append(item);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the node for a given path.
        /// </summary>
        /// <param name="path">The path to find the node of</param>
        /// <param name="create">Whether missing folders along <paramref name="path"/> are created.</param>
        /// <param name="passedRoot">The fragment of this folder to start searching the path under.</param>
        public Shapes.Fragment FindNode(string path, bool create = false, Shapes.Fragment passedRoot = null)
        {
            Shapes.Fragment ret;
            string[] parts;

            if (passedRoot == null)
            {
                passedRoot = Tree;
            }

            // An empty path resolves to the starting fragment itself, so callers never get null
            // for "" even when create is false.
            if (path.Length == 0) return passedRoot;

            // Split keeps empty segments, so "a//b" or a trailing slash looks for a folder whose
            // name is empty at that level.
            parts = path.Split('/');
            ret = passedRoot;

            for (var i = 0; i < parts.Length; i++)
            {
                string name;
                Shapes.Fragment next = null;

                name = parts[i];
                // Only direct children are searched, and only ScriptFolder models can match;
                // Guid-backed children are never matched by name.
                foreach (var child in ret.Children)
                {
                    var model = GetIdOrModel(child) as ScriptFolder;
                    // Names compare case-insensitively, so "Scripts" and "scripts" resolve to the
                    // same folder and a second one differing only in case is not created.
                    if (model != null && model.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        next = child;
                        break;
                    }
                }

                if (next == null)
                {
                    // Without create, a missing segment ends the walk with null, and nothing is
                    // added to the tree.
                    if (!create) return null;

                    // Each missing segment gets a new child of the current level, so a path with
                    // several missing levels creates the whole chain, e.g. "a/b/c" under an empty
                    // root adds three nested folders.
                    next = ret.AddChild();
                    SetModel(next, new ScriptFolder(Model, name));
                }
                ret = next;
            }

            return ret;
        }
    }
}
