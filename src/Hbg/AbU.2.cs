using aTy;
using wTM;

namespace Hbg {
	// The part of AbU that uses the row editor wTM.fTi, whose action panels are lost.
	public partial class AbU {
		partial void ShowActionEditor(HTb hTb)
		{
			fTi fTi = (fTi)hTb.CreateView();
			fTi.ahso();
			propertiesPanel.Content = fTi.JhsN();
		}
	}
}
