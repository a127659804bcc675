/*
 * Builds a library from a directory tree on disk. LoadLibrary clears earlier state and calls EjXu
 * on the root, which walks each folder recursively, adds a group for a folder with matching files,
 * and maps each file to a new Guid and its full path. mFIf makes 50×50 previews on demand and
 * caches them unless the request is download-only; files with one extension share a single static
 * text preview built by the first instance. Collapsed state is stored in the shared
 * Gei.deX.DirectoryLibCollapsed map under the key cjXD().
 */
namespace xAN
{
	public class AAe : GAS.FAn
	{
		private static BrbP.Jrb4 textThumbnail;
		private int fileCount;
		public static readonly string[] rjXi;
		private readonly Caching.Lru.LruCache<System.Guid, BrbP.Jrb4> thumbnailCache;
		private readonly System.Collections.Generic.Dictionary<System.Guid, string> filePaths;
		public AAe(string filePath)
			: base(filePath, filePath)
		{
			Lraj.eraw.uYtZJ6();
			// Up to 500 previews are kept; a preview pushed out of the cache is disposed.
			thumbnailCache = new Caching.Lru.LruCache<System.Guid, BrbP.Jrb4>(500, null, true);
			filePaths = new System.Collections.Generic.Dictionary<System.Guid, string>();
			jjBO(false);
			MjBq(false);
			QjBj(true);
			// The text preview is static, so only the first instance builds it and later instances
			// return here.
			if (textThumbnail != null)
			{
				return;
			}
			xrnm.wrnp size;
			lrbk.FrbA textLayout;
			using (Disposal.DisposableAction gcScope = B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
			{
				size = new xrnm.wrnp(50.0, 50.0);
				textLayout = yrbn.Trbx.nn06(B7o.O78.oqyr(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, size, wordWrap: true);
				textLayout.rF5z(new Rendering.Stroke(XrKJ.WrKo.NnTn(), 1.0), new DrxM.prxs(5.0, 5.0, 40.0, 40.0));
				textLayout.FFQe(fraD.xraI.qESJ(79718), new orKY.DrKi(fraD.xraI.qESJ(79728), 9.0), new FrKM.ErKs(XrKJ.WrKo.NnTn()), new DrxM.prxs(0.0, 0.0, 50.0, 50.0), new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None));
				textThumbnail = yrbn.Trbx.Fn0s(B7o.O78.oqyr(), textLayout);
			}
		}
		public override mRL.NRt AFIa(GAx.QAb element)
		{
			return null;
		}
		public override BrbP.Jrb4 mFIf(System.Guid elementId, bool forDownloadOnly = false)
		{
			BrbP.Jrb4 result;
			try
			{
				// Download-only requests skip the cache for both reading and writing.
				if (!forDownloadOnly && thumbnailCache.ContainsKey(elementId))
				{
					result = thumbnailCache[elementId];
				}
				else
				{
					// An unknown id throws KeyNotFoundException, which the catch below turns into
					// a null result.
					string text = filePaths[elementId];
					// This extension is also the last entry of rjXi; such files get the shared
					// preview, which is never placed in the cache.
					if (Gfg.FileHelper.Extension(text).ToLower() == fraD.xraI.qESJ(2606) && !forDownloadOnly)
					{
						result = textThumbnail;
					}
					else
					{
						BrbP.Jrb4 image = B7o.O78.oqyr().JFW9(text, new xrnm.wrnp(50.0, 50.0));
						if (!forDownloadOnly)
						{
							thumbnailCache[elementId] = image;
						}
						result = image;
					}
				}
			}
			catch (System.Exception)
			{
				result = null;
			}
			return result;
		}
		public override bool eFI4(AnR.MnY group)
		{
			if (hUM.aUs.D2qK(group.Path))
			{
				return true;
			}
			BGc.IGt<string> collapsed;
			// A library with no entry in the shared map shows every group expanded.
			if (Gei.deX.DirectoryLibCollapsed.TryGetValue(cjXD(), out collapsed))
			{
				return !collapsed.Contains(group.Path);
			}
			return true;
		}
		public override bool XFI2(AnR.MnY group, bool expaned)
		{
			if (!sjBE.Contains(group))
			{
				return false;
			}
			BGc.IGt<string> collapsed;
			if (expaned)
			{
				// Expanding when no set exists changes nothing but still reports true.
				if (Gei.deX.DirectoryLibCollapsed.TryGetValue(cjXD(), out collapsed) && collapsed != null)
				{
					collapsed.Remove(group.Path);
				}
				return true;
			}
			// The set is created the first time a group of this library is collapsed.
			if (!Gei.deX.DirectoryLibCollapsed.TryGetValue(cjXD(), out collapsed))
			{
				collapsed = new BGc.IGt<string>();
				Gei.deX.DirectoryLibCollapsed[cjXD()] = collapsed;
			}
			collapsed.Add(group.Path);
			return true;
		}
		public override string NFIt(System.Guid elementId)
		{
			// Throws KeyNotFoundException for an id this library did not add.
			return filePaths[elementId];
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				thumbnailCache.Clear();
			}
		}
		public BrbP.Jrb4 SjX1(string name, int scale = 2)
		{
			return null;
		}
		public bool EjXu(string path)
		{
			// Trailing separators are trimmed so that the comparison with zjXH() below matches the
			// root folder.
			path = path.TrimEnd('\\', '/');
			System.Collections.Generic.IEnumerable<string> files = System.IO.Directory.EnumerateFiles(path);
			// A file matches when its lowercased extension, dot included, is one of rjXi.
			WGo.OGa<string> imageFiles = FHt.jHD.u2Et<string, string>(FHt.jHD.G2Em<string>(files, f => FHt.jHD.D21i<string>(rjXi, System.IO.Path.GetExtension(f)?.ToLower())), new kHp.VHP<string, string>(System.IO.Path.GetFileName));
			if (FHt.jHD.F2en<string>(imageFiles))
			{
				string folderName = GAS.FAn.JjXf(path);
				// The root folder gets an empty parent path in vjXK; subfolders pass their own
				// name.
				AnR.MnY group = new AnR.MnY(System.Guid.NewGuid(), folderName, vjXK((path == zjXH()) ? "" : folderName, Name), path)
				{
					ToolTip = path
				};
				sjBE.Add(group);
				foreach (string item in imageFiles)
				{
					// fileCount is reset only in LoadLibrary, so the limit of 10000 applies to the
					// whole tree; the group is already added, so it may keep only part of its
					// files.
					if (fileCount >= 10000)
					{
						return false;
					}
					fileCount = fileCount + 1;
					System.Guid id = System.Guid.NewGuid();
					sjXa(new GAx.QAb(id, System.IO.Path.GetFileName(item), group));
					filePaths.Add(id, item);
				}
			}
			foreach (string directory in System.IO.Directory.EnumerateDirectories(path))
			{
				try
				{
					// A false result from a subfolder stops the walk in every caller up to the
					// root.
					if (!EjXu(directory))
					{
						return false;
					}
				}
				catch (System.Exception)
				{
				}
			}
			return true;
		}
		public bool LoadLibrary()
		{
			try
			{
				// Everything is cleared first, so a reload does not duplicate groups, ids or
				// cached previews.
				filePaths.Clear();
				sjBE.Clear();
				thumbnailCache.Clear();
				Name = System.IO.Path.GetFileName(cjXD() ?? zjXH());
				// When D2qK holds for the last path segment, the full path is used as the name
				// instead.
				if (hUM.aUs.D2qK(Name))
				{
					Name = cjXD() ?? zjXH();
				}
				fileCount = 0;
				// EjXu's result is ignored, so reaching the file limit still reports success.
				EjXu(zjXH());
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
		public override b5T.p5v gFIG(System.Guid elementId)
		{
			// Passing download-only bypasses the cache and the shared text preview, so the image
			// comes from JFW9.
			BrbP.Jrb4 image = mFIf(elementId, forDownloadOnly: true);
			if (image == null)
			{
				return null;
			}
			b5T.p5v response = new b5T.p5v(isSingleResponse: false);
			response.mqu0(fraD.xraI.qESJ(79742), image);
			response.mqu0(fraD.xraI.qESJ(79806), filePaths[elementId]);
			return response;
		}
		static AAe()
		{
			Lraj.eraw.uYtZJ6();
			// Six extensions are listed, and the last is the one mFIf treats as text.
			rjXi = new string[] { fraD.xraI.qESJ(72166), fraD.xraI.qESJ(72222), fraD.xraI.qESJ(72234), fraD.xraI.qESJ(2594), fraD.xraI.qESJ(79818), fraD.xraI.qESJ(2606) };
		}
	}
}
