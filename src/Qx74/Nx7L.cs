namespace Qx74
{
	/// <summary>
	/// A snapshot of a painter's state (transform, clip and opacity layers) that the painter's Save
	/// gives out and its restore call takes back. Each painter keeps what it needs in its own
	/// implementation, so the snapshot itself has no members.
	/// </summary>
	public interface Nx7L
	{
	}
}
