/*
 * Records whether to print everything or only chosen Guids; PrintAll neither clears nor reads the
 * ID list.
 */
using System;
using System.Collections.Generic;
using VxDz;

namespace PrintSelection
{
	public class SelectionConfig
	{
		private bool printAll;

		private readonly List<Guid> idsToPrint;

		public bool PrintAll
		{
			get
			{
				return printAll;
			}
			set
			{
				printAll = value;
			}
		}

		public IEnumerable<Guid> IdsToPrint
		{
			get
			{
				return idsToPrint;
			}
		}

		public SelectionConfig()
		{
			txDm.oWct5B();
			idsToPrint = new List<Guid>();
			PrintAll = true;
		}

		public void SetIdsToPrint(IEnumerable<Guid> ids)
		{
			// Replaces rather than appends and keeps duplicates; passing IdsToPrint itself leaves
			// the list empty.
			idsToPrint.Clear();
			idsToPrint.AddRange(ids);
		}
	}
}
