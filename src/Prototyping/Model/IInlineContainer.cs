/*
 * Exposes nested inline containers and a separate sequence of added inlines.
 */
using System.Collections.Generic;

using a9v;

namespace Prototyping.Model
{
	public interface IInlineContainer
	{
		IEnumerable<IInlineContainer> Inlines { get; }

		IEnumerable<l92> AddedInlines { get; }
	}
}
