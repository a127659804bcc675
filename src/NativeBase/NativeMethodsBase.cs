/*
 * Declares an empty abstract base class with no members or behaviour.
 */
namespace NativeBase
{
	public abstract class NativeMethodsBase
	{
	}
}
