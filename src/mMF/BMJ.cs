using ISP;
using lMo;

namespace mMF
{
	public abstract partial class BMJ: tMk.YMN
	{
	}
}
