using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace KVB
{
	/// <summary>
	/// Stream helpers of build C: whole-stream copies, byte arrays, memory copies and the gzip
	/// wrappers that packages are read and written through. Build A's twin is
	/// <c>lIcW.StreamExtensions</c>.
	/// </summary>
	public static class pVo
	{
		/// <summary>
		/// Rewinds the source and copies all of it into the target; the target is rewound when it
		/// can seek, so it reads from its start.
		/// </summary>
		public static void dT37(object source, object target)
		{
			((Stream)source).Seek(0L, SeekOrigin.Begin);
			((Stream)source).CopyTo((Stream)target);
			if (((Stream)target).CanSeek)
			{
				((Stream)target).Seek(0L, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// A memory stream gives its whole contents; any other stream is copied from its current
		/// position.
		/// </summary>
		public static byte[] oT3o(object stream)
		{
			MemoryStream memory = stream as MemoryStream;
			if (memory != null)
			{
				return memory.ToArray();
			}
			MemoryStream buffer = new MemoryStream();
			((Stream)stream).CopyTo(buffer);
			return buffer.ToArray();
		}

		/// <summary>
		/// Copies from the source's current position into a new memory stream, rewound to its
		/// start.
		/// </summary>
		public static MemoryStream ET3H(object stream)
		{
			MemoryStream memoryStream = new MemoryStream();
			((Stream)stream).CopyTo(memoryStream);
			memoryStream.Seek(0L, SeekOrigin.Begin);
			return memoryStream;
		}

		/// <summary>
		/// A stream that compresses what is written to it with gzip into the given stream.
		/// </summary>
		public static Stream pT3d(object stream)
		{
			return new GZipOutputStream((Stream)stream);
		}

		/// <summary>
		/// A stream that reads the given gzip stream decompressed.
		/// </summary>
		public static Stream jT39(object stream)
		{
			return new GZipInputStream((Stream)stream);
		}
	}
}
