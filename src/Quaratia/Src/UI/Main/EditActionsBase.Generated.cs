/*
 * Partial class of static UI command handlers that apply menu and toolbar actions to the current
 * selection of the most recent project. Most handlers hand the work to RecentProject,
 * ArrangeCommands, the active edit form or a dialog. Handlers that change several objects either
 * collect DocumentEdit objects and send them through PublishEdits as one list, or open a version
 * block around per-object transactions. The public NodeOnly methods take an optional id filter,
 * and the menu handlers call them with null for it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using Quaratia.Src.Document;
using Quaratia.Src.Document.Styles;
using Quaratia.Src.Document.Annotations;
using Quaratia.Src.Document.Objects;
using Quaratia.Src.Document.Events;
using Quaratia.Src.UI.Main;
using Quaratia.Src.UI.Main.Menus;
using Quaratia.Src.UI.Pages;
using Quaratia.Src.UI.Properties;
using Quaratia.Src.UI.Dialogs;
using Quaratia.Src.UI.Dialogs.Preview;
using Quaratia.Src.UI;
using Quaratia.Events;
using Quaratia.Src.Document.Widgets;
using Quaratia.Platform;
using Quaratia.Src.Pdf;
using Quaratia.Src.UI.Dialogs.Annotations;
using Quaratia.Src.UI.Navigation;
using Quaratia.Src.UI.Navigation.Containers;
using Quaratia.Src.UI.ScriptEditor;
using Quaratia.Src.UI.Main.Documents.WidgetNotes;

namespace Quaratia.Src.UI.Main
{
    public abstract partial class EditActionsBase
    {
		private static void sendBackToolStripButton_Click(object Sender, object e)
		{
			ArrangeCommands.SendBackward(EditActionsBase.RecentProject, Selection.OfType<TreeNodeObject>());
		}

		private static void sendToBackToolStripButton_Click(object Sender, object e)
		{
			ArrangeCommands.SendToBack(EditActionsBase.RecentProject, Selection.OfType<TreeNodeObject>());
		}

		private static void bringToFrontToolStripButton_Click(object Sender, object e)
		{
			ArrangeCommands.BringToFront(EditActionsBase.RecentProject, Selection.Cast<TreeNodeObject>());
		}

		private static void LinkInteractionMapsClick(object Sender, object e)
		{
			EditActionsBase.LinkInteractionMaps(null);
		}

		/// <summary>
		/// Opens the interaction icon dialog for the selected tree nodes and applies the chosen
		/// settings to all of them at once. The menu handler passes null, which leaves the current
		/// selection unchanged.
		/// </summary>
		public static void LinkInteractionMaps(object screenNodeObject)
		{
			// The empty check runs before the passed node is selected, so a node handed in while
			// nothing is selected is never used.
			if (Selection.IsEmpty())
			{
				return;
			}
			// A node that is not already in the selection gets selected first, so the dialog and
			// the edits below cover it.
			if (screenNodeObject != null && !Selection.Contains((INodeObject)screenNodeObject))
			{
				EditActionsBase.RecentProject.SelectScreenNode((INodeObject)screenNodeObject, false, true);
			}
			// The dialog starts from the root settings of the first selected item only; if that
			// item is not a TreeNodeObject, no dialog opens, even when later items are.
			TreeNodeObject treeNodeObject = Selection.First<INodeObject>() as TreeNodeObject;
			if (treeNodeObject != null)
			{
				InteractionsIconDialog interactionsIconDialog = new InteractionsIconDialog(treeNodeObject.RootPlusImage, treeNodeObject.RootMinusImage, treeNodeObject.RootShowPlusMinus, treeNodeObject.RootShowIcon);
				if (interactionsIconDialog.ShowModal() == AxDialogResult.OK)
				{
					// Edits go into one list so every selected tree node changes in a single
					// PublishEdits call; items that are not tree nodes, and nodes for which
					// GetEdit returns null, are left out.
					DocumentEditList editList = new DocumentEditList(new DocumentEdit[0]);
					foreach (INodeObject item in Selection)
					{
						TreeNodeObject treeNodeObject2 = item as TreeNodeObject;
						if (treeNodeObject2 == null)
						{
							continue;
						}
						DocumentEdit edit = Quaratia.DocumentModel.Objects.RootTreeNodeEdit.GetEdit(treeNodeObject2.RootNode, interactionsIconDialog.IsShown, interactionsIconDialog.ShowPlusMinus, interactionsIconDialog.CollapsedImage, interactionsIconDialog.ExpandedImage);
						if (edit == null)
						{
							continue;
						}
						editList.Add(edit);
					}
					EditActionsBase.PublishEdits(editList);
				}
			}
		}

		/// <summary>
		/// Public read access to the stored action context; only code in this class can replace it.
		/// </summary>
		public static ActionContext Context
		{
			get
			{
				return icn1;
			}
			private set
			{
				icn1 = value;
			}
		}

		private static void codeBuilderToolStripMenuItem_Click(object Sender, object e)
		{
			WidgetNoteHTMLTextDialog dialog = new WidgetNoteHTMLTextDialog(Client, false, true);
			dialog.SetOwner(EditActionsBase.RecentProject);
			dialog.AutoApply = StartupLocationMode.CursorPosition;
			dialog.Show();
		}

		/// <summary>
		/// Builds a progress command with three steps: publish to URL, publish locally, then a
		/// final step. Sender must be a CmdActionsBase, or the casts throw InvalidCastException.
		/// The handler is only stored here and is not run.
		/// </summary>
		internal static void PublishClick(object Sender)
		{
			ProgressCmdHandler cmdHandler = new ProgressCmdHandler(APPConstants.auxStr(StringTable.Get(199502)));
			cmdHandler.ProgressSteps = new ProgressStep[] {
				new ProgressStep(((CmdActionsBase)Sender).PublishToUrlString(), APPConstants.auxStr(StringTable.Get(61822)), null),
				new ProgressStep(((CmdActionsBase)Sender).PublishLocalString(), APPConstants.auxStr(StringTable.Get(199558)), null),
				new ProgressStep(BcnI, APPConstants.auxStr(StringTable.Get(36654)), null)
			};
			scnU = cmdHandler;
		}

		private static void bringForwardToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.BringForward();
		}

		internal static void BringForward()
		{
			ArrangeCommands.BringForward(EditActionsBase.RecentProject, Selection.OfType<VectorShape>());
		}

		private static void applyGeometryToolStripMenuItem_Click(object Sender, object e)
		{
			// Each selected vector shape's current geometry is read back and wrapped in a
			// ShapeGeometryEdit. All of them are published as one list, so an empty selection
			// publishes an empty list.
			List<DocumentEdit> edits = new List<DocumentEdit>();
			foreach (VectorShape vectorShape in Selection.OfType<VectorShape>())
			{
				ShapeGeometry geometry = vectorShape.GetGeometry();
				edits.Add(ShapeGeometryEdit.Create(vectorShape, geometry));
			}
			EditActionsBase.PublishEdits(new DocumentEditList(edits));
		}

		private static void UnionShapesToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.UnionShapes();
		}

		private static void IntersectShapesToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.IntersectionShapes();
		}

		private static void ExcludeShapesToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.DifferenceShapes();
		}

		private static void XorShapesToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.XorShapes();
		}

		private static void CombineToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.CombineShapes();
		}

		private static void SplitToolStripButton_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.SplitComponents();
		}

		private static void formatEditorToolStripMenuItem_Click(object Sender, object e)
		{
			// An active rich text editor takes priority: its format editor opens and the shape
			// format panel is skipped.
			RichTextEditor textEditor = EditActionsBase.ActiveEditForm.GetActiveTextEditControl() as RichTextEditor;
			if (textEditor != null)
			{
				textEditor.ShowFormatEditor(false);
				return;
			}
			// The format panel opens only when at least one vector shape is selected; otherwise
			// the click does nothing.
			if (Selection.OfType<VectorShape>().Any())
			{
				EditActionsBase.RecentProject.GetPanels().FormatPanel.Show(true, EditActionsBase.RecentProject);
			}
		}

		private static void lockToolStripMenuItem_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.SetSelectionLocked(true);
		}

		private static void unlockToolStripMenuItem_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.SetSelectionLocked(false);
		}

		private static void toggleLockToolStripMenuItem_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.ToggleSelectionLocked();
		}

		private static void autofitTextToolStripMenuItem_Checked(object Sender, object e)
		{
			// The checkbox value is the new state, so checking sets auto width on and unchecking
			// sets it off.
			bool check = (bool)((CheckBoxMenu)Sender).Value;
			EditActionsBase.ShowSelectionAsTextShapesNodeOnly(null, check);
		}

		public static void ShowSelectionAsTextShapesNodeOnly(ICollection<string> ids, bool setToAutoWidth)
		{
			// The editable selection is filtered to vector shapes matching ids and copied into a
			// list, so the same fixed set both builds the ObjectSelection and drives the loop.
			List<VectorShape> items = NodeFilters.GetWithSelectedIds<VectorShape>(GetEditableSelection(true), ids).ToList<VectorShape>();
			ObjectSelection selection = new Quaratia.Src.UI.ObjectSelection(items);
			// The version block covers the whole loop, so every shape change falls inside one
			// block. It is disposed in finally even if a setter throws.
			IDisposable versionBlock = BeginVersionBlock(selection);
			try
			{
				foreach (VectorShape vectorShape in items)
				{
					// Each shape gets its own transaction around its property change. Disposing it
					// in finally ends it even when the assignment fails.
					IDisposable transaction = selection.BeginTransaction(vectorShape, true);
					try
					{
						vectorShape.AutoFitWidth = setToAutoWidth;
					}
					finally
					{
						if (transaction != null)
						{
							transaction.Dispose();
						}
					}
				}
			}
			finally
			{
				if (versionBlock != null)
				{
					versionBlock.Dispose();
				}
			}
		}

		/// <summary>
		/// Same flow as ShowSelectionAsTextShapesNodeOnly, but it sets auto width on
		/// SelectionButton items instead of vector shapes.
		/// </summary>
		public static void ShowAsAutoWidthTextsNodeOnly(ICollection<string> ids, bool autoWidth)
		{
			List<SelectionButton> items = NodeFilters.GetWithSelectedIds<SelectionButton>(GetEditableSelection(true), ids).ToList<SelectionButton>();
			ObjectSelection selection = new Quaratia.Src.UI.ObjectSelection(items);
			IDisposable versionBlock = BeginVersionBlock(selection);
			try
			{
				foreach (SelectionButton selectionButton in items)
				{
					IDisposable transaction = selection.BeginTransaction(selectionButton, true);
					try
					{
						selectionButton.AutoFitWidth = autoWidth;
					}
					finally
					{
						if (transaction != null)
						{
							transaction.Dispose();
						}
					}
				}
			}
			finally
			{
				if (versionBlock != null)
				{
					versionBlock.Dispose();
				}
			}
		}

		private static void autoHeightToolStripMenuItem_Click(object Sender, object e)
		{
			// As with auto width, the checkbox value becomes the new AutoFitHeight for every
			// matching shape.
			bool check = (bool)((CheckBoxMenu)Sender).Value;
			EditActionsBase.ShowAsAutoHeightTextsNodeOnly(null, check);
		}

		/// <summary>
		/// Same version block and per-item transaction flow as the auto width methods, applied to
		/// AutoFitHeight of vector shapes.
		/// </summary>
		public static void ShowAsAutoHeightTextsNodeOnly(ICollection<string> ids, bool autoHeight)
		{
			List<VectorShape> items = NodeFilters.GetWithSelectedIds<VectorShape>(GetEditableSelection(true), ids).ToList<VectorShape>();
			ObjectSelection selection = new Quaratia.Src.UI.ObjectSelection(items);
			IDisposable versionBlock = BeginVersionBlock(selection);
			try
			{
				foreach (VectorShape vectorShape in items)
				{
					IDisposable transaction = selection.BeginTransaction(vectorShape, true);
					try
					{
						vectorShape.AutoFitHeight = autoHeight;
					}
					finally
					{
						if (transaction != null)
						{
							transaction.Dispose();
						}
					}
				}
			}
			finally
			{
				if (versionBlock != null)
				{
					versionBlock.Dispose();
				}
			}
		}

		private static void assignShortCutToolStripMenuItem_Click(object Sender, object e)
		{
			CommandPalette.Show(EditActionsBase.RecentProject, true);
		}

		private static void selectAllTextToolStripMenuItem_Click(object sender, object e)
		{
			EditActionsBase.ActiveEditForm.SelectAllText(true);
		}

		private static void trimPointsToolStripMenuItem_Click(object Sender, object e)
		{
			// Point commands are ignored while text is being edited, so the keys act on the text
			// rather than on shape points.
			if (!TextEditing.IsNotEditing(EditActionsBase.ActiveEditForm.GetActiveTextEditControl()))
			{
				return;
			}
			// With no point controller for the current selection there are no points to change, so
			// the click does nothing.
			PointController pointController = EditActionsBase.ActiveEditForm.GetSelectedPointController();
			if (pointController == null)
			{
				return;
			}
			pointController.RoundSelectedPoints(true, 3);
		}

		private static void sharpPointsToolStripMenuItem_Click(object Sender, object e)
		{
			if (!TextEditing.IsNotEditing(EditActionsBase.ActiveEditForm.GetActiveTextEditControl()))
			{
				return;
			}
			PointController pointController = EditActionsBase.ActiveEditForm.GetSelectedPointController();
			if (pointController == null)
			{
				return;
			}
			// Runs only when no text is being edited and a point controller exists, the same
			// checks as rounding above.
			pointController.SharpenSelectedPoints(true);
		}

		private static void checkAccessibilityToolstripMenu_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.ShowAccessibilityWarnings();
		}

		private static void untriPointsToolStripMenuItem_Click(object Sender, object e)
		{
			EditActionsBase.RecentProject.UntriPoints();
		}

		private static void styleEditorToolStripMenuItem_Click(object Sender, object e)
		{
			// Opens the style editor for the recent project in the Normal style state, with null
			// as the last argument.
			StyleEditor.Show(EditActionsBase.RecentProject, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
		}
	}
}
