/*
 * Snapshots an object's style and per-view styles, plus those of the objects it contains, so that
 * Apply can write them back later. The constructor stores the UFi4 results of MyStyle and of each
 * vgqs entry. It then recursively builds a child FcD for each table cell, each descendant of a
 * tree root, or each diagram object of a layer. Apply restores the object first, then each child,
 * then calls Update for the current adaptive view.
 */
namespace bct
{
	public class FcD : ML7.bL5
	{
		private readonly Err8.rrra _savedStyle;

		private readonly System.Collections.Generic.Dictionary<System.Guid, Err8.rrra> _savedViewStyles;

		private readonly System.Collections.Generic.Dictionary<FRF.sR1, bct.FcD> _childStates;

		public FcD(FRF.sR1 obj) : base(obj)
		{
			_childStates = new System.Collections.Generic.Dictionary<FRF.sR1, bct.FcD>();
			xqr3.RgjJ();
			_savedStyle = (Err8.rrra)xqr3.MyStyle.UFi4();
			_savedViewStyles = new System.Collections.Generic.Dictionary<System.Guid, Err8.rrra>();
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, Err8.rrra> keyValuePair in xqr3.vgqs)
			{
				_savedViewStyles[keyValuePair.Key] = (Err8.rrra)keyValuePair.Value.UFi4();
			}
			FRF.sR1 sr = xqr3;
			Quaratia.DocumentModel.Objects.Table table = sr as Quaratia.DocumentModel.Objects.Table;
			if (table != null)
			{
				foreach (Quaratia.DocumentModel.Objects.TableCell tableCell in table.AllTableCells)
				{
					_childStates[tableCell] = new bct.FcD(tableCell);
				}
			}
			else
			{
				Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject = sr as Quaratia.DocumentModel.Objects.TreeNodeObject;
				if (treeNodeObject != null)
				{
					// Only a tree root gathers its descendants; a snapshot taken on a non-root
					// node holds that node's styles alone.
					if (treeNodeObject.IsTreeRoot)
					{
						foreach (Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject2 in treeNodeObject.Descendants)
						{
							_childStates[treeNodeObject2] = new bct.FcD(treeNodeObject2);
						}
					}
				}
				else
				{
					Quaratia.DocumentModel.Objects.Layer layer = sr as Quaratia.DocumentModel.Objects.Layer;
					if (layer != null)
					{
						foreach (FRF.sR1 sr2 in layer.DiagramObjects)
						{
							_childStates[sr2] = new bct.FcD(sr2);
						}
					}
				}
			}
		}

		public override void Apply()
		{
			xqr3.RgjJ();
			xqr3.MyStyle = (Err8.rrra)_savedStyle.UFi4();
			// Clearing first drops any view styles added after the snapshot, so vgqs ends with
			// exactly the saved keys.
			xqr3.vgqs.Clear();
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, Err8.rrra> keyValuePair in _savedViewStyles)
			{
				xqr3.vgqs[keyValuePair.Key] = (Err8.rrra)keyValuePair.Value.UFi4();
			}
			foreach (System.Collections.Generic.KeyValuePair<FRF.sR1, bct.FcD> keyValuePair2 in _childStates)
			{
				keyValuePair2.Value.Apply();
			}
			xqr3.Update(lj5.pjF.pYXz(xqr3.CurrentAdaptiveView));
		}
	}
}
