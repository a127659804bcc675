namespace Quaratia.Platform
{
	public enum VisibilityFilter
	{
		/// <summary>
		/// Both is 0, so a default filter shows hidden and visible items.
		/// </summary>
		Both = 0,
		Visible = 1,
		Hidden = 2,
		/// <summary>
		/// No filtering: the same value as Both, under the name the filter callers use.
		/// </summary>
		All = Both
	}
}
