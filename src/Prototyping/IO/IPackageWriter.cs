/*
 * Package writing contract: opens write streams by metadata item or by path segments, lists
 * metadata items for a new owner, and closes with an option to keep the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

using VV5;

namespace Prototyping.IO
{
	public interface IPackageWriter
	{
		void Close(bool retainStream);

		Stream GetWriteStream(HVg metadataItem);

		Stream GetWriteStream(params string[] path);

		List<HVg> GetMetadataItems(Guid newOwnerId);
	}
}
