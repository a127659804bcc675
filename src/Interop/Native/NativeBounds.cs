/*
 * Holds three gLh9.lLhs values, named First, Second and Third.
 */
namespace Interop.Native
{
	public struct NativeBounds
	{
		public gLh9.lLhs First;

		public gLh9.lLhs Second;

		public gLh9.lLhs Third;
	}
}
