/*
 * Wraps a uy9j tree map. On the first call it builds a cached list of wrappers for the children of
 * its Tree, each with this wrapper as owner.
 */
using System.Collections.Generic;
using cy9b;
using TreeMapNodes;
using H17;

namespace TreeMaps
{
    public class TreeMapWrapper : i1k
    {
        /// <summary>
        /// Null until GetRootNodes first runs; after that, every call returns the same list object.
        /// </summary>
        private List<TreeMapNodeWrapper> rootNodes;

        internal TreeMapWrapper(uy9j treeMap) : base(treeMap) { }

        public IEnumerable<TreeMapNodeWrapper> GetRootNodes()
		{
			if (rootNodes == null)
			{
				rootNodes = new List<TreeMapNodeWrapper>();
				foreach (byyy.NyyI item in f1D<uy9j>().Tree.Children)
				{
					rootNodes.Add(new TreeMapNodeWrapper(item, this));
				}
			}

			return rootNodes;
		}
    }
}
