/*
 * Adds no members; construction just passes the ProjectDocument to the gxf base.
 */
using txn;
using VJc;

namespace cdC
{
	internal class zdT : gxf
	{
		public zdT(ProjectDocument instance)
			: base(instance)
		{
		}
	}
}
