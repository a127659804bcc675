namespace Quaratia.AxDM {
	/// <summary>
	/// The owner a style is made for (build C's package gzw.qzn plays this part for its styles).
	/// </summary>
	public interface IInternalOwner {
	}
}
