/*
 * Internal view of URI parts as strings: absolute path and URI, authority, host and DNS-safe host,
 * fragment, local path, path with query, query and scheme.
 */
using System.Runtime.CompilerServices;

namespace Contracts
{
	internal interface IUriInfo
	{
		string GetAbsolutePath();

		string AbsoluteUri
		{
			get;
		}

		string GetAuthority();

		string GetDnsSafeHost();

		string GetFragment();

		string Host
		{
			get;
		}

		string GetLocalPath();

		string GetPathAndQuery();

		string GetQuery();

		string GetScheme();
	}
}
