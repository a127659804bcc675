/*
 * Tree node for a reference diagram object that also follows the package the reference points to.
 * UFIB resolves that package from ReferredPage, and djoz moves the change handler onto it. Each
 * package change then refreshes the tree through dFdO. The label adds the package's jnjj() text,
 * or a localized fallback when no package is resolved.
 */
using System;
using Quaratia.DocumentModel.Objects;
using qSS;

namespace DSh
{
	public class YSk : LSn
	{
		private uze.pzr referencedPackage;

		public YSk()
		{
			Lraj.eraw.uYtZJ6();
		}

		public ReferenceDiagramObject DjoC()
		{
			return (ReferenceDiagramObject)xFIJ();
		}

		public override void UFIB(FRF.sR1 value)
		{
			base.UFIB(value);
			djoz((MryA.pryg.op_Inequality((object)xFIJ(), (object)null)) ? ((uze.pzr)DjoC().ReferredPage.pFVH().UnOh(DjoC().ReferredPage.PackageId)) : null);
			// base.UFIB set Text before the package was resolved, so this call rebuilds the label
			// with the package part.
			zjoK();
		}

		private void OnReferencedPackageChanged(object a, EventArgs b)
		{
			GetTree().dFdO();
		}

		public override void Dispose()
		{
			base.Dispose();
			djoz(null);
		}

		public uze.pzr Mjot()
		{
			return referencedPackage;
		}

		public void djoz(uze.pzr value)
		{
			if (MryA.pryg.op_Inequality((object)referencedPackage, (object)null))
			{
				referencedPackage.nnjS(new EventHandler(OnReferencedPackageChanged));
			}

			referencedPackage = value;

			if (MryA.pryg.op_Inequality((object)referencedPackage, (object)null))
			{
				Mjot().BnjF(new EventHandler(OnReferencedPackageChanged));
			}
		}

		protected override string pFIK()
		{
			string text = xFIJ().Name.Trim();
			string result = ((!string.IsNullOrEmpty(text)) ? (text + fraD.xraI.qESJ(3272)) : "") + fraD.xraI.qESJ(53272) + ((MryA.pryg.op_Equality((object)Mjot(), (object)null)) ? DfF.nf1.i2JE(fraD.xraI.qESJ(67536)) : Mjot().jnjj()) + fraD.xraI.qESJ(22070);
			return result;
		}
	}
}
