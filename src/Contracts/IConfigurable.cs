/*
 * Lets a type hold a settings object and apply it on request.
 */
using System.Diagnostics.CodeAnalysis;
using Icq;

namespace Contracts
{
	public interface IConfigurable
	{
		SpecSettings Configuration
		{
			get;
			set;
		}

		void ApplyConfiguration();
	}
}
