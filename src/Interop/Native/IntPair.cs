/*
 * Plain pair of ints, laid out as First then Second.
 */
using System.Runtime.CompilerServices;

namespace Interop.Native
{
	public struct IntPair
	{
		public int First;

		public int Second;
	}
}
