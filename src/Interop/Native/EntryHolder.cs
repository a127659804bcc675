/*
 * Wraps a single window message value as the struct's only field.
 */
using System.Runtime.CompilerServices;
using NativeMessages;

namespace Interop.Native
{
	internal struct EntryHolder
	{
		public WindowMessage Value;
	}
}
