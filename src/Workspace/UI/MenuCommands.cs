/*
 * Builds a regular-size panel command for one target view, with new property storage, a (20, 0)
 * margin, zero menu width and an empty icon.
 */
using Quaratia.Platform;
using Rhino;
namespace Workspace.UI
{	public class CommandBindingWorkspaceAddObjectWorkView : CommandBindingWorkspaceAdd
	{	public readonly View TargetView;
		public CommandBindingWorkspaceAddObjectWorkView(View view, string text, string toolTip) : base(text, ControlSize.Regular, false, true, ControlContext.Panel)
		{	Demand.Set();
			Storage = Caching.Property.Create();
			SetMargin(new Point(20d, 0d));
			TargetView = view;
			SetMenuWidth(0d);
			ToolTip = toolTip;
			SetIcon("");
			// Adds the adaptive bar as an export target beside the panel context given to the base
			// constructor.
			AddExportType(ControlContext.AdaptiveBar);
		}
	
		public bool DirectWithScripting { get; set; }
	
		public bool DirectWithParameters { get; set; }
	
		public Caching.Property Storage { get; set; }
	}
}
