/*
 * View with a read-only Name and a Load event.
 */
using System;

namespace Prototyping.Windows
{
	public interface INamedView
	{
		string Name { get; }

		event EventHandler Load;
	}
}
