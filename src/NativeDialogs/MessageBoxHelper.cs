/*
 * Builds text for native message boxes and passes it to User32Helper.MessageBox, using a title
 * from lLQ0.ELQe.ULf1 whenever the caller gives none.
 */
namespace NativeDialogs
{
	public class MessageBoxHelper
	{
		/// <summary>
		/// A msgObj that is not an exception shows caption as given, or a prefix plus msgObj's text
		/// (a fallback if msgObj is null); an exception shows its message (a fallback if null)
		/// after the prefix, or after caption and a separator, followed by its stack trace.
		/// </summary>
		public static Quaratia.Win32Wrapper.User32.MessageBoxResult ShowError(object msgObj, string caption = null, string title = null, nint parentHwnd = default(nint), Quaratia.Win32Wrapper.User32.MessageBoxFlags flags = Quaratia.Win32Wrapper.User32.MessageBoxFlags.MB_ICONSTOP | Quaratia.Win32Wrapper.User32.MessageBoxFlags.MB_SYSTEMMODAL)
		{
			if (title == null)
			{
				title = lLQ0.ELQe.ULf1(12198);
			}
			System.Exception ex = msgObj as System.Exception;
			if (ex == null)
			{
				string text = caption;
				if (caption == null)
				{
					text = lLQ0.ELQe.ULf1(557350) + (msgObj?.ToString() ?? lLQ0.ELQe.ULf1(557418));
				}
				return NativeUser32.User32Helper.MessageBox(parentHwnd, text, title, flags);
			}
			string message = ex.Message ?? lLQ0.ELQe.ULf1(557494);
			string text2;
			if (caption == null)
			{
				text2 = lLQ0.ELQe.ULf1(557350) + message;
			}
			else
			{
				text2 = caption + lLQ0.ELQe.ULf1(12774) + message;
			}
			return NativeUser32.User32Helper.MessageBox(parentHwnd, text2 + lLQ0.ELQe.ULf1(557564) + ex.StackTrace, title, flags);
		}

		/// <summary>
		/// message is passed through unchanged; only a null title is replaced.
		/// </summary>
		public static Quaratia.Win32Wrapper.User32.MessageBoxResult Show(object message, string title = null, nint parentHwnd = default(nint), Quaratia.Win32Wrapper.User32.MessageBoxFlags flags = Quaratia.Win32Wrapper.User32.MessageBoxFlags.MB_ICONINFORMATION)
		{
			if (title == null)
			{
				title = lLQ0.ELQe.ULf1(557598);
			}
			return NativeUser32.User32Helper.MessageBox(parentHwnd, message, title, flags);
		}
	}
}
