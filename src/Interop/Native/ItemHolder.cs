/*
 * Holds one tLB8 value as its only field.
 */
using System.Runtime.CompilerServices;
using wLBJ;

namespace Interop.Native
{
	internal struct ItemHolder
	{
		public tLB8 Value;
	}
}
