/*
 * Wraps an opened document as a page library. LoadLibrary must run first: it stores the document,
 * sets its name and walks the sitemap tree, registering a category for each page and adding the
 * page under it. Image, name and view lookups then go to static helpers by page id. Category
 * expansion state is kept in the document's settings and saved on each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BGQ
{
    public class CGA : FGa.TGu, ix7i.yx7y
    {
		private qoX.Dop document;

		public CGA(bool a, bool b, string c, string d) : base(c, d)
		{
			St61(a);
			Yt6G(b);
		}

		public override ox7b.IImage dC6l(Guid a, bool b = false)
		{
			return dFt.oFv.F0xx(document, a, this, false);
		}

		public ox7b.IImage GetHiDpiImage(string a, int b = 2)
		{
			// The string must parse as a Guid, or the constructor throws FormatException.
			return dFt.oFv.i0xg(document, new Guid(a), false);
		}

		/// <summary>
		/// Pages are found by id (dC6l, GetHiDpiImage), not by name, so a name lookup is not
		/// supported (as in build B's twin uAV.uAK).
		/// </summary>
		ox7b.IImage ix7i.yx7y.this[string a]
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public override string yC6E(Guid a)
		{
			return dFt.oFv.p0xP(document, a);
		}

		protected override void Dispose(bool a)
		{
			if (a)
			{
				document.Close();
			}
		}

		public override bool qC61(zuJ.Duk a)
		{
			// A category counts as expanded unless its key is in the collapsed set.
			return !document.DocumentSettings.LibraryCollapsedCategories.Contains(a.Key);
		}

		public override bool rC6G(zuJ.Duk a, bool b)
		{
			// Only categories registered by this library can be toggled; any other returns false
			// and leaves the settings alone.
			if (!qt6C.Contains(a))
			{
				return false;
			}
			if (b)
			{
				document.DocumentSettings.LibraryCollapsedCategories.Remove(a.Key);
			}
			else
			{
				document.DocumentSettings.LibraryCollapsedCategories.Add(a.Key);
			}
			// A failed save is ignored, so the in-memory change stays and true is still returned.
			try
			{
				document.SaveDocumentSettings();
			}
			catch (Exception)
			{
			}
			return true;
		}

		/// <summary>
		/// Walks the tree depth-first, to the first child and then to the next sibling. b is the
		/// library name, c the enclosing folder name, and d the category id for pages at this
		/// level.
		/// </summary>
		private void AddSitemapNode(iFk.TreeMapNode a, string b, string c, Guid d)
		{
			if (d == Guid.Empty)
			{
				d = Guid.NewGuid();
			}
			object item = document.Q09P().Sitemap.J01S(a);
			CF1.MF5 folder = item as CF1.MF5;
			if (folder != null)
			{
				string name = folder.Name;
				if (a.GetChildrenCount() > 0)
				{
					AddSitemapNode(a.Children[0], b, name, folder.FolderId);
				}
				// Siblings after a folder get a fresh id, so their pages are not grouped with the
				// pages before it.
				d = Guid.NewGuid();
			}
			else
			{
				Guid pageId = (Guid)item;
				string pageName = document.Q09P().Wm04(pageId).rmhH();
				// XORing the first four bytes of d with this hash gives the same folder distinct
				// category ids when wt6v() differs.
				byte[] hashBytes = BitConverter.GetBytes(wt6v().GetHashCode());
				byte[] categoryBytes = d.ToByteArray();
				for (int i = 0; i < 4; i++)
				{
					categoryBytes[i] = (byte)(categoryBytes[i] ^ hashBytes[i]);
				}
				zuJ.Duk category = new zuJ.Duk(new Guid(categoryBytes), GetCategoryName(c, b), StYL(c, b), null);
				qt6C.Add(category);
				Ht60(new oGq.PG7(pageId, pageName, category));
				if (a.GetChildrenCount() > 0)
				{
					AddSitemapNode(a.Children[0], b, c, d);
				}
			}
			if (a.ParentNode.GetChildrenCount() > a.IndexInParent + 1)
			{
				iFk.TreeMapNode t = a.ParentNode.Children[a.IndexInParent + 1];
				AddSitemapNode(t, b, c, d);
			}
		}

		private string GetCategoryName(string a, string b)
		{
			// Top-level pages have an empty c, so they take the library name.
			string text = ((!string.IsNullOrEmpty(a)) ? a : b);
			if (Kt63())
			{
				return text;
			}
			return hVv.VV2.DT1g(text);
		}

		public void LoadLibrary(qoX.Dop docFile)
		{
			document = docFile;
			document.Q09P().Name = Name;
			if (St6Q())
			{
				document.Q09P().Jmvm(hVv.VV2.IT11());
			}
			if (docFile.Q09P().Sitemap.Tree.GetChildrenCount() > 0)
			{
				// Root pages start with an empty folder name and a new category id.
				AddSitemapNode(docFile.Q09P().Sitemap.Tree.Children[0], Name, "", Guid.NewGuid());
			}
		}

		public override pJE.tJh jC6t(oGq.PG7 a)
		{
			return null;
		}
		
		public override I2Z.b24 fC6y(Guid a)
		{
			I2Z.b24 b = new I2Z.b24(true);
			c8N.T83 d = new c8N.T83(document, b, a, wxDc.FxDB.bJku(13500));
			b.kvRO(typeof(c8N.T83), d);
			d.JC6U();
			return b;
		}

    }
}
