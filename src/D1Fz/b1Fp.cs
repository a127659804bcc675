using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Generators;
using Quaratia.DocumentModel.SpecGen;
using l1FS;
using SOPd;

namespace D1Fz
{
	/// <summary>
	/// Settings of the HTML prototype output: destination folders, the pages to generate, the notes
	/// and links shown, web fonts and image options (the readable twins are
	/// RP8.Backend.Forms.PublishingPath and the settings that Quaratia.Generators.HtmlGenerator reads).
	/// </summary>
	public partial class b1Fp : R1FZ
	{
		private string destinationPath;

		private string alternatePath;

		private bool useAlternatePath;

		private bool alternatePathInUse;

		private bool generateAllPages;

		private List<Guid> pages;

		private bool showPageNotes;

		private bool showPageNoteNames;

		private bool showAnnotations;

		private bool showAnnotationsSidebar;

		private List<IOPt> widgetNoteFields;

		private List<IOPt> pageNoteFields;

		private PrototypeLinkStyle linkStyle;

		private bool linkFlowsToPages;

		private bool linkFlowsToPagesNewWindow;

		private bool useLabels;

		private bool isPublishing;

		private bool viewOptions;

		private bool generateAllPageNames;

		private bool hasFavicon;

		private string favicon;

		private bool includeWebFonts;

		private int imageOptimizationThreads;

		public b1Fp(Guid id, Guid packageId)
			: base(id, packageId)
		{
			destinationPath = "";
			alternatePath = "";
			favicon = "";
			generateAllPages = true;
			pages = new List<Guid>();
			showPageNotes = true;
			showAnnotations = true;
			widgetNoteFields = new List<IOPt>();
			pageNoteFields = new List<IOPt>();
			linkStyle = PrototypeLinkStyle.DisplayMultipleTargetsOnly;
			includeWebFonts = true;
			imageOptimizationThreads = 10;
			PrototypeId = "";
			OptimizePngLevel = 2;
		}

		/// <summary>New settings of the document, in a package of their own.</summary>
		public b1Fp(uODH.DOD9 document)
			: this(Guid.NewGuid(), Guid.NewGuid())
		{
			aOaf(document);
		}

		public dIDy.DesignDocument V1Hx()
		{
			return (dIDy.DesignDocument)rFrX();
		}

		#region Destination

		public string a1sA()
		{
			return destinationPath;
		}

		public void F1sM(string value)
		{
			destinationPath = value;
		}

		public string x1s9()
		{
			return alternatePath;
		}

		public void M1sH(string value)
		{
			alternatePath = value;
		}

		public bool S1sL()
		{
			return useAlternatePath;
		}

		public void n1sF(bool value)
		{
			useAlternatePath = value;
		}

		/// <summary>
		/// Set when a generation run writes to the alternate folder instead of the destination.
		/// </summary>
		public void n1sb(bool value)
		{
			alternatePathInUse = value;
		}

		public string v1sB()
		{
			return alternatePathInUse ? alternatePath : destinationPath;
		}

		#endregion

		#region Pages

		public bool x1sw()
		{
			return generateAllPages;
		}

		public void E1st(bool value)
		{
			generateAllPages = value;
		}

		public IEnumerable<Guid> O1sf()
		{
			return pages;
		}

		/// <summary>
		/// Copies the sequence, so later changes to the caller's collection do not alter the
		/// selection.
		/// </summary>
		public void p1sv(IEnumerable<Guid> value)
		{
			pages = new List<Guid>(value);
		}

		/// <summary>
		/// Every sitemap page and folder when all pages are generated; otherwise the chosen pages
		/// followed by the folders above them, nearest first, each folder once, so the published
		/// sitemap keeps the path down to every page.
		/// </summary>
		public IEnumerable<Guid> V1sm()
		{
			dIDy.DesignDocument document = V1Hx();
			if (x1sw())
			{
				return document.GetSitemapNodeIds(true);
			}
			List<Guid> result = new List<Guid>(pages);
			foreach (byyy.NyyI node in document.Sitemap.Tree.lyyt())
			{
				object value = document.Sitemap.dy9E(node);
				if (!(value is Guid) || !pages.Contains((Guid)value))
				{
					continue;
				}
				// The walk stops at the first ancestor that is not a folder.
				for (byyy.NyyI parent = node.ParentNode; parent != null; parent = parent.ParentNode)
				{
					NyIZ.tyIX folder = document.Sitemap.dy9E(parent) as NyIZ.tyIX;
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

		public bool x19e()
		{
			return generateAllPageNames;
		}

		#endregion

		#region Notes

		public bool n1sZ()
		{
			return showPageNotes;
		}

		public void t1sS(bool value)
		{
			showPageNotes = value;
		}

		public bool L1sk()
		{
			return showPageNoteNames;
		}

		public void b1s7(bool value)
		{
			showPageNoteNames = value;
		}

		public bool I1s6()
		{
			return showAnnotations;
		}

		public void l1sP(bool value)
		{
			showAnnotations = value;
		}

		public bool R1s2()
		{
			return showAnnotationsSidebar;
		}

		public void x1sp(bool value)
		{
			showAnnotationsSidebar = value;
		}

		/// <summary>
		/// The widget note fields, synced with the document's widget field set on every read; the
		/// widget text and interactions columns come last and are ticked only when the list started
		/// empty, so later choices are kept.
		/// </summary>
		public List<IOPt> I1sC()
		{
			// Taken before X1Fu fills the list.
			bool wasEmpty = widgetNoteFields.Count == 0;
			X1Fu(widgetNoteFields, rFrX().DiagramObjectAnnotationFieldSet.kAsP(), new AnnotationTableSpecialField[0], new[] { AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.Interactions });
			if (wasEmpty)
			{
				foreach (IOPt field in widgetNoteFields)
				{
					if (field.HOPn() == AnnotationSectionExtensions.ToLocalizedString(AnnotationTableSpecialField.WidgetText) || field.HOPn() == AnnotationSectionExtensions.ToLocalizedString(AnnotationTableSpecialField.Interactions))
					{
						field.Selected = true;
					}
				}
			}
			return widgetNoteFields;
		}

		/// <summary>
		/// The page note fields, synced with the document's page field set on every read; page notes
		/// get no special columns.
		/// </summary>
		public List<IOPt> R1sK()
		{
			X1Fu(pageNoteFields, rFrX().PageFragmentAnnotationFieldSet.kAsP(), new AnnotationTableSpecialField[0], new AnnotationTableSpecialField[0]);
			return pageNoteFields;
		}

		#endregion

		#region Links

		public PrototypeLinkStyle v19x()
		{
			return linkStyle;
		}

		public void R19r(PrototypeLinkStyle value)
		{
			linkStyle = value;
		}

		public bool e19N()
		{
			return linkFlowsToPages;
		}

		public void c19c(bool value)
		{
			linkFlowsToPages = value;
		}

		public bool E19I()
		{
			return linkFlowsToPagesNewWindow;
		}

		public void u19y(bool value)
		{
			linkFlowsToPagesNewWindow = value;
		}

		public bool T1s4()
		{
			return useLabels;
		}

		#endregion

		#region Output

		public bool l19Y()
		{
			return isPublishing;
		}

		public bool X19T()
		{
			return viewOptions;
		}

		public bool o19h()
		{
			return hasFavicon;
		}

		public string Y19f()
		{
			return favicon;
		}

		public bool Y196()
		{
			return includeWebFonts;
		}

		public string PrototypeId { get; set; }

		public bool LoadFeedbackPlugin { get; set; }

		public bool OptimizePng { get; set; }

		/// <summary>Only read when OptimizePng is true.</summary>
		public int OptimizePngLevel { get; set; }

		public int F19s()
		{
			return imageOptimizationThreads;
		}

		#endregion

		public override string TypeName
		{
			get
			{
				return lLQ0.ELQe.ULf1(28190);
			}
		}
	}
}
