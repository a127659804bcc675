/*
 * Shows a drop-down for choosing which adaptive view a set-adaptive-view action targets, and
 * writes the choice back to the action. The list starts with a matching-size entry and the default
 * view, followed by the document's views in the order the view tree yields them, each indented one
 * level deeper than its tree depth. The constructor picks the initial entry from the action's
 * current setting, and the change handler maps the chosen entry back to a view id.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaratia.DocumentModel;
using System.Runtime.InteropServices;
using System.Collections;
namespace PN4R
{
	public class TN4C : FNaU.aNa1
	{
		public TN4C(IxSetAdaptiveViewAction setAdaptiveViewAction, rVnT.aVnH diagram, iOnT.AdaptiveViewSet document)
		{
			action = setAdaptiveViewAction;
			Quaratia.Components.ComboBox list = new Quaratia.Components.ComboBox();
			list.AutoSizeDropDownWidth = true;
			list.OpenOnClick = true;
			list.IsEditable = false;
			viewList = list;
			nUd5.yUdP treeViewWidget = new nUd5.yUdP(action.MatchingSizeViewText, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			COnD.eOn7 defaultAdaptiveView = (COnD.eOn7)uODH.DOD9.cOC4.PL6Y();
			List<nUd5.yUdP> treeViewNodes = new List<nUd5.yUdP>
			{
				treeViewWidget,
				new NOvD.wOv7(defaultAdaptiveView, 0, false)
			};
			IEnumerable<COnD.eOn7> adaptiveViews;
			if (document == null)
			{
				// Without a document only the two fixed entries are offered.
				adaptiveViews = new List<COnD.eOn7>();
			}
			else
			{
				adaptiveViews = from view in document.AdaptiveViews
								select (COnD.eOn7)view.uORh(view.FORD(), false);
			}
			List<COnD.eOn7> treeViewNodeDatas = adaptiveViews.ToList<COnD.eOn7>();
			COvE.KOvG viewTree = new COvE.KOvG(defaultAdaptiveView, treeViewNodeDatas);
			treeViewNodes.AddRange(from node in viewTree.tOvm()
								   select new NOvD.wOv7(node.View, node.gMpk() + 1, false));
			int selectedIndex;
			if (action.UsingMatchingSizeView)
			{
				selectedIndex = 0;
			}
			else if (action.AdaptiveViewId == defaultAdaptiveView.Id)
			{
				selectedIndex = 1;
			}
			else if (action.AdaptiveViewId == Guid.Empty)
			{
				selectedIndex = -1;
			}
			else
			{
				selectedIndex = treeViewNodeDatas.FindIndex((COnD.eOn7 view) => view.Id == action.AdaptiveViewId);
				if (selectedIndex < 0)
				{
					// A stored id that matches no view is cleared on the action, and the index
					// stays at -1 from FindIndex, so nothing is selected.
					action.SetAdaptiveView(Guid.Empty, false);
				}
				else
				{
					// The offset skips the matching-size and default entries, so a view at
					// position 3 of treeViewNodeDatas becomes entry 5.
					selectedIndex += 2;
				}
			}
			viewList.UOrc(treeViewNodes);
			viewList.nON7(OnSelectedViewChanged);
			viewList.MOrh(selectedIndex);
			Content = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185290)), viewList, true);
		}

		private void OnSelectedViewChanged(object sender, EventArgs e)
		{
			NOvD.wOv7 viewNode = viewList.hOrQ() as NOvD.wOv7;
			if (viewNode != null)
			{
				action.SetAdaptiveView(viewNode.lOvC().Id, false);
				return;
			}
			// Entries that are not view nodes are plain text items; only the one whose text equals
			// the matching-size label changes the action.
			if (viewList.hOrQ().Text.Equals(action.MatchingSizeViewText))
			{
				action.SetAdaptiveView(Guid.Empty, true);
			}
		}

		public override void DLaA()
		{
			viewList.ShowDropDown();
		}

		private readonly IxSetAdaptiveViewAction action;

		private readonly Quaratia.Components.ComboBox viewList;
	}
}
