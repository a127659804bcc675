namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// Names of action parameters that action filters list next to their literal names
	/// ("targetType", "isWidget", "repeaterScope", ...).
	/// </summary>
	public static class ParamNames
	{
		public const string Path = "path";
	}
}
