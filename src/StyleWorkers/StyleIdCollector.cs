/*
 * Collects the style property keys of a file model's page packages into StyleIds. Packages are
 * filtered by type against two lookup values. The collection is cleared, then each package is
 * loaded, its keys are added when it is a page, and it is disposed.
 */
using System;
using System.Collections.Generic;
using AIVB;
using B12G;
using eVaz;
using Jymw;
using oyUQ;
using Rr2y;
using uOlo;
using zVPW;

namespace StyleWorkers
{
	/// <summary>
	/// Collects the style properties used per page.
	/// </summary>
	public class StyleIdCollector : or2I
	{
		private readonly IymE fileModel;

		private double progressStep;

		private readonly PVPe<Guid> styleIds;

		public PVPe<Guid> StyleIds
		{
			get
			{
				return styleIds;
			}
		}

		private void AdvanceProgress()
		{
			mr2k(hr22() + progressStep);
		}

		protected override void WLuP()
		{
			List<mOlh> list = mVap.lVD1<mOlh>(mVap.CVkx<mOlh>(fileModel.gyor().GetPackageInfos(),
				p => p.fOl5() == lLQ0.ELQe.ULf1(2338) || p.fOl5() == lLQ0.ELQe.ULf1(12554)));
			// With no matching packages, the double division yields infinity instead of throwing.
			progressStep = 100d / list.Count;
			StyleIds.Clear();
			foreach (mOlh item in list)
			{
				AdvanceProgress();
				vr27(sIVi.CIVm(lLQ0.ELQe.ULf1(74264), new object[] { item.SOlJ() }));
				C123.O127().TLu8();
				gyUo page = fileModel.jyh9(item.PackageId, item.fOl5()) as gyUo;
				if (page != null)
				{
					StyleIds.Add(page.StyleCache.Props.Keys);
					page.Dispose();
				}
			}
		}
	}
}
