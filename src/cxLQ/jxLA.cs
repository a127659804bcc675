using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace cxLQ
{
    /// <summary>
    /// The Windows clipboard (build C's port of the readable crTN.WindowsClipboard). Only data
    /// whose native object is a DataObject is put on it.
    /// </summary>
    public class jxLA : itG.bt8
    {
        public void mCnH(I2Z.b24 data)
        {
            var dataObj = data.HvR3().NativeObject as DataObject;
            // Other native object types are ignored and the clipboard is left as it was.
            if (dataObj != null)
            {
                Clipboard.SetDataObject(dataObj);
            }
        }

        /// <summary>
        /// A COMException while the clipboard is held elsewhere gets one immediate retry; if that
        /// fails too, an empty data object is returned.
        /// </summary>
        public I2Z.b24 fC6y()
        {
            try
            {
                return new I2Z.b24(new Quaratia.Platform.WF.WinFormsImageData(Clipboard.GetDataObject()));
            }
            catch (COMException)
            {
                Thread.Sleep(0);
                try
                {
                    return new I2Z.b24(new Quaratia.Platform.WF.WinFormsImageData(Clipboard.GetDataObject()));
                }
                catch (COMException)
                {
                }
            }
            return new I2Z.b24(false);
        }
    }
}
