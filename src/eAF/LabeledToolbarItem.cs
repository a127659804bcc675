/*
 * Adds a caption built from DisplayName to a toolbar item. Its visibility follows Yd3.iBO, and
 * after UpdateAppearance also showLabel.
 */
using Quaratia.Platform;
using GnV;
using HAk;
using pdN;
using V0H;

namespace eAF
{
	public abstract class LabeledToolbarItem : ToolbarItem
	{
		private readonly TextLabel label;

		protected TextLabel GetLabel()
		{
			return label;
		}

		protected LabeledToolbarItem(string name, string displayName, bool isDefault = true, bool persistVisibility = false)
			: base(name, displayName, isDefault, persistVisibility)
		{
			label = CreateLabel();
		}

		private TextLabel CreateLabel()
		{
			// The text is read once here, so later SetDisplayName calls leave the caption
			// unchanged.
			return new TextLabel(DisplayName, null, AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Micro, true)
			{
				Visible = Yd3.iBO
			};
		}

		protected static VnM.jni CreateGroup(params JnP[] withControls)
		{
			return new VnM.jni(true, 3.0, false, withControls);
		}

		public override void UpdateAppearance()
		{
			// Hidden whenever showLabel is false.
			GetLabel().Visible = (GetShowLabel() ? Yd3.iBO : false);
		}
	}
}
