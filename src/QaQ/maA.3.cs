namespace QaQ
{
	#region Usings

	using System.Collections.Generic;

	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;

	#endregion

	/// <summary>
	/// The parts of the sitemap pane that wait on missing members: the team items of dax.tas
	/// (etoI, UtoF, NtoC, Btod, sto7, Itof; their texts are build C hidden strings that no code in
	/// the tree names) and FlowGenerator.GenerateTreeFlowToDiagram (it needs the lost FlowNode
	/// tree).
	/// </summary>
	public partial class maA
	{
		partial void AddTeamItems(yxTX.GxTp menu)
		{
			menu.aWoN(new mxTP.VxTl[] {
				this.etoI(),
				this.UtoF(),
				this.NtoC(),
				this.Btod(),
				this.sto7(),
				this.Itof()
			});
		}

		/// <summary>
		/// Generation only starts after the style dialog returns OK.
		/// </summary>
		partial void GenerateFlow(iFk.TreeMapNode branchRoot, yFn.SFf page, iHx.QHs mainWindow)
		{
			var dialog = new global::Quaratia.UI.Dialogs.FlowStyleDialog();
			if (dialog.Khp2() != AxDialogResult.OK)
			{
				return;
			}

			FlowGenerator generator = new FlowGenerator(dialog.SelectedStyle);

			PM6.RMZ pageEditor = mainWindow.Editor;

			// The flow is built from the focused branch root against the whole sitemap, and the
			// result is placed in the main window's editor, not in this pane's DiagramEditor.
			IEnumerable<YJv.oJ2> nodes = generator.GenerateTreeFlowToDiagram(branchRoot, this.Client.rCA5().Sitemap, page);

			pageEditor.DMYs(nodes, default(global::Geometry.Vector2D), null, null, null, default(int?), false);
		}
	}
}
