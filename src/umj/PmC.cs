/*
 * Wraps a stream and rewinds it to its start when it is assigned.
 */
using System.IO;
using QxsL;

namespace umj;

public class PmC : kxsj
{
	private static PmC instance;
	private Stream data;

	public PmC(Stream inputStream)
	{
		VxDz.txDm.oWct5B();
		Data = inputStream;
	}

	public Stream Data
	{
		get { return data; }
		// A null stream throws NullReferenceException here and a non-seekable one throws
		// NotSupportedException, so construction fails.
		private set
		{
			data = value;
			data.Seek(0L, SeekOrigin.Begin);
		}
	}

	internal static bool MdjI()
	{
		return instance == null;
	}

	internal static PmC tdjA()
	{
		return instance;
	}
}
