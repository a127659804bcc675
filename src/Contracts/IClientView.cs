/*
 * Contract over a settable aVnH client, with its vMhe state, a Guid id, and connection and
 * read-only checks.
 */
using System;
using rVnT;
using qMh0;

namespace Contracts
{
	public interface IClientView
	{
		aVnH Client
		{
			get;
			set;
		}

		vMhe GetState();

		Guid GetId();

		bool IsConnected();

		bool IsReadOnly();
	}
}
