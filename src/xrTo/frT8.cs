/*
 * Wraps a WinForms IDataObject behind the wrEz.ArEl members. Each get, presence check, format list
 * and set call is forwarded unchanged to the object given to the constructor.
 */
namespace xrTo
{
    public class frT8 : wrEz.ArEl
    {
        private System.Windows.Forms.IDataObject dataObject;
        [System.Runtime.CompilerServices.SpecialName]
        public System.Windows.Forms.IDataObject wIIv()
        {
            return dataObject;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetDataObject(System.Windows.Forms.IDataObject value)
        {
            dataObject = value;
        }
        /// <summary>
        /// The data object is stored as given; if it is null, every later forwarding call throws
        /// NullReferenceException.
        /// </summary>
        public frT8(System.Windows.Forms.IDataObject dataObject)
        {
            SetDataObject(dataObject);
        }
        public object SFRl(string format)
        {
            return wIIv().GetData(format);
        }
        public bool UFR9(string format)
        {
            return wIIv().GetDataPresent(format);
        }
        public string[] EFRL()
        {
            return wIIv().GetFormats();
        }
        public void JFRD(string format, object data)
        {
            wIIv().SetData(format, data);
        }
    }
}
