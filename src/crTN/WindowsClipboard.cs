/*
 * Connects the app's clipboard content type to the WinForms clipboard. Setting unwraps the native
 * DataObject and stores it. Getting converts the current clipboard object back. A read that fails
 * with a COMException is retried once after yielding the thread. If both attempts fail, the result
 * is a new p5v(false).
 */
namespace crTN
{
	using b5T;
	using DirectXInterop;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;
	using xOS;

	public class WindowsClipboard : xOn
	{
		public void setClipboardContent(p5v clipboardContent)
		{
			var dataObj = clipboardContent.vqlO().NativeObject as DataObject;

            // Content whose native object is not a WinForms DataObject is ignored, and the
            // clipboard is left unchanged.
            if (dataObj != null)
			{
				Clipboard.SetDataObject(dataObj);
			}
		}

				
        public p5v getClipboardContent()
        {
            p5v clipboardData;
            try
            {
                clipboardData = PlatformExtensions.FromWinFormsDataObject(Clipboard.GetDataObject());
                return clipboardData;
            }
            catch (COMException)
            {
                // Sleep(0) gives up the rest of the time slice before the second and last attempt.
                Thread.Sleep(0);

                try
                {
                    clipboardData = PlatformExtensions.FromWinFormsDataObject(Clipboard.GetDataObject());
                    return clipboardData;
                }
                catch (COMException)
                {

                }
            }

            return new p5v(false);
        }	
	}
}
