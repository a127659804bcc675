namespace Quaratia.AxDM {
	/// <summary>Handed to each style by IxStyle.UpdateName so the style can update its names.</summary>
	public class NameUpdater {
	}
}
