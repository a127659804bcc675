/*
 * Internal struct that wraps a single fxKW value in a public field.
 */
using YxKp;

namespace Prototyping.Native
{
	internal struct HandleWrapper
	{
		public fxKW Value;
	}
}
