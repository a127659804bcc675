/*
 * Package contract made of a project Guid, a package Guid, an XAA4 diagram and a name.
 */
using System;
using System.Runtime.CompilerServices;
using HAA8;

namespace Contracts
{
	public interface IPackage
	{
		Guid GetProjectId();

		Guid PackageId
		{
			get;
		}

		XAA4 Diagram
		{
			get;
		}

		string Name
		{
			get;
		}
	}
}
