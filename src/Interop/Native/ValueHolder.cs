/*
 * Holds one sLYg value as its only field.
 */
using System.Runtime.CompilerServices;
using kLYN;

namespace Interop.Native
{
	internal struct ValueHolder
	{
		public sLYg Value;
	}
}
