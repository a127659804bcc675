/*
 * Builds a specification document from a sitemap, one page per step, so callers can show progress
 * and cancel between pages. Start resets the counters and, depending on options, positions an
 * enumerator over the sitemap's pages and another over the all-pages list. Each Continue call
 * writes one page: the sitemap pages come first, then the all-pages section, whose heading is
 * written once at the switch between the two. Once both enumerators are exhausted, the collected
 * folder list is handed to Specification and GenerationDone is set. OnChange is raised after each
 * step so that Progress and Status can be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Der;
using oYK;
using B7o;
using EventHelpers;
using dYG;
using YDK;
using ze4;
using DfF;
using gv;
using Ji1;
using LYm;
using NiG;
using Des;
using KYn;
using BGc;
using MYg;
using Oil;
using bYy;
using fraD;
using XrKJ;
using DYZ;
using FHt;
using Lraj;
using Vk;
using Quaratia.Document;
using Quaratia.GarbageCollection;
using Quaratia.Generators.FormattedDocument;

namespace Trike.RP10.Generators.Converted
{
	public partial class RPSitemapGenerationService : wYB
	{
		private bool cancelling;

		private DirectoryInfo outputFolderDirInfo;

		private readonly WrKo homePageColor;

		private readonly WrKo homePageFontColor;

		private int numExistingFoldersInHomePage;

		private int totalPages;

		private int completedPages;

		private List<gYS> allNodes;

		private List<gYS> topLevelNodes;

		private readonly List<gYS> sitemapRoot;

		private IEnumerator<eey> pagesEnumerator;

		private IEnumerator<eey> allPages;

		private IEnumerable<eey> allPagesEnumeration;

		private bool foldersDone;

		private gYS currentFolder;

		private int gCounter;

		private readonly IGt<eey> masters;

		private string nextItem;

		private sic specification;

		private readonly WeakEvent onChangeEventHandler;

		private bool generationDone;

		private sA generationConfig;

		public bool Cancelling
		{
			get
			{
				return cancelling;
			}
			set
			{
				cancelling = value;
			}
		}

		public RPSitemapGenerationService()
		{
			eraw.uYtZJ6();
			homePageColor = WrKo.fnfz();
			homePageFontColor = WrKo.Black;
			allNodes = new List<gYS>(0);
			topLevelNodes = new List<gYS>(0);
			sitemapRoot = new List<gYS>(0);
			currentFolder = new gYS();
			gCounter = 1;
			masters = new IGt<eey>();
			onChangeEventHandler = new WeakEvent();
			MasterGenerator = new bYq();
			// Directory.CreateDirectory returns the existing folder unchanged if it is already
			// there, so repeated construction does not fail.
			outputFolderDirInfo = Directory.CreateDirectory(kiq.E2Lw() + xraI.qESJ(269130));
		}

		public string NextItem
		{
			get
			{
				return nextItem;
			}
			private set
			{
				nextItem = value;
			}
		}

		public sic Specification
		{
			get
			{
				return specification;
			}
			set
			{
				specification = value;
			}
		}

		public event EventHandler OnChange
		{
			add
			{
				onChangeEventHandler.Add(value, true);
			}
			remove
			{
				onChangeEventHandler.Remove(value);
			}
		}

		public double Progress
		{
			get
			{
				// Integer counters are promoted to double here, so 0/0 yields NaN rather than
				// throwing. For example, 3 of 12 pages gives 25.
				double percent = 100.0 * completedPages / totalPages;
				// With no pages counted, 0/0 is NaN and reports 0. A positive count over zero
				// total is +Infinity and reports 100.
				if (double.IsNaN(percent) || double.IsNegativeInfinity(percent))
				{
					return 0.0;
				}
				if (double.IsPositiveInfinity(percent))
				{
					return 100.0;
				}
				return percent;
			}
		}

		public string Status
		{
			get
			{
				if (completedPages == 0)
				{
					return nf1.i2JE(xraI.qESJ(77904));
				}
				if (completedPages == totalPages)
				{
					return nf1.i2JE(xraI.qESJ(269148));
				}
				// Joins the name of the last written page with the completed and total counts.
				return nf1.i2JE(xraI.qESJ(269222)) + NextItem + nf1.i2JE(xraI.qESJ(269248)) + completedPages + nf1.i2JE(xraI.qESJ(269260)) + totalPages + nf1.i2JE(xraI.qESJ(22070));
			}
		}

		public bool GenerationDone
		{
			get
			{
				return generationDone;
			}
			private set
			{
				generationDone = value;
			}
		}

		public SpecGenPrefs Options { get; set; }

		public eh Sitemap { get; set; }

		public bYq MasterGenerator { get; set; }

		private gYS CurrentFolder
		{
			get
			{
				return currentFolder;
			}
			set
			{
				// The outgoing folder is kept in sitemapRoot before it is replaced, so no folder
				// is lost when switching.
				sitemapRoot.Add(currentFolder);
				currentFolder = value;
			}
		}

		public bool Start()
		{
			Specification = new sic();
			totalPages = 0;
			completedPages = 0;
			GenerationDone = false;
			// Each option's prepare step adds to totalPages, so Progress is only meaningful after
			// Start has run.
			if (Options.CgAP())
			{
				PrepareSitemapPages();
				onChangeEventHandler.Raise(this, EventArgs.Empty);
			}
			if (Options.Hg62())
			{
				PrepareAllPages();
				onChangeEventHandler.Raise(this, EventArgs.Empty);
			}
			return true;
		}

		public bool Generate()
		{
			while (!GenerationDone)
			{
				// Cancellation is checked only between Continue calls, so the page in progress
				// always finishes. The folders gathered so far are still passed to Specification.
				if (Cancelling)
				{
					GenerationDone = true;
					onChangeEventHandler.Raise(this, EventArgs.Empty);
					Specification.n2KG(sitemapRoot);
					return false;
				}
				Continue();
			}
			return true;
		}

		public void Continue()
		{
			if (pagesEnumerator != null)
			{
				int level = 0;
				if (Options.XgAM())
				{
					level++;
				}
				using (O78.jq5V().uF7Y(GCLevel.Normal))
				{
					// Current is valid without a MoveNext here because PrepareSitemapPages already
					// advanced to the first page.
					G2Tc(pagesEnumerator.Current, level);
				}
				completedPages++;
				// NextItem names the page just written, since MoveNext runs afterwards.
				NextItem = Sitemap.vjc(pagesEnumerator.Current).RgB();
				onChangeEventHandler.Raise(this, EventArgs.Empty);
				if (pagesEnumerator.MoveNext())
				{
					return;
				}
				// After the last sitemap page, this writes the all-pages heading once. foldersDone
				// stops the other branch from writing it again.
				if (Options.Hg62() && !foldersDone && allPages != null)
				{
					F2Z1(sYp.L2ff());
					WriteAllPagesSection();
					foldersDone = true;
				}
				// Clearing the enumerator sends later calls into the all-pages branch.
				pagesEnumerator = null;
			}
			else if (allPages != null && allPages.MoveNext())
			{
				int level = 0;
				if (Options.Qg6I())
				{
					level++;
				}
				// This covers the case with no sitemap pages, where the section must be opened
				// before its first page.
				if (!foldersDone && Options.Hg62())
				{
					WriteAllPagesSection();
					foldersDone = true;
				}
				using (O78.jq5V().uF7Y(GCLevel.Normal))
				{
					G2Tc(allPages.Current, level);
				}
				completedPages++;
				NextItem = Sitemap.vjc(allPages.Current).RgB();
				onChangeEventHandler.Raise(this, EventArgs.Empty);
			}
			else
			{
				// The guard keeps completion idempotent, so extra Continue calls do not add the
				// folder or raise OnChange again.
				if (!GenerationDone)
				{
					GenerationDone = true;
					sitemapRoot.Add(CurrentFolder);
					Specification.n2KG(sitemapRoot);
					onChangeEventHandler.Raise(this, EventArgs.Empty);
				}
			}
		}

		private void PrepareSitemapPages()
		{
			IEnumerable<eey> pages = d2Zd(Sitemap);
			// The sequence is walked here, then again by the enumerator. This relies on it
			// yielding the same pages each time.
			int count = jHD.Count(pages);
			totalPages += count;
			if (count <= 0 && !Options.xgAv())
			{
				return;
			}
			int level = 0;
			if (Options.XgAM())
			{
				// When the heading is written, the pages are nested one level below it.
				F2Z1(sYp.P2fh(Options.ggAV(), level));
				level++;
			}
			if (count > 0)
			{
				pagesEnumerator = pages.GetEnumerator();
				pagesEnumerator.MoveNext();
			}
			else
			{
				pagesEnumerator = null;
			}
			if (!Options.xgAv())
			{
				return;
			}
			// The sitemap tree counts as one page that is already done. For example, 5 pages plus
			// the tree gives totalPages 6 and completedPages 1.
			WriteSitemap(Sitemap, level);
			completedPages++;
			totalPages++;
			NextItem = nf1.i2JE(xraI.qESJ(269272));
		}

		private void PrepareAllPages()
		{
			IEnumerable<eey> pages = w2Zq(Sitemap);
			int count = jHD.Count(pages);
			totalPages += count;
			if (count <= 0)
			{
				return;
			}
			allPages = pages.GetEnumerator();
			// The whole sequence is kept so WriteAllPagesSection can pass every page to yFZs at
			// once.
			allPagesEnumeration = pages;
			if (Options.Wg61())
			{
				// This extra unit is matched by completedPages++ in WriteAllPagesSection.
				totalPages++;
			}
		}

		private void WriteAllPagesSection()
		{
			int level = 0;
			if (Options.Qg6I())
			{
				F2Z1(sYp.P2fh(Options.sg6Y(), level));
				level++;
			}
			if (Options.Wg61())
			{
				yFZs(Sitemap, allPagesEnumeration, level);
				completedPages++;
				NextItem = nf1.i2JE(xraI.qESJ(269302));
			}
		}

		protected virtual void WriteSitemap(eh sitemap, int level)
		{
			if (Options.AgAb())
			{
				F2Z1(sYp.P2fh(Options.KgAC(), level));
			}
			HYN list = new HYN();
			AddSitemapNodes(sitemap.Sitemap, list);
			F2Z1(list);
		}

		private void AddSitemapNodes(GeE tree, HYN list)
		{
			bool isFirst = true;
			foreach (eeP node in tree.SqK())
			{
				AddSitemapNode(node, 0, list, isFirst);
				isFirst = false;
			}
		}

		private void AddSitemapNode(eeP node, int level, HYN list, bool isFirst)
		{
			// A separator goes before every node except the very first. For example, root A with
			// child B gives A, separator, B.
			if (!isFirst)
			{
				list.G2KP(new Oil.Xij());
			}
			// Node types other than PackageHandle and Folder get an empty entry.
			string text = "";
			if (node.pqw() == RPTreeMapNodeType.PackageHandle)
			{
				text = Sitemap.vjc((eey)node.cqa()).RgB();
			}
			else if (node.pqw() == RPTreeMapNodeType.Folder)
			{
				text = (string)node.cqa();
			}
			T2ZI(list, level);
			list.G2KP(new lYx(text));
			// Children are placed one level deeper than their parent.
			level++;
			foreach (eeP child in node.lqP())
			{
				AddSitemapNode(child, level, list, false);
			}
		}

		private aiz BuildNumberedSitemapList(GeE tree)
		{
			aiz list = new aiz();
			list.y2KK(ListStyle.Numbered);
			foreach (eeP node in tree.SqK())
			{
				AddNumberedSitemapNode(node, list, 0);
			}
			return list;
		}

		private void AddNumberedSitemapNode(eeP node, aiz list, int level)
		{
			// Only page nodes produce entries, but folders still deepen the level. For example,
			// folder F holding page P places P at level 1.
			if (node.pqw() == RPTreeMapNodeType.PackageHandle)
			{
				string pageName = Sitemap.vjc((eey)node.cqa()).RgB();
				list.Add(sYp.T2fW(pageName, level));
			}
			level++;
			foreach (eeP child in node.lqP())
			{
				AddNumberedSitemapNode(child, list, level);
			}
		}
	}
}
