using System;

namespace Quaratia.Platform
{
    /// <summary>
    /// The flags to be used in a container to tell an filter
    /// to include or exclude different widget types.
    /// </summary>
	[Flags]
    public enum Containers
    {
		/// <summary>
		/// Invalid is bit 1 and is left out of every composite below.
		/// </summary>
		None = 0,
		Invalid = 1,
        Master = 2,
		DynamicPanel = 4,
		Repeater = 8,
		Layer = 16,
		/// <summary>
		/// All is 30, which is Master | DynamicPanel | Repeater | Layer.
		/// </summary>
		All = 30,
		/// <summary>
		/// NotMaster is 28, which is All without Master.
		/// </summary>
		NotMaster = 28,
		/// <summary>
		/// NotRepeater is 22, which is All without Repeater.
		/// </summary>
		NotRepeater = 22       
    }
}
