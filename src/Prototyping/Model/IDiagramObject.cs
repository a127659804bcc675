/*
 * Read-only description of a diagram object: identity, package info, type and display names,
 * formatting, size and location, placement, supported event types, CSS styling ability, and nested
 * sub-objects that use this same interface.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;

using pxdB;
using dxdh;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;

namespace Prototyping.Model
{
	public interface IDiagramObject
	{
		Guid UniqueIdentifier { get; }

		IPackage Info { get; }

		string TypeName { get; }

		string FriendlyTypeName { get; }

		string Name { get; }

		string DisplayName { get; }

		IEnumerable<IDiagramObject> SubObjects { get; }

		jxdc Formatting { get; }

		UxuM Size { get; }

		vxqL Location { get; }

		bool Placed { get; }

		IEnumerable<IxEventType> SupportedIxEventTypes { get; }

		bool CanApplyCSSStyle { get; }
	}
}
