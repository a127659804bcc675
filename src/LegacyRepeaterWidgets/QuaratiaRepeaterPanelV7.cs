using Quaratia.DocumentModel.Objects;

namespace LegacyRepeaterWidgets
{
	/// <summary>
	/// Only a parameterless constructor over QuaratiaPanel; all behaviour comes from the base
	/// class.
	/// </summary>
	public class QuaratiaRepeaterPanelV7 : QuaratiaPanel
	{
		public QuaratiaRepeaterPanelV7()
		{
		}
	}
}
