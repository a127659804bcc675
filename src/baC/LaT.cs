/*
 * Binds a tree node to a reference diagram object and tracks the package of the page that object
 * refers to. Setting the object resolves that package and moves the change subscription to it, and
 * any package change asks the controller to refresh. The label is built from the trimmed object
 * name, a fixed infix, and the package name, or a fallback text when no package is found.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using czA;
using hVv;
using kaa;
using wxDc;
using YJv;

namespace baC {
	public class LaT : Pau {
		private DzH referredPackage;

		[SpecialName]
		public ReferenceDiagramObject itdR() {
			return (ReferenceDiagramObject) this.nC6p();
		}

		[SpecialName]
		public override void wC6C(oJ2 a) {
			base.wC6C(a);
			DzH package = null;
			if (this.nC6p() != null) {
				package = (DzH) this.itdR().ReferredPage.uCEn().Wm04(this.itdR().ReferredPage.PackageId);
			}
			// xtdi unhooks the old package before hooking the new one, so repeated calls keep at
			// most one handler attached.
			this.xtdi(package);
			// The base setter already set the text before the package was updated, so the text is
			// rebuilt here to show the new package name.
			this.Mt8L();
		}

		private void OnReferredPackageChanged(object a, EventArgs b) {
			this.GetController().QCRL();
		}

		public override void Dispose() {
			base.Dispose();
			this.xtdi(null);
		}

		[SpecialName]
		public DzH ftda() {
			return this.referredPackage;
		}

		[SpecialName]
		public void xtdi(DzH a) {
			if (this.referredPackage != null) {
				this.referredPackage.Jmhz(new EventHandler(this.OnReferredPackageChanged));
			}
			this.referredPackage = a;
			if (this.referredPackage != null) {
				this.ftda().AmhL(new EventHandler(this.OnReferredPackageChanged));
			}
		}

		protected override string XC6V() {
			string a = this.nC6p().Name.Trim();
			string prefix;
			// A name that is blank after trimming produces no prefix, so the label starts with the
			// infix.
			if (!string.IsNullOrEmpty(a)) {
				prefix = a + FxDB.bJku(3272);
			} else {
				prefix = "";
			}
			string infix = FxDB.bJku(53636);
			string packageName;
			if (this.ftda() == null) {
				packageName = VV2.DT1g(FxDB.bJku(67924));
			} else {
				packageName = this.ftda().rmhH();
			}
			return string.Concat(prefix, infix, packageName, FxDB.bJku(22070));
		}

		public LaT() {
			VxDz.txDm.oWct5B();
		}
	}
}
