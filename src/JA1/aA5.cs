/*
 * Builds a TAI panel from the data, hands it to fsxn, and hides itself whenever the panel invokes
 * OnPanelHide.
 */
namespace JA1 {
	public class aA5: nfA.afH {
		private SAr.TAI panel; 
		
		public aA5(hdw.Xdn data, bool option, bool flag=true): base(flag) {
			panel = new SAr.TAI(data, option);
			
			panel.god(OnPanelHide);
			
			fsxn(panel);
			
			dsRp(true);
		}
		
		private void OnPanelHide(object sender, System.EventArgs e) {
			this.Hide();
		}
	}
}
