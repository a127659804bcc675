/*
 * Copy returns an object, optionally under a new GOad owner; the owner defaults to null.
 */
namespace Contracts
{
	public interface ICopyable
	{
		object Copy(cOam.GOad newOwner = null);
	}
}
