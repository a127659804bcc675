/*
 * Wraps a tree-map node model together with the context used to resolve it. Its child nodes are
 * exposed as wrappers that share the parent's context. The object the context looks up for the
 * node is classified as a folder, a package id or something unknown, and can be returned in a form
 * callers can use.
 */
using System;
using System.Collections.Generic;
using Quaratia.Document;
using wdx;
using iFk;
using txn;
using TreeMapNodeModel = global::iFk.TreeMapNode;
using IFolder = global::CF1.MF5;
using IDocNodeLookup = global::wYP.wYl;
using IDocContext = global::txn.gxf;
using wYP;
using CF1;

namespace cdR
{
    public partial class RPTreeMapNode : gxf
    {
        private readonly IDocContext _context;
        /// <summary>
        /// Null until Kids is first read; then it holds one wrapper per model child, built once and
        /// reused, so children added to the model afterwards do not appear.
        /// </summary>
        private List<RPTreeMapNode> _children;

        internal RPTreeMapNode(TreeMapNodeModel model, IDocContext context) : base(model)
        {
            _context = context;
        }

        public IEnumerable<RPTreeMapNode> Kids
        {
            get
            {
                if (_children == null)
                {
                    _children = new List<RPTreeMapNode>();
                    foreach (var kide in q0F<TreeMapNodeModel>().Children)
                    {
                        _children.Add(new RPTreeMapNode(kide, _context));
                    }
                }
                return _children;
            }
        }

        public RPTreeMapNodeType NodeType
        {
            get
            {
                // ModelObject runs the context lookup anew on every read, so it is read once here
                // to keep both tests on the same object.
                var modelObject = ModelObject;
                var folder = modelObject as IFolder;
                if (folder != null)
                {
                    return RPTreeMapNodeType.Folder;
                }
                if (modelObject is Guid)
                {
                    return RPTreeMapNodeType.PackageHandle;
                }
                return RPTreeMapNodeType.Unknown;
            }
        }

        public object NodeObject
        {
            get
            {
                var modelObject = ModelObject;
                // A boxed Guid stands for a package and becomes a new PackageHandle on each read,
                // while a folder yields only its name.
                var id = modelObject as Guid?;
                if (id != null) 
                {
                    return new PackageHandle(id.Value);
                }
                var folder = modelObject as IFolder;
                if (folder != null)
                {
                    return folder.Name;
                }
                return modelObject;
            }
        }

        private object ModelObject
        {
            get
            {
                return _context.q0F<IDocNodeLookup>().J01S(q0F<TreeMapNodeModel>());
            }
        }
    }
}
