/*
 * Holds the editor view identifiers captured alongside an edit: page, active master, tree-view
 * selection, sketch page, folder, and whether the tree view was active. Save copies all six values
 * into a new PersistMap under fixed lookup keys.
 */
namespace WLq
{
	using System;
	using ElI;

	public class EditorClientState
	{
		public Guid PageId;

		public Guid TreeViewSelectedId;

		public Guid ActiveMasterId;

		public readonly Guid SketchPageGuid;

		public readonly bool InTreeView;

		public Guid FolderId;

		public EditorClientState(Guid pageId, Guid activeMasterId, Guid treeViewSelectedId, Guid sketchPageGuid, bool inTreeView, Guid? folderID)
		{
			PageId = pageId;
			TreeViewSelectedId = treeViewSelectedId;
			ActiveMasterId = activeMasterId;
			SketchPageGuid = sketchPageGuid;
			InTreeView = inTreeView;
			// A null folder id is stored as Guid.Empty.
			FolderId = folderID ?? Guid.Empty;
		}

		public PersistMap Save()
		{
			PersistMap xl = new PersistMap();
			xl.Add(fraD.xraI.qESJ(224132), PageId);
			xl.Add(fraD.xraI.qESJ(359276), ActiveMasterId);
			xl.Add(fraD.xraI.qESJ(359310), TreeViewSelectedId);
			xl.Add(fraD.xraI.qESJ(359328), SketchPageGuid);
			xl.Add(fraD.xraI.qESJ(359360), InTreeView);
			xl.Add(fraD.xraI.qESJ(359394), FolderId);
			return xl;
		}
	}
}
