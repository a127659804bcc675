using System;
using System.Collections.Generic;
using iFk;
using Wgh;

namespace tEg
{
    
    /// <summary>
    /// Event payload that lists items and lets a handler cancel the action.
    /// </summary>
    public class XEU : EventArgs
	{

		readonly IEnumerable<KFN> items;

		
		bool cancel;

		public XEU(IEnumerable<KFN> source)
		{
			// Items are taken once at construction, so later changes to the source are not seen.
			items = source.ITqD<KFN>();
		}

        public IEnumerable<KFN> SvT2()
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
