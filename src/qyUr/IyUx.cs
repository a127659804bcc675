/*
 * A rule variable with type name "Widget" that holds an E1GY object and forwards some base calls
 * to it. sLCA loads a document from the owner's package by PackageId, builds the widget from it
 * with UyUc, then runs the base step. iL6m returns true when the widget's B1GQ does, and otherwise
 * asks the base; RL6h passes its flag to the widget before the base.
 */
using System;
using System.IO;
using B12G;
using EAkj;
using F1G3;
using fO0g;
using Jymw;
using oyUQ;
using qOZB;
using QOEi;
using RIxs;
using Packaging;
using WIxj;
namespace qyUr
{
	public partial class IyUx : gyUo
	{
		public IyUx(Guid ruleVarID, Guid ruleVarInstanceID)
			: base(ruleVarID, ruleVarInstanceID)
		{
		}

		public override string TypeName
		{
			get { return "Widget"; }
		}

		E1GY widget;
		public E1GY Widget
		{
			get { return widget; }
			set { widget = value; }
		}

		static iOZi LoadDocumentFromResource(Object templItem, Guid pkgGuid)
		{
			NOEb url = ((IymE)templItem).GyhJ();
			// A null stream gives a null result without calling Load, and the using block disposes
			// the stream once Load returns.
			using (Stream s = PackageUtilities.OpenPackageStream(url, pkgGuid, Guid.Empty, "dHJlZS5odG1s"))
				return s == null ? null : (iOZi)YO0r.Load(s, 96d, false);
		}

		static iOZi LoadDocument(Object templItem, Guid pkgGuid)
		{
			using (Stream s = ((VIxF)templItem).gLD9(NOEb.rOEG(pkgGuid, Guid.Empty, "dHJlZS5odG1s")))
				return s == null ? null : (iOZi)YO0r.Load(s, 96d, false);
		}

		public override void sLCA()
		{
			// Widget is set before the base call, so anything base.sLCA reaches already sees it.
			Widget = UyUc(LoadDocument(lOR4().Owner, PackageId), LORJ(), true);
			base.sLCA();
		}

		public static xAkT LoadTemplateFromBin(Object templItem, Guid pkgGuid)
		{
			// The stream key is the package id as 32 hex digits without hyphens, followed by
			// "Widget".
			using (Stream s = ((HIxT)templItem).gLD9(new string[] { pkgGuid.ToString("N"), "Widget" }))
				return s == null ? null : C123.D1px().zFNC(s, false, true);
		}

		public static xAkT LoadTemplateFromRes(Object resItem, Guid resGuid)
		{
			NOEb url = ((IymE)resItem).GyhJ();
			using (Stream s = PackageUtilities.OpenPackageStream(url, resGuid, Guid.Empty, "Widget"))
				return s == null ? null : C123.D1px().zFNC(s, false, true);
		}

		protected override void yLCi()
		{
			base.yLCi();
		}

		public override bool iL6m()
		{
			// A null widget, as before sLCA runs, skips to the base result.
			if (Widget != null)
			{
				if (Widget.B1GQ())
					return true;
			}
			return base.iL6m();
		}

		public override void RL6h(bool b)
		{
			if (Widget != null)
				Widget.N1Gf(b);
			base.RL6h(b);
		}
	}
}
