/*
 * Declares the callback signature used to pass a WindowProcException to a handler.
 */
using Quaratia.Win32Wrapper;

using NativeErrors;

namespace Prototyping.Windows
{
	public delegate void WindowExceptionHandler(WindowProcException windowException);
}
