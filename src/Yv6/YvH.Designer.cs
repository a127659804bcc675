using System;
using System.Collections.Generic;


namespace Yv6
{
	public class YvH : mEc.hEL
	{
		#region Variable Declarations
		private eCr.MCy headerLabel;
		private nCs.HCP masterNameTextBox;
		private LOj.XOw autoNameCheckBox;
		private string masterName;
		private Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode;
		#endregion
		
		#region Methods
		
		private void InitializeLayout()
		{
			GridDefinitions.GridDefinition layout = new GridDefinitions.GridDefinition();
			layout.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit});
			layout.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
			layout.vYrz(10d);
			
			eCr.MCy header = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			header.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(108048));
			headerLabel = header;
			
			cwp.AwM nameRow = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			nameRow.Vertical = false;
			nameRow.NYxC(5d);
			
			eCr.MCy nameLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			nameLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(108198));
			
			nCs.HCP textBox = new nCs.HCP();
			textBox.Width = 200d;
			masterNameTextBox = textBox;
			
			LOj.XOw checkBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			checkBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(108238));
			autoNameCheckBox = checkBox;
			
			masterNameTextBox.Text = g7At();
			masterNameTextBox.uq8N(new EventHandler(OnMasterNameTextChanged));
			
			nameRow.LYU6(new Qw3.kwG[]{nameLabel,
				masterNameTextBox});
			layout.LYU6(new Qw3.kwG[]{headerLabel,
				nameRow});
			g7NS(autoNameCheckBox);
			Content = layout;
		}
		
		private void OnMasterNameTextChanged(object sender, System.EventArgs e)
		{
			D7Az(masterNameTextBox.Text);
		}
		
		private void OnFocusMasterName(object sender, System.EventArgs e)
		{
			masterNameTextBox.Focus();
			masterNameTextBox.SelectAll();
		}
		
		private void OnAutoNameCheckChanged(object sender, System.EventArgs e)
		{
			if ( autoNameCheckBox.State == Quaratia.Platform.ButtonState.Selected )
			{
				Gei.deX.AutoNameMasters = true;
			}
		}
		#endregion
		
		#region Properties
		[System.Runtime.CompilerServices.SpecialName]
		public string g7At ()
		{
			return masterName;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void D7Az (string value)
		{
			masterName = value;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.ObjectPersistanceContext.MasterMode O76j ()
		{
			return masterMode;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void c767 (Quaratia.Platform.ObjectPersistanceContext.MasterMode value)
		{
			masterMode = value;
		}
		#endregion
	}
}
