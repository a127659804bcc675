/*
 * Copy returns an object; omitting newOwner passes null.
 */
using gzw;

namespace Prototyping.Model
{
	public interface ICopyable
	{
		object Copy(qzn newOwner = null);
	}
}
