/*
 * Handler signature that receives a wxSZ window exception value.
 */
using Quaratia.Win32Wrapper;

using IxS6;

namespace Prototyping.Windows
{
	public delegate void WindowExceptionHandler(wxSZ windowException);
}
