/*
 * Event arguments that carry the tree map nodes taken from the source at construction, plus a
 * Cancel flag that handlers can set.
 */
using System;
using System.Collections.Generic;
using iFk;
using Wgh;

namespace tEg
{
    
    public class XEU : EventArgs
	{

		readonly IEnumerable<TreeMapNode> items;

		
		bool cancel;

		public XEU(IEnumerable<TreeMapNode> source)
		{
			items = source.ITqD<TreeMapNode>();
		}

        public IEnumerable<TreeMapNode> SvT2()
        {
            return items;
        }
        public bool Cancel
		{
			get
			{
				return cancel;
			}
			set
			{
				cancel = value;
			}
		}
	}
}
