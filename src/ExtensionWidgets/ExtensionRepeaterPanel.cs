/*
 * A panel item that stands for a Publication. It keeps its text equal to the publication's display
 * name and picks an extension icon for one publication kind. BeginEdit opens the editor panel.
 * Setting PublicationInfo moves the Changed subscription from the old publication to the new one,
 * and Dispose clears it.
 */
using System;
using Quaratia.DocumentModel.Objects;
using lLQ0;

namespace ExtensionWidgets
{
	public class ExtensionRepeaterPanel : CostumPanel
	{
		private ExtensionRepeater client;
		private Publication publicationInfo;

		public new ExtensionRepeater Client
		{
			get => client;
			set
			{
				client = value;
			}
		}

		protected ObjectPanel EditorPanel => (ObjectPanel)Panel;

		public override void BeginEdit()
		{
			EditorPanel.Edit();
		}

		public override IconImage DisplayIcon
		{
			get
			{
				if (PublicationInfo.Kind == ELQe.ULf1(2338))
				{
					return IconLibrary.Instance.ExtensionIcon;
				}
				return base.DisplayIcon;
			}
		}

		public Publication PublicationInfo
		{
			get => publicationInfo;
			set
			{
				// The old publication is detached first, so a replaced publication no longer
				// rewrites this item's text.
				if (publicationInfo != null)
				{
					publicationInfo.Changed -= PublicationInfo_Changed;
				}
				publicationInfo = value;
				if (publicationInfo != null)
				{
					publicationInfo.Changed += PublicationInfo_Changed;
					Text = publicationInfo.DisplayName;
					// Text and kind are only applied for a non-null value; setting null leaves the
					// item's text unchanged.
					ApplyKind(value.Kind);
				}
			}
		}

		public override Guid AssociatedPackageId => publicationInfo?.PackageId ?? Guid.Empty;

		public override void Dispose()
		{
			base.Dispose();
			// Assigning null goes through the setter, which detaches the Changed handler.
			PublicationInfo = null;
		}

		private void PublicationInfo_Changed(object sender, EventArgs e)
		{
			Text = PublicationInfo.DisplayName;
			Panel.UpdateItem(this, -1);
		}

		public override bool IsResizable => false;
	}
}
