namespace Quaratia.AxDM.MutableStyle {
	/// <summary>
	/// A state style that changes at run time; IxStyle counts these as default when it tests
	/// IsMostlyDefault.
	/// </summary>
	public abstract class IxMutableStyle : IxStyleBase {
		protected IxMutableStyle(IInternalOwner owner, string name, bool isDefault = false) : base(owner, name, isDefault) {
		}
	}
}
