/*
 * Presents the sitemap of a loaded document as a library of pages. LoadLibrary stores the
 * document, names it, and walks the sitemap tree, adding a group and an element for each page it
 * reaches. Preview images, names and detailed responses are produced from the stored document by
 * K95.f9F and cgi.ygX. Whether a group is expanded is kept in the document's
 * LibraryCollapsedCategories setting and saved on each change. Most members read the document
 * field, so LoadLibrary must run before them.
 */
namespace uAV
{
	public class uAK : GAS.FAn, RrbM.drbs
	{
		private gD8.eDa document;
		public override BrbP.Jrb4 mFIf(System.Guid elementId, bool forDownloadOnly = false)
		{
			return K95.f9F.wgRg(document, elementId, this, false);
		}
		public BrbP.Jrb4 GetHiDpiImage(string elementId, int scale = 2)
		{
			// The string id is parsed with the Guid constructor, so a malformed id throws a
			// FormatException; scale is not passed on.
			return K95.f9F.qgRn(document, new System.Guid(elementId), false);
		}
		public override string NFIt(System.Guid elementId)
		{
			return K95.f9F.MgRc(document, elementId);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				document.Close();
			}
		}
		BrbP.Jrb4 RrbM.drbs.this[string filePath]
		{
			get
			{
				throw new System.NotSupportedException();
			}
		}
		public override bool eFI4(AnR.MnY group)
		{
			return !document.DocumentSettings.LibraryCollapsedCategories.Contains(group.Key);
		}
		public override bool XFI2(AnR.MnY group, bool expaned)
		{
			// Groups this library did not create are refused with false, and the settings are left
			// untouched.
			if (!sjBE.Contains(group))
			{
				return false;
			}
			if (expaned)
			{
				document.DocumentSettings.LibraryCollapsedCategories.Remove(group.Key);
			}
			else
			{
				document.DocumentSettings.LibraryCollapsedCategories.Add(group.Key);
			}
			// A failed save is swallowed, so the in-memory setting keeps the change and the call
			// still returns true.
			try
			{
				document.SaveDocumentSettings();
			}
			catch (System.Exception)
			{
			}
			return true;
		}
		/// <summary>
		/// Walks the tree depth-first: a folder descends into its first child with the folder's
		/// name and FolderId, a page adds a group and an element and then descends into its own
		/// children, and every node then moves on to its next sibling.
		/// </summary>
		private void AddSitemapNode(s9X.g9f node, string prefix, string parentPath, System.Guid folderId)
		{
			if (folderId == System.Guid.Empty)
			{
				folderId = System.Guid.NewGuid();
			}
			object item = document.agK7().Sitemap.agJs(node);
			m9H.C9U folder = item as m9H.C9U;
			if (folder != null)
			{
				string folderName = folder.Name;
				if (node.tguf() > 0)
				{
					AddSitemapNode(node.Children[0], prefix, folderName, folder.FolderId);
				}
				// Pages that follow a folder get a fresh folderId, so their group id differs from
				// that of the pages before it.
				folderId = System.Guid.NewGuid();
			}
			else
			{
				System.Guid pageId = (System.Guid)item;
				string pageName = document.agK7().UnOh(pageId).jnjj();
				// Sibling pages and their child pages reach here with the same folderId, so they
				// get the same group Guid; only its first four bytes are XORed with the hash of
				// zjXH(), e.g. 10 20 30 40 with 01 02 03 04 gives 11 22 33 44.
				byte[] hashBytes = System.BitConverter.GetBytes(zjXH().GetHashCode());
				byte[] groupIdBytes = folderId.ToByteArray();
				for (int i = 0; i < 4; i++)
				{
					groupIdBytes[i] = (byte)(groupIdBytes[i] ^ hashBytes[i]);
				}
				AnR.MnY group = new AnR.MnY(new System.Guid(groupIdBytes), GetGroupName(parentPath, prefix), vjXK(parentPath, prefix), null);
				sjBE.Add(group);
				sjXa(new GAx.QAb(pageId, pageName, group));
				if (node.tguf() > 0)
				{
					AddSitemapNode(node.Children[0], prefix, parentPath, folderId);
				}
			}
			// The next sibling is reached by recursion, so stack depth grows with the number of
			// siblings as well as the nesting depth.
			if (node.ParentNode.tguf() > node.IndexInParent + 1)
			{
				AddSitemapNode(node.ParentNode.Children[node.IndexInParent + 1], prefix, parentPath, folderId);
			}
		}
		private string GetGroupName(string path, string prefix)
		{
			// An empty parent path, as for top-level pages, falls back to the library prefix.
			string text = string.IsNullOrEmpty(path) ? prefix : path;
			if (!HjBG())
			{
				return DfF.nf1.i2JE(text);
			}
			return text;
		}
		public void LoadLibrary(gD8.eDa docFile)
		{
			document = docFile;
			document.agK7().Name = Name;
			if (ajBg())
			{
				document.agK7().Dn2x(DfF.nf1.O2Jl());
			}
			// An empty sitemap adds no groups or elements.
			if (docFile.agK7().Sitemap.Tree.tguf() > 0)
			{
				AddSitemapNode(docFile.agK7().Sitemap.Tree.Children[0], Name, "", System.Guid.NewGuid());
			}
		}
		public override mRL.NRt AFIa(GAx.QAb element)
		{
			return null;
		}
		public override b5T.p5v gFIG(System.Guid elementId)
		{
			b5T.p5v response = new b5T.p5v(isSingleResponse: true);
			cgi.ygX request = new cgi.ygX(document, response, elementId, fraD.xraI.qESJ(13500));
			// The request is stored in the response under its own type before uFI7 runs on it.
			response.SquC(typeof(cgi.ygX), request);
			request.uFI7();
			return response;
		}
		public System.IO.Stream GetStream(string path)
		{
			throw new System.NotSupportedException();
		}
		public System.IO.Stream LjXy(int pageId)
		{
			throw new System.NotSupportedException();
		}
	}
}
