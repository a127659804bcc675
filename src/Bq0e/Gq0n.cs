/*
 * Generates page prototypes into a temporary directory owned by this instance and answers preview
 * requests about pages, preview URLs and sharing. The main method, cFIt, first saves any open page
 * or master that belongs to the requested page. It then compares modification times against a
 * refreshed file and returns early when nothing changed. Otherwise it resolves a generator
 * configuration and runs generation under a lock. FFIm, jFIQ and SendDataObject do not run their
 * work directly; each wraps it in a delegate passed to gLpN. eFId deletes the temporary directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Quaratia.Platform;
using dLvA;
using lLQ0;
using Microsoft.AspNetCore.Http;
using rq0v;

#pragma warning disable 1591

namespace Bq0e
{
	internal class Gq0n : Jq0f
	{
		private readonly rVnT.aVnH app;
		private readonly object syncRoot;
		private readonly Random random;
		private readonly string tempDirectory;
		/// <summary>
		/// Starts one day before construction, so the check in cFIt that this is not later than the
		/// refresh file's write time passes for any file written since then.
		/// </summary>
		private DateTime lastRefreshTime;

		#region constructor

		public Gq0n(rVnT.aVnH a)
		{
			DLvO.MTTr();
			syncRoot = new object();
			random = new Random();
			lastRefreshTime = DateTime.Now.AddDays(-1.0);
			app = a;
			// Appends a random suffix from 1 to 99998 to the base path until the name is unused,
			// giving for example base + "4217". The directory itself is not created here.
			do
			{
				string text = Path.Combine(B12G.C123.n12P().hL5v(), ELQe.ULf1(70090));
				int num = random.Next(1, 99999);
				tempDirectory = text + num.ToString();
			}
			while (Directory.Exists(tempDirectory));
		}
		#endregion

		#region public methods

		/// <summary>
		/// Generate the prototype for a page into the temporary directory.
		/// </summary>
		/// <param name="pageId">Page key.</param>
		/// <param name="refreshPath">Path to refreshed file.</param>
		public string cFIt(Guid pageId, string refreshPath = null)
		{
			// Guid.Empty stands for "no current view", and the page and master checks below rely
			// on it.
			Guid currentPageId = app.fLer() != null ? app.fLer().kFra() : Guid.Empty;
			uOlo.mOlh currentPage = app.hLn7().gODS(currentPageId);
			bool currentIsPage = currentPage != null && currentPage.fOl5() == ELQe.ULf1(12554);
			bool currentIsMaster = currentPage != null && currentPage.fOl5() == ELQe.ULf1(2338);

			if (pageId != Guid.Empty)
			{
				// Saves the page being edited so its pending edits are part of the generated
				// output.
				if (currentPageId != Guid.Empty && currentIsPage && currentPageId == pageId)
				{
					app.CommitOuterObject(true);
				}

				// MinValue marks "no refresh file", which disables the early-return check below.
				DateTime writeTime = DateTime.MinValue;
				if (refreshPath != null && File.Exists(refreshPath))
				{
					writeTime = File.GetLastWriteTime(refreshPath);
				}

				bool masterOpen = currentPageId != Guid.Empty && currentIsMaster;
				if (masterOpen || writeTime != DateTime.MinValue)
				{
					zVPW.PVPe<Guid> pageIds = app.QLna().gyor().gODS(pageId).eOln(true, true);
					// An open master is saved only when it appears among the ids related to the
					// requested page.
					if (masterOpen && pageIds.Contains(currentPageId))
					{
						app.CommitOuterObject(true);
					}

					if (writeTime != DateTime.MinValue)
					{
						// Takes the latest modification time across the related ids plus the page
						// itself. Enumerable.Max yields null when every selector result is null.
						DateTime? lastModified = Enumerable.Max(Enumerable.Union(pageIds, new zVPW.PVPe<Guid> { pageId }), GetLastModified);
						// Returns the existing output when the debug switch is off and nothing
						// changed after the file was written. For example, a file written at 10:05
						// with the latest change at 10:00 returns early; a change at 10:07
						// regenerates.
						if (!DebugTools.DebugSettings.Switch11
							&& (!lastModified.HasValue || lastModified.Value <= writeTime)
							&& lastRefreshTime <= writeTime)
						{
							return tempDirectory;
						}
					}
				}
			}

			qyUr.IyUx pageView = null;
			if (pageId != Guid.Empty)
			{
				using (app.hLn7().nODv(null))
				{
					pageView = app.QLna().jyh9(pageId, ELQe.ULf1(12554)) as qyUr.IyUx;
				}
				// When no view is found for the id, a new view is built and pointed at the page.
				if (pageView == null)
				{
					pageView = new qyUr.IyUx((uODH.DOD9)app.QLna().gyor(), (eOKA.DOKO)null);
					pageView.sOan(pageId);
				}
			}

			D1Fz.b1Fp generator = (D1Fz.b1Fp)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(app, app.DocumentSettings.WytV());
			// Falls back to the sitemap package id and stores it in the settings. The method
			// throws only when that also yields no generator.
			if (generator == null)
			{
				app.DocumentSettings.SytI(app.hLn7().GetSitemapPackageId());
				generator = (D1Fz.b1Fp)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(app, app.hLn7().GetSitemapPackageId());
				if (generator == null)
				{
					throw new Exception(ELQe.ULf1(70444));
				}
			}

			generator.F1sM(tempDirectory);
			generator.R1FC(generator.rFrX().Name);
			generator.j190(true);

			// Serialises generation on this instance. The mode set through fL2m is put back to
			// Default after either generation call.
			lock (syncRoot)
			{
				B12G.C123.O127().fL2m(BMwZ.mMwX.eMwk());
				if (pageView == null)
				{
					cIjK.mIju.zIjp(generator, app.QLna());
				}
				else
				{
					cIjK.mIju.UIbx(generator, app.QLna(), pageView, false, xAlv.xAlf.qAln, dMc0.pMce.kMcW);
				}
				B12G.C123.O127().fL2m(BMwZ.mMwX.Default);
			}
			return tempDirectory;
		}

		/// <summary>
		/// Determine if the specified page exists.
		/// </summary>
		/// <param name="pageName">Page name.</param>
		/// <returns>True if page exists.</returns>
		public bool wFIv(string pageName)
		{
			return cIjK.mIju.yIbd(app.QLna().gyor(), true).ContainsKey(pageName);
		}

		/// <summary>
		/// Regenerate the named page on the application thread.
		/// </summary>
		/// <param name="pageName">Page name.</param>
		/// <param name="filePath">Path to refreshed file.</param>
		public Task FFIm(string pageName, string filePath)
		{
			// Unknown names do nothing. The returned task is already complete and does not wait
			// for the queued regeneration.
			VVJB.cVJj<string, Guid> pageIds = cIjK.mIju.yIbd(app.QLna().gyor(), true);
			if (pageIds.ContainsKey(pageName))
			{
				Guid pageId = pageIds[pageName];
				B12G.C123.O127().gLpN(new rVaK.dVau(() => cFIt(pageId, filePath)), true);
			}
			return Task.CompletedTask;
		}

		public void eFId()
		{
			FileHelpers.FileUtils.DeleteDirectory(tempDirectory);
		}

		/// <summary>
		/// Build the preview URL of the current page.
		/// </summary>
		/// <param name="baseUri">Base address of the preview.</param>
		public string pFIh(Uri baseUri)
		{
			Guid currentPageId = Guid.Empty;
			if (app.fLer() != null)
			{
				// Uses the current view directly when it has the expected type, otherwise the view
				// returned by FORD.
				cOam.GOad currentView = app.fLer() as cOam.GOad;
				if (currentView == null)
				{
					currentView = app.fLer().FORD();
				}
				currentPageId = currentView.kFra();
			}

			uOlo.mOlh currentPage = app.hLn7().gODS(currentPageId);
			Guid pageId;
			if (currentPage != null && currentPage.fOl5() == ELQe.ULf1(12554))
			{
				pageId = currentPageId;
			}
			else
			{
				// When the current item is not a page, the first sitemap entry is used.
				// FirstOrDefault gives Guid.Empty for an empty sitemap.
				pageId = app.hLn7().Sitemap.Gy9A().FirstOrDefault();
			}

			string pageUrl = cIjK.mIju.LIbt(app.QLna().gyor(), pageId);
			QueryString queryString = default(QueryString);
			// Name and URL parameters are added only when a URL was resolved for the page.
			if (pageUrl != null)
			{
				string pageName = app.hLn7().gODS(pageId).SOl6();
				queryString = queryString.Add(ELQe.ULf1(52506), pageName);
				queryString = queryString.Add(ELQe.ULf1(276946), pageUrl);
			}

			PrototypeViewOptions prototypeViewOptions = yUsD.YUs7.HUHG();
			if (prototypeViewOptions == PrototypeViewOptions.PagesOpen)
			{
				queryString = queryString.Add(ELQe.ULf1(291470), ELQe.ULf1(117882));
			}
			else if (prototypeViewOptions == PrototypeViewOptions.PlayerMinimized)
			{
				queryString = queryString.Add(ELQe.ULf1(553918), ELQe.ULf1(117882));
			}

			// The query goes into the fragment without its leading '?', giving for example
			// "#a=b&c=d".
			UriBuilder builder = new UriBuilder(baseUri)
			{
				Path = ELQe.ULf1(70114),
				Fragment = queryString.ToUriComponent().TrimStart('?')
			};
			return builder.ToString();
		}

		public void jFIQ()
		{
			B12G.C123.O127().gLpN(new rVaK.dVau(ShowShareTab), true);
		}

		public void mFIo(string value)
		{
			try
			{
				SendDataObject(value);
			}
			catch (Exception exception)
			{
				// Logs the exception and rethrows it with its original stack.
				global::Logging.Logger.zVzF(ELQe.ULf1(71782) + exception);
				throw;
			}
		}

		public string PFIf()
		{
			return app.QLna().VyoL();
		}

		#endregion

		#region private methods

		private static void SendDataObject(object value)
		{
			// Stores the value under a single key, then passes a delegate that hands the object to
			// OLJ5 to gLpN.
			G1Ch.m1Cm dataObject = new G1Ch.m1Cm(false);
			dataObject.Q1CZ(ELQe.ULf1(71892), value);
			B12G.C123.O127().gLpN(new rVaK.dVau(() => B12G.C123.O127().uL2e().OLJ5(dataObject)), true);
		}

		private DateTime? GetLastModified(Guid pageId)
		{
			return app.QLna().GyhM(pageId);
		}

		private void ShowShareTab()
		{
			((AppUI.IAppWindow)app.KLnS()).BringToFront();
			app.qLnu().ValdeRo.Info.Value = true;
		}

		#endregion
	}
}
