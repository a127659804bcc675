/*
 * Describes a design object by its Guid id, owning IPackage, type, friendly, plain and display
 * names, child objects, XAA4 diagram, size, location, placement flag and supported IxEventType
 * values, with an IsValid check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using HAA8;
using Size2D = global::Geometry.Size2D;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace Contracts
{
	public interface IDesignObject
	{
		Guid GetId();

		IPackage GetPackage();

		string TypeName
		{
			get;
		}

		string FriendlyTypeName
		{
			get;
		}

		string Name
		{
			get;
		}

		string DisplayName
		{
			get;
		}

		IEnumerable<IDesignObject> SubObjects
		{
			get;
		}

		XAA4 GetDiagram();

		Size2D Size
		{
			get;
		}

		/// <summary>
		/// Location is a Quaratia.Geometry.Vector2D through the dAPE alias, and Size is a
		/// Geometry.Size2D.
		/// </summary>
		dAPE Location
		{
			get;
		}

		bool Placed
		{
			get;
		}

		IEnumerable<IxEventType> SupportedIxEventTypes
		{
			get;
		}

		bool IsValid();
	}
}
