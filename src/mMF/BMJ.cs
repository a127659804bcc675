using ISP;
using lMo;

namespace mMF
{
	public abstract partial class BMJ: tMk.YMN
	{
		/// <summary>
		/// A handle of the controller's object, registered with the controller's mode.
		/// </summary>
		protected BMJ(fM3.UMV owner): base(owner.eyvC, owner.Wyv3())
		{
		}
	}
}
