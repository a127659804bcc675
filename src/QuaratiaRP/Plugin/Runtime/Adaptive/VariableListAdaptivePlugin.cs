/*
 * Abstract base for variable-list adaptive plugins. The constructor sets visibility, a borderless
 * panel, a small left margin and no mobile adaptation, and assigning Configuration stores it and
 * caches the variable-list settings that subclasses read and write.
 */
using Quaratia.Platform;
using Quaratia.Plugin;
using QuaratiaRP.Common.Presentation.Controls;

namespace QuaratiaRP.Plugin.Runtime.Adaptive
{
	public abstract class VariableListAdaptivePlugin : AbstractAdaptivePlugin
	{
		protected VariableListSettings settings;
		protected ISitePluginConfiguration pluginConfiguration;

		protected VariableListAdaptivePlugin()
		{
			IsVisible = true;
			PanelStyle = Quaratia.Platform.BorderStyle.None;
			NoAdaptiveToMobileBehavior = true;
			Margin = new Thickness(5d, 0d, 0d, 0d);
		}

		public virtual ISitePluginConfiguration Configuration
		{
			get
			{
				return this.pluginConfiguration;
			}
			set
			{
				this.pluginConfiguration = value;
				this.settings = this.pluginConfiguration.GetSettings().GetVariableListSettings();
			}
		}
	}
}
