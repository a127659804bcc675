/*
 * Diagram object that also lists its panel state identifiers and its panel state packages.
 */
using System;
using System.Collections.Generic;

using pxdB;

namespace Prototyping.Model
{
	public interface IPanelObject : IDiagramObject
	{
		IEnumerable<Guid> PanelStateIds { get; }

		IEnumerable<IPackage> PanelStates { get; }
	}
}
