namespace qca
{
	using System;
	using System.Collections.Generic;
	using Bxsc;
	using Quaratia.DocumentModel.Generators;

	/// <summary>
	/// Settings of an HTML prototype publish, kept in a package of the project: where the output
	/// goes (and a local copy of it), which pages, how prototype links show their targets, and the
	/// generator's options. The web fonts and font mappings are in fcu.2.cs.
	/// </summary>
	public partial class fcu : Icq.SpecSettings
	{
		private PrototypeLinkStyle linkStyle = PrototypeLinkStyle.DisplayMultipleTargetsOnly;
		private bool showLinksOption;
		private bool showTargetsOption;
		private bool publishOptionA;
		private bool publishOptionB;
		private bool firstOption;
		private bool secondOption;
		private bool thirdOption;
		private bool fourthOption;
		private bool generatorFlag;
		private string outputFolder;
		private bool localCopy;
		private string localCopyFolder;
		private bool includeAllPages = true;
		private IEnumerable<Guid> pageIds = new List<Guid>();
		private List<sxsB> firstColumns = new List<sxsB>();
		private List<sxsB> secondColumns = new List<sxsB>();
		private bool copied;

		public fcu(Guid a, Guid b) : base(a, b)
		{
		}

		/// <summary>New settings of the document, in a package of their own.</summary>
		public fcu(wxsG.ixs8 document) : base(document)
		{
		}

		public override string TypeName { get { return wxDc.FxDB.bJku(29354); } }

		public PrototypeLinkStyle e06W() { return linkStyle; }
		public void U06B(PrototypeLinkStyle a) { linkStyle = a; }

		public bool t06u() { return showLinksOption; }
		public void r06q(bool a) { showLinksOption = a; }

		public bool y06O() { return showTargetsOption; }
		public void A06R(bool a) { showTargetsOption = a; }

		public bool h06d() { return publishOptionA; }

		public bool J06F() { return publishOptionB; }

		public bool U06t() { return firstOption; }
		public void G06h(bool a) { firstOption = a; }

		public bool d06v() { return secondOption; }
		public void T06s(bool a) { secondOption = a; }

		public bool F0YU() { return thirdOption; }
		public void s0YY(bool a) { thirdOption = a; }

		public bool Q0YA() { return fourthOption; }
		public void j0Yj(bool a) { fourthOption = a; }

		public void v06N(bool a) { generatorFlag = a; }

		/// <summary>
		/// The folder the generator writes to: the local copy folder when a run switched to it
		/// (b0Yl, set by the republish command), otherwise the destination (A's b1Fp.v1sB).
		/// </summary>
		public string T0YC() { return copied ? localCopyFolder : outputFolder; }

		public string Y0YM() { return outputFolder; }
		public void T0YP(string a) { outputFolder = a; }

		public bool e0Y3() { return localCopy; }
		public void Y0Y1(bool a) { localCopy = a; }

		public string f0YQ() { return localCopyFolder; }
		public void x0YG(string a) { localCopyFolder = a; }

		/// <summary>The destination that T0YP sets (A's b1Fp.a1sA, B's dgvj).</summary>
		public string i0Yg() { return outputFolder; }


		public bool w0Y8() { return includeAllPages; }
		public void i0Yd(bool a) { includeAllPages = a; }

		public IEnumerable<Guid> F0Yf() { return pageIds; }
		public void t0Y5(IEnumerable<Guid> a) { pageIds = new List<Guid>(a); }

		public List<sxsB> A0Yz() { return firstColumns; }

		public List<sxsB> F0Yr() { return secondColumns; }

		public void b0Yl(bool a) { copied = a; }

		/// <summary>
		/// Every sitemap page and folder when all pages are generated; otherwise the chosen pages
		/// followed by the folders above them, nearest first, each folder once, so the published
		/// sitemap keeps the path down to every page (A's b1Fp.V1sm).
		/// </summary>
		public IEnumerable<Guid> f0YH()
		{
			VJc.ProjectDocument document = (VJc.ProjectDocument)uCEn();
			if (w0Y8())
			{
				return document.GetPageFolderIds(true);
			}
			List<Guid> pages = new List<Guid>(pageIds);
			List<Guid> result = new List<Guid>(pages);
			foreach (iFk.TreeMapNode node in document.Sitemap.Tree.GetAllNodesInSubTree())
			{
				object value = document.Sitemap.J01S(node);
				if (!(value is Guid) || !pages.Contains((Guid)value))
				{
					continue;
				}
				// The walk stops at the first ancestor that is not a folder.
				for (iFk.TreeMapNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
				{
					CF1.MF5 folder = document.Sitemap.J01S(parent) as CF1.MF5;
					if (folder == null)
					{
						break;
					}
					if (!result.Contains(folder.FolderId))
					{
						result.Add(folder.FolderId);
					}
				}
			}
			return result;
		}
	}
}
