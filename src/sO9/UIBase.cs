using KOt;
using Qw3;

namespace sO9
{
	/// <summary>
	/// Empty class; all members come from GOI of kwG.
	/// </summary>
	public class UIBase : GOI<kwG>
	{
	}
}
