/*
 * Undoable edit over a set of site-map tree nodes. The constructor looks up the page behind each
 * node and records that page's current diagram type. For ChangeDiagramType edits, Commit applies
 * the type set through PageDiagramType and vLCy puts back the recorded types. PageDiagramType
 * should therefore be set before Commit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.Platform;
using MelsaVan.Project.Documents;
using byyy;
using dLvA;
using lLQ0;
using R1w1;
using uOlo;

namespace MelsaVan.Project.PageGuides
{
	public class SiteTreeMapEditOperation : D1wy
	{
		private readonly bool hasMissingPage;

		private readonly Hashtable originalDiagramTypes;

		private readonly ArrayList pages;

		private DiagramType diagramType;

		private readonly SiteTreeMapEditType editType;

		private readonly List<NyyI> nodes;

		public SiteTreeMapEditOperation(SiteMapDocument siteMap, List<NyyI> editedNodes, SiteTreeMapEditType type)
			: base(true)
		{
			DLvO.MTTr();
			nodes = editedNodes;
			editType = type;
			originalDiagramTypes = new Hashtable();
			pages = new ArrayList();
			foreach (NyyI node in Nodes)
			{
				object pageId = siteMap.dy9E(node);
				// A node whose value is not a Guid is skipped and does not count as a missing
				// page.
				if (!(pageId is Guid))
				{
					continue;
				}
				mOlh page = siteMap.rFrX().gODS((Guid)pageId);
				if (page == null)
				{
					// A Guid that finds no page sets this flag for Commit, and that page is left
					// out of both the apply and the restore.
					hasMissingPage = true;
					continue;
				}
				pages.Add(page);
				originalDiagramTypes[page] = page.GOar();
			}
		}

		public SiteTreeMapEditType Type
		{
			get
			{
				return editType;
			}
		}

		public List<NyyI> Nodes
		{
			get
			{
				return nodes;
			}
		}

		public DiagramType PageDiagramType
		{
			set
			{
				diagramType = value;
			}
		}

		public override void Commit()
		{
			if (hasMissingPage)
			{
				// Runs when any node pointed to a missing page, before the new diagram type is
				// applied.
				M1wO(ELQe.ULf1(311946));
			}
			if (Type == SiteTreeMapEditType.ChangeDiagramType)
			{
				foreach (mOlh page in pages)
				{
					page.pOag(diagramType);
				}
			}
			base.Commit();
		}

		public override void vLCy()
		{
			if (Type == SiteTreeMapEditType.ChangeDiagramType)
			{
				foreach (mOlh page in pages)
				{
					// Restores the type recorded when the operation was constructed, not the type
					// in place just before Commit.
					page.pOag((DiagramType)originalDiagramTypes[page]);
				}
			}
			base.vLCy();
		}
	}
}
