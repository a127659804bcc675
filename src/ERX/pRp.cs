/*
 * Sets Content to a grid with one proportional track in each track list, holding a panel with a
 * single text label whose text goes through hVv.VV2.DT1g. The Message property returns a fixed
 * explanatory sentence through the same call.
 */
namespace ERX
{
    public class pRp : H4h.k4c
	{
		private global::MelsaVan.Models.Grid.GridTrackSizeList rootPanel;
		private V0H.TextLabel messageLabel;

		private void InitializeComponents()
		{
			rootPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			rootPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			rootPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			{
				VnM.jni tempPanel = new VnM.jni(true, 0.0, true, null);
				messageLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
				messageLabel.Text = hVv.VV2.DT1g("");
				// The label is built at Regular size and only then switched to Small here.
				messageLabel.JvrU(Quaratia.Platform.ControlSize.Small);
				tempPanel.AddControl(messageLabel, true);
				rootPanel.AddControl(tempPanel, true);
                Content = rootPanel;
            }
		}
		
		public string Message
        {
            get
            {
				return hVv.VV2.DT1g("Creates a new page in the Cloud Storage profile. This icon is only available when the Configuration Management plugin is connected and in the Cloud Storage profile.");
            }
        }
	}
}
