namespace Uuh
{
	/// <summary>
	/// A button that fires its command when clicked; the geometry editor's align and boolean
	/// buttons (hus.Qqz) set its image, tool tip and starting state.
	/// </summary>
	public class eua : Eff.wfO
	{
		private readonly jxTc.fxTB command;

		public eua(jxTc.fxTB command)
		{
			VxDz.txDm.oWct5B();
			this.command = command;
			osDP(OnClick);
		}

		private void OnClick(object sender, C20.a2t e)
		{
			command.Fire();
		}
	}
}
