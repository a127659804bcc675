/*
 * Manages the packages behind a design document's pages and the document's lifecycle. Packages
 * come from the store zTF or are loaded through QLna().Lyhs, and their ReferenceDiagramObject
 * items are then resolved against zTF. When a package is swapped out, the packages freed by that
 * event are either held in jT9 or disposed. The code also creates standard or widget-library
 * documents, builds the window title, clears ids from wTH and KTT, and raises the gjg handlers
 * between editor calls.
 */
#pragma warning disable IDE1006
namespace qsM
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Threading;

	public abstract partial class MsA : rVnT.aVnH
	{
		/// <summary>
		/// Only when the platform check passes and aTs is not empty, logs one line per entry (key
		/// name, key's fOl5 value, entry value) together with the count, thread id, file name and
		/// stack trace. It then passes the keys of aTs through RV7y with cc.clm.cmm and calls Ssp
		/// once for each resulting group.
		/// </summary>
		public void pLeV()
		{
			if (global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.Information.oLJQ()) && !eVaz.mVap.IsEmpty(this.aTs))
			{
				string text = "";
				var e = this.aTs.GetEnumerator();
				try
				{
					while (e.MoveNext())
					{
						var entry = e.Current;
						text = text + lLQ0.ELQe.ULf1(12782) + entry.Key.Name + lLQ0.ELQe.ULf1(12722) + entry.Key.zOal().fOl5() + lLQ0.ELQe.ULf1(2700) + entry.Value + lLQ0.ELQe.ULf1(12774);
					}
				}
				finally
				{
					e.Dispose();
				}
				global::Logging.Logger.PVzq(string.Format(lLQ0.ELQe.ULf1(12812), this.aTs.Count, Thread.CurrentThread.ManagedThreadId, this.QLna().FileName, Environment.StackTrace, text));
			}
			List<sVPy.lVPc<cOam.GOad, cOam.GOad>> groups = eVaz.mVap.lVD1<sVPy.lVPc<cOam.GOad, cOam.GOad>>(eVaz.mVap.RV7y<cOam.GOad, cOam.GOad>(this.aTs.Keys, new LVaf.gVah<cOam.GOad, cOam.GOad>(cc.clm.cmm)));
			foreach (var group in groups)
			{
				this.Ssp(group.Group);
			}
		}
		private void lsz(cOam.GOad package)
		{
			zTF.TOKl(package.kFra(), package.SubPackageId, package);
		}
		/// <summary>
		/// Gets the page's package from zTF, loading it through Lyhs if the store has none, and
		/// returns null if it still cannot be found. The package of fLer().FORD() is returned as
		/// is. Any other package is cast to oyUQ.gyUo, which throws if it is another type, and its
		/// references are resolved by T9r.
		/// </summary>
		private cOam.GOad t9x(uOlo.mOlh page, HO7S.oO7Z context)
		{
			cOam.GOad package = zTF.tOKR(page.PackageId, default(Guid), true);
			if (package == null)
			{
				// The one-slot array is handed to mOKD before it is filled. loaded[0] is set
				// inside the using block, so the load finishes before that scope is disposed.
				cOam.GOad[] loaded = new cOam.GOad[1];
				using (zTF.mOKD(page.PackageId, Guid.Empty, loaded))
				{
					loaded[0] = QLna().Lyhs(page.PackageId, true, zTF, Guid.Empty, null);
					package = loaded[0];
				}
				if (package == null)
				{
					return null;
				}
			}
			if (this.fLer() != null)
			{
				if (package.PackageId == this.fLer().FORD().PackageId)
				{
					return package;
				}
			}
			oyUQ.gyUo diagramPackage = (oyUQ.gyUo)package;
			this.T9r(diagramPackage);
			return package;
		}
		/// <summary>
		/// Binds every ReferenceDiagramObject that XICY returns from the package's diagram to the
		/// same store zTF.
		/// </summary>
		private void T9r(oyUQ.gyUo package)
		{
			foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference in package.Diagram.XICY<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(true, false, true))
			{
				reference.iy60(zTF);
			}
		}
		/// <summary>
		/// Returns at once if the event carries no package. Otherwise it clears that package's id
		/// from wTH and KTT and collects the mapped mOKw entries plus the package itself. If any
		/// key of aTs matches closure.cmt, the list is stored in jT9 under the package. If none
		/// matches, every package in the list is disposed now.
		/// </summary>
		private void u9g(object sender, KOKY.IOKB args)
		{
			ce closure = new ce();
			closure.pkgObj = args.tOKG().qOKf();
			if (closure.pkgObj == null)
			{
				return;
			}
			this.A9A(closure.pkgObj.PackageId);
			IEnumerable<jOKQ.HOKo> entries = eVaz.mVap.pV6n<Guid, jOKQ.HOKo>(args.mOKw());
			List<cOam.GOad> packages = eVaz.mVap.lVD1<cOam.GOad>(eVaz.mVap.Select<jOKQ.HOKo, cOam.GOad>(entries, new LVaf.gVah<jOKQ.HOKo, cOam.GOad>(cc.clm.cmn)));
			packages.Add(args.tOKG().qOKf());
			if (eVaz.mVap.AV7e<cOam.GOad>(eVaz.mVap.lVD1<cOam.GOad>(this.aTs.Keys), new LVaf.gVah<cOam.GOad, bool>(closure.cmt)))
			{
				jT9[closure.pkgObj] = packages;
				return;
			}
			B9N(packages);
		}
		private static void B9N(IEnumerable<cOam.GOad> packages)
		{
			var e = packages.GetEnumerator();
			try
			{
				while (e.MoveNext())
				{
					e.Current.Dispose();
				}
			}
			finally
			{
				if (e != null)
				{
					e.Dispose();
				}
			}
		}
		/// <summary>
		/// Loads the referenced package with the reference's AOKT value and the owner. It returns
		/// null if the load gives nothing and throws if the package has no Diagram. Otherwise it
		/// resolves the package's references before returning it.
		/// </summary>
		private cOam.GOad C9c(JOKs.nOKF reference, cOam.GOad owner)
		{
			uOlo.mOlh page = this.hLn7().gODS(reference.Key);
			if (page != null)
			{
				page.fOl5();
			}
			else if (owner != null)
			{
				_ = owner.TypeName;
			}
			oyUQ.gyUo package = (oyUQ.gyUo)this.QLna().Lyhs(reference.Key, true, this.zTF, reference.AOKT(), owner);
			if (package == null)
			{
				return null;
			}
			if (package.Diagram == null)
			{
				throw new Exception(lLQ0.ELQe.ULf1(12992));
			}
			this.T9r(package);
			return package;
		}
		private bAqV.FAqc J9V(JOKs.nOKF reference)
		{
			return QLna().ByhA(reference.Key, reference.AOKT(), GLnl());
		}
		/// <summary>
		/// Runs lHf between esH and EsT, both given EventArgs.Empty.
		/// </summary>
		public void SLeI(wORE.RORG item)
		{
			this.esH(EventArgs.Empty);
			this.lHf(item);
			EsT(EventArgs.Empty);
		}
		/// <summary>
		/// Turns the point into a zero-size rectangle at the rounded position. Halves round away
		/// from zero, so (2.5, 3.4) becomes (3, 3).
		/// </summary>
		public void ShowContextMenu(global::Menus.MenuItem owner, global::Quaratia.Geometry.Vector2D location)
		{
			k9I(owner, new global::Geometry.Rect(location.Round(0, MidpointRounding.AwayFromZero), global::Geometry.Size2D.Zero));
		}
		public void k9I(global::Menus.MenuItem owner, global::Geometry.Rect position)
		{
			dTb.ShowContextMenu(owner, position);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool VLe1()
		{
			return dTb.VLe1();
		}
		/// <summary>
		/// Does nothing if a file already exists at MLnR. Otherwise it builds a new widget library
		/// and removes every page whose fOl5 value matches the given string, except the first
		/// sitemap page. That first page is renamed instead. The library is then saved to MLnR,
		/// after which Xyhx and Dispose are called.
		/// </summary>
		private void Y9y()
		{
			if (File.Exists(this.MLnR()))
			{
				return;
			}
			Jymw.IymE library = new Jymw.IymE();
			dIDy.DesignDocument.CreateNewDocument(library, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, null);
			dIDy.DesignDocument document = library.gyor();
			byyy.NyyI firstNode = eVaz.mVap.WV7Y<byyy.NyyI>(document.Sitemap.Tree.Children);
			// With no sitemap children the id is Guid.Empty, so no matching page is kept.
			Guid firstPageId = firstNode != null ? document.Sitemap.EL6G(firstNode) : Guid.Empty;
			foreach (uOlo.mOlh page in eVaz.mVap.lVD1<uOlo.mOlh>(document.GetPackageInfos()))
			{
				if (page.fOl5() != lLQ0.ELQe.ULf1(12554))
				{
					continue;
				}
				if (page.PackageId != firstPageId)
				{
					document.WODl(page.PackageId);
					byyy.NyyI node = document.Sitemap.Dy9m(page.PackageId);
					document.Sitemap.dy90(node);
				}
				else
				{
					page.QOl2(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(13062)));
				}
			}
			string message;
			library.vymz(this.MLnR(), out message);
			library.Xyhx();
			library.Dispose();
		}
		/// <summary>
		/// Clears the image caches before switching documents. A widget library is created on disk
		/// if needed and loaded read-write. Otherwise team state is closed, the document is rebuilt
		/// as Standard, and it gets a new file name and a localized name.
		/// </summary>
		public virtual void yLeU(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, bool showStartup = false)
		{
			SOWk.CacheableImageSource.ClearAllCaches();
			if (type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				Y9y();
				string message;
				this.QLna().Load(this.MLnR(), out message, true, Quaratia.IO.AccessMode.ReadWrite);
			}
			else
			{
				var team = this.QLna().Team;
				if (team != null)
				{
					team.K10U(false);
				}
				this.QLna().Xyhx();
				dIDy.DesignDocument.CreateNewDocument(this.QLna(), Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, null);
				this.QLna().FileName = this.qHY();
				this.QLna().gyor().Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(8550));
			}
			this.QLna().gyor().ReloadMastersAndPrototypes();
			this.QLna().zyoT(true);
			r91();
			QLna().fym6();
			if (type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard || type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				// Children[0] requires the sitemap to have at least one node; navigation opens
				// that first page.
				var firstNode = QLna().gyor().Sitemap.Tree.Children[0];
				Guid pageId = (Guid)QLna().gyor().Sitemap.dy9E(firstNode);
				base.nLec(pageId, default(Guid), false);
			}
			if (showStartup)
			{
				x3P.P36.wEj(this);
			}
		}
		/// <summary>
		/// Returns early when there is no document or no file name. Otherwise it names the document
		/// from VyoL and builds the window title from the display name, version details and AAT0. A
		/// localized suffix is added when the file exists and w1pk accepts it, and the process id
		/// is appended when Switch15 is set.
		/// </summary>
		private void r91()
		{
			if (this.QLna() == null || this.QLna().gyor() == null || EVXj.StringExtensions.IsNullOrEmpty(QLna().FileName))
			{
				return;
			}
			string name = this.QLna().VyoL();
			this.QLna().gyor().Name = name;
			string details = Quaratia.Platform.Configuration.Configurations.AppendVersion(true, true);
			if (EVXj.StringExtensions.IsNotNullOrEmpty(null))
			{
				details = details + lLQ0.ELQe.ULf1(13082);
			}
			var file = new FileInfo(this.QLna().FileName);
			string displayName = name;
			if (file.Exists && l1pl.H1pK.w1pk(file))
			{
				displayName = name + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(13120));
			}
			string title = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(13092), new object[] { displayName, details, AATQ.QATo.AAT0() });
			if (DebugTools.DebugSettings.Switch15)
			{
				title = title + string.Format(lLQ0.ELQe.ULf1(13148), Process.GetCurrentProcess().Id);
			}
			((AppUI.IAppWindow)this.KLnS()).Text = title;
		}
		/// <summary>
		/// double.MinValue is written when either license check passes; otherwise the window gets
		/// the LAjY value.
		/// </summary>
		private void y9U()
		{
			if (AATQ.QATo.mAj8() || AATQ.QATo.GAjQ())
			{
				((AppUI.IAppWindow)this.KLnS()).TrialDays = double.MinValue;
			}
			else
			{
				((AppUI.IAppWindow)this.KLnS()).TrialDays = AATQ.QATo.LAjY();
			}
		}
		private void g9O()
		{
			// The ids are copied into a List first, because A9A removes from the same two
			// collections being read.
			eVaz.mVap.lVD1<Guid>(eVaz.mVap.IV74<Guid>(this.wTH.OV8r(), this.KTT.OV8r())).ForEach(new Action<Guid>(this.A9A));
		}
		public void tLeO(aVnB.TVni item)
		{
			this.A9A(item.kLe4());
			v9w();
		}
		public void qLeA(IEnumerable<Guid> ids)
		{
			var e = ids.GetEnumerator();
			try
			{
				while (e.MoveNext())
				{
					var id = e.Current;
					this.A9A(id);
				}
			}
			finally
			{
				if (e != null)
				{
					e.Dispose();
				}
			}
		}
		/// <summary>
		/// Removes the id from wTH and then from KTT.
		/// </summary>
		private void A9A(Guid id)
		{
			this.wTH.Remove(id);
			this.W9M(id);
		}
		private void W9M(Guid id)
		{
			this.KTT.Remove(id);
		}
		/// <summary>
		/// Calls nL5j on every item in the entry's list.
		/// </summary>
		private static void G9q(object sender, pV4t.KV4G<Guid, List<R1w1.D1wy>> entry)
		{
			foreach (var item in entry.Value)
			{
				item.nL5j();
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void aLeM(EventHandler handler)
		{
			this.gjg.Add(handler, true);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void jLeq(EventHandler handler)
		{
			this.gjg.Remove(handler);
		}
		/// <summary>
		/// The gjg handlers run between Editor.bcOJ and Editor.EcAM; if a handler throws, EcAM is
		/// not reached.
		/// </summary>
		public void U9L()
		{
			Editor.bcOJ();
			this.gjg.vIyi(this, EventArgs.Empty);
			Editor.EcAM();
		}
		/// <summary>
		/// Returns true whenever ValidateEditProvider is set; otherwise the result comes from fLes.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public bool hLeL()
		{
			if (this.ValidateEditProvider)
			{
				return true;
			}
			return this.fLes();
		}
	}
}
#pragma warning restore IDE1006
