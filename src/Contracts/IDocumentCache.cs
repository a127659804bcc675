/*
 * Disposable store of GOad documents keyed by a project Guid and an optional package Guid, which
 * defaults to Guid.Empty; Get also takes an optional create value.
 */
using System;
using cOam;

namespace Contracts
{
	public interface IDocumentCache : IDisposable
	{
		GOad this[Guid projectId, Guid packageId = default]
		{
			get;
			set;
		}

		bool ContainsKey(Guid projectId, Guid packageId = default, bool strict = false);

		GOad Get(Guid projectId, Guid packageId = default, GOad create = null);

		IPackage GetPackage(Guid projectId, Guid packageId = default);

		void Clear();
	}
}
