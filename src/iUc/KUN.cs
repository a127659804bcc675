/*
 * Wraps a context object, exposing its package id and a lazily filtered list of dynamic-panel page
 * ids.
 */
using System;
using System.Collections.Generic;
using Uy2;
using H17;
using uOlo;
using wORE;

namespace iUc
{
    public class KUN : H17.i1k
    {
        internal KUN(mOlh context) : base(context)
		{
		}

		public fUx.p1z eUV()
		{
			return new fUx.p1z(f1D<mOlh>().PackageId);
		}

		public string fUy()
		{
			return f1D<mOlh>().SOlJ();
		}

		public IEnumerable<fUx.p1z> wUU()
		{
			mOlh context = f1D<mOlh>();
			foreach (Guid guid in context.hOlv(true, false))
			{
				mOlh page = context.rFrX().gODS(guid);
				// Ids that resolve to no page are skipped, as are pages whose fOl5 value is not
				// DynamicPanel.
				if (page != null && page.fOl5().Equals("DynamicPanel"))
				{
					yield return new fUx.p1z(guid);
				}
			}
			yield break;
		}
    }
}
