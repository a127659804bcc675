/*
 * Holds a settable R1FZ configuration and an ApplyConfiguration step.
 */
using System.Diagnostics.CodeAnalysis;
using l1FS;

namespace Contracts
{
	public interface IConfigurable
	{
		R1FZ Configuration
		{
			get;
			set;
		}

		void ApplyConfiguration();
	}
}
