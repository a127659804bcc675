namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// The member of IxSetAdaptiveViewAction that waits on pieces the tree lacks: IxAction has no
	/// InvalidateEnabledState to override, and the function editor (GetFunctionEditor,
	/// AdaptiveViewEditor) and the map's Refresh/Find are declared nowhere. Nothing in the tree calls it.
	/// </summary>
	public partial class IxSetAdaptiveViewAction
	{
		protected override void InvalidateEnabledState()
		{
			base.InvalidateEnabledState();
			// The map is refreshed only while an adaptive view editor is the function editor.
			if (this.GetFunctionEditor() is AdaptiveViewEditor)
			{
				IxMap.Refresh(IxMap.Find(this));
			}
		}
	}
}
