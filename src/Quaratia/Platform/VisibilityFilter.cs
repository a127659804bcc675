namespace Quaratia.Platform
{
	public enum VisibilityFilter
	{
		/// <summary>
		/// Both is 0, so a default filter shows hidden and visible items.
		/// </summary>
		Both = 0,
		Visible = 1,
		Hidden = 2
	}
}
