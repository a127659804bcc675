/*
 * Wraps one tree-map node and reads node data through the owning tree map's uy9j lookup. Child
 * wrappers are built once, on first request, and share the same owner. The stored value is
 * classified by runtime type: tyIX counts as a folder, Guid as a package handle, and anything else
 * maps to -1.
 */
using System;
using System.Collections.Generic;
using Quaratia.Document;
using TreeMaps;
using byyy;
using cy9b;
using NyIZ;
using H17;
using txn;

namespace TreeMapNodes
{
    public class TreeMapNodeWrapper : i1k 
    {
        private readonly TreeMapWrapper treeMap;
        private List<TreeMapNodeWrapper> children;
        internal TreeMapNodeWrapper(NyyI node, TreeMapWrapper owner) : base(node)
        {
            treeMap = owner;
        }

        public IEnumerable<TreeMapNodeWrapper> GetChildren()
		{
			// Cached after the first call, so children added to the node later are not picked up.
			if (children == null)
			{
				children = new List<TreeMapNodeWrapper>();
				foreach (NyyI item in f1D<NyyI>().Children)
				{
					children.Add(new TreeMapNodeWrapper(item, treeMap));
				}
			}

			return children;
		}

        public RPTreeMapNodeType GetNodeType()
        {
			object value = GetNodeValue();
			if (value == null)
				return (RPTreeMapNodeType)(-1);
			if (value is tyIX)
				return RPTreeMapNodeType.Folder;
			if (value is System.Guid)
				return RPTreeMapNodeType.PackageHandle;
			return (RPTreeMapNodeType)(-1);
        }

        public object GetValue()
		{
            tyIX folder;
			object value = GetNodeValue();
			if (value == null)
				return value;
			if (value is System.Guid)
				return new PackageHandle((Guid)value);
			// Values that are neither Guid nor tyIX are returned unchanged; folders yield only
			// their Name.
			folder = value as tyIX;
			if (folder == null)
				return value;
			return folder.Name;
        }

        private object GetNodeValue()
		{
			NyyI node = this.f1D<NyyI>();
			return treeMap.f1D<uy9j>().dy9E(node);
		}
    }

}
