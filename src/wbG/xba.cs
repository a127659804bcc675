namespace wbG
{
	/// <summary>
	/// An editor that takes a newly chosen path (build B's twin is aMA.wMS, whose view models hand
	/// the chosen path on through it).
	/// </summary>
	public interface xba<T>
	{
		void dCsH(T path);
	}
}
