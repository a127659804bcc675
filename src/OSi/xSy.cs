namespace OSi
{
	using Quaratia.DocumentModel.Objects;
	using OSb;
	using PM6;
	using uSF;
	using Wgh;

	/// <summary>
	/// Pen tool (the editor's third tool). While open it draws a new vector path, point by point,
	/// through the highlighter's active shape controller; once closed it edits the points of that
	/// path, or of the selected vector shape. Build B holds the same tool as M0m.A0p.
	/// </summary>
	public class xSy : InteractionState
	{
		private bool closed;

		public xSy(RMZ editor) : base(editor)
		{
			VxDz.txDm.oWct5B();
		}

		/// <summary>
		/// True once the path is closed or an existing shape is edited; the toolbar then shows the
		/// vector edit command instead of the vector command.
		/// </summary>
		public bool Eyxa()
		{
			return this.closed;
		}

		/// <summary>The controller of the shape being drawn or edited; null when there is none.</summary>
		public VSR JyxP()
		{
			return this.GetHighlighter().ActiveShapeController;
		}

		/// <summary>
		/// Makes this the editor's tool. With editExisting the first selected vector shape is edited;
		/// otherwise no controller is active, so the next press starts a new path. The controller is
		/// set up after the switch, because it builds its point handles only while this tool is
		/// active.
		/// </summary>
		public void Tyxy(bool editExisting, RMZ editor)
		{
			this.closed = editExisting;
			editor.bMnV(this, true, false);
			VSR controller = null;
			if (editExisting)
			{
				controller = editor.pMp3().GetVectorShapeController(zgc.First<VectorShape>(zgc.ATu5<VectorShape>(editor.Selection)));
			}
			editor.pMp3().SetActiveShapeController(controller);
			if (controller != null)
			{
				controller.UyO2();
			}
		}

		/// <summary>
		/// Ends drawing: the tool stays active and edits the points of the closed path. The editor
		/// is told, so the toolbar switches to the vector edit command.
		/// </summary>
		public void CyxT()
		{
			this.closed = true;
			this.editor.sMnH();
		}

		/// <summary>
		/// Finishes the current path (an unkept path with fewer than two segments is undone) and
		/// returns to the previous tool.
		/// </summary>
		public void qyxs(bool keep)
		{
			VSR controller = this.JyxP();
			if (controller != null)
			{
				controller.fyO9(keep);
			}
			this.editor.qMnf();
		}

		/// <summary>
		/// Leaving the tool ends the edit of the active controller and drops it, so no later tool
		/// sees a stale controller.
		/// </summary>
		public override void xCUR(RMZ editor, InteractionState next)
		{
			VSR controller = this.JyxP();
			if (controller != null)
			{
				controller.OyOf();
				this.GetHighlighter().SetActiveShapeController(null);
			}
			base.xCUR(editor, next);
		}
	}
}
