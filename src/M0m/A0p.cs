namespace M0m
{
	/// <summary>
	/// Pen tool (the tool set's fOS4). While open it draws a new vector path, point by point,
	/// through the highlighter's active path; once closed it edits the points of
	/// that path. Build C holds the same tool as OSi.xSy.
	/// </summary>
	public class A0p : P09.T0R
	{
		private bool closed;

		public A0p(sQP.HQ4 model) : base(model)
		{
		}

		/// <summary>
		/// True once the path is closed or an existing shape is edited; the toolbar then shows the
		/// vector edit command instead of the vector command.
		/// </summary>
		public bool HORQ()
		{
			return this.closed;
		}

		/// <summary>
		/// Ends drawing: the tool stays active and edits the points of the closed path. The editor
		/// is told, so the toolbar switches to the vector edit command.
		/// </summary>
		public void vORS()
		{
			this.closed = true;
			this.LOSG.oGp2();
		}
	}
}
