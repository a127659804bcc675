/*
 * Adapter that forwards each call to a Windows Forms IDataObject. The constructor does not check
 * for null, so a null argument fails only on the first forwarded call.
 */
using System.Windows.Forms;
using NxZx;

namespace Quaratia.Platform.WF
{
	public class WinFormsDataObject : FxZs
	{
		private IDataObject dataObject;
		public IDataObject GetDataObject()
		{
			return dataObject;
		}
		private void SetDataObject(IDataObject value)
		{
			dataObject = value;
		}
		public WinFormsDataObject(IDataObject data)
		{
			VxDz.txDm.oWct5B();
			SetDataObject(data);
		}
		public object sCnb(string format)
		{
			return GetDataObject().GetData(format);
		}
		public bool CCnO(string format)
		{
			return GetDataObject().GetDataPresent(format);
		}
		public string[] PCnm()
		{
			return GetDataObject().GetFormats();
		}
		public void GCn3(string format, object data)
		{
			GetDataObject().SetData(format, data);
		}
	}
}
