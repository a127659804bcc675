/*
 * Extension helpers that take object, cast it to Stream, and copy, buffer, GZip-wrap or inspect
 * it, so a non-Stream argument fails at the cast. CopyAllTo, CopyAllFrom and IsGZip seek to the
 * start and need seekable streams, while ToMemoryStream and the fallback path of ToByteArray read
 * only from the current position onward.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.GZip;
using Ext.IO.Streams;

namespace lIcW
{
	public static class StreamExtensions
	{
		private static readonly byte[] GZipMagic = new byte[2] { 31, 139 };

		public static void CopyAllTo(object source, object target)
		{
			((Stream)source).Seek(0L, SeekOrigin.Begin);
			((Stream)source).CopyTo((Stream)target);
			if (((Stream)target).CanSeek)
			{
				((Stream)target).Seek(0L, SeekOrigin.Begin);
			}
		}

		public static byte[] ToByteArray(this object stream)
		{
			ChecksumOutputStream pooled = stream as ChecksumOutputStream;
			if (pooled != null)
			{
				return pooled.GetBytes();
			}
			// MemoryStream.ToArray returns the whole buffer regardless of Position, whereas other
			// streams are copied from their current position into a new ChecksumOutputStream.
			MemoryStream memory = stream as MemoryStream;
			if (memory != null)
			{
				return memory.ToArray();
			}
			ChecksumOutputStream buffer = new ChecksumOutputStream();
			((Stream)stream).CopyTo(buffer);
			return buffer.GetBytes();
		}

		public static void CopyAllFrom(object target, object source)
		{
			((Stream)source).Seek(0L, SeekOrigin.Begin);
			((Stream)target).Seek(0L, SeekOrigin.Begin);
			((Stream)source).CopyTo((Stream)target);
		}

		public static Stream CreateGZipOutput(this object stream)
		{
			return new GZipOutputStream((Stream)stream);
		}

		public static Stream CreateGZipInput(this object stream)
		{
			return new GZipInputStream((Stream)stream);
		}

		public static MemoryStream ToMemoryStream(this object stream)
		{
			MemoryStream memoryStream = new MemoryStream();
			((Stream)stream).CopyTo(memoryStream);
			memoryStream.Seek(0L, SeekOrigin.Begin);
			return memoryStream;
		}

		public static bool IsGZip(this object stream)
		{
			((Stream)stream).Seek(0L, SeekOrigin.Begin);
			// A stream shorter than two bytes leaves zeros in the array, so it reports false
			// rather than throwing.
			byte[] array = new byte[2];
			((Stream)stream).Read(array, 0, 2);
			((Stream)stream).Seek(0L, SeekOrigin.Begin);
			return array.SequenceEqual(GZipMagic);
		}

		/// <summary>
		/// Compares 8 bytes at a time, then a 4-, 2- and 1-byte tail chosen by the low bits of
		/// length. For length 15 that is one long, one int, one short and one byte. Length 0
		/// returns true.
		/// </summary>
		private static unsafe bool BytesEqual(byte* first, byte* second, long length)
		{
			byte* ptr = first;
			byte* ptr2 = second;
			for (long num = 0L; num < length / 8; num++)
			{
				if (*(long*)ptr != *(long*)ptr2)
				{
					return false;
				}
				ptr += 8;
				ptr2 += 8;
			}
			if ((length & 4) != 0L)
			{
				if (*(int*)ptr != *(int*)ptr2)
				{
					return false;
				}
				ptr += 4;
				ptr2 += 4;
			}
			if ((length & 2) != 0L)
			{
				if (*(short*)ptr != *(short*)ptr2)
				{
					return false;
				}
				ptr += 2;
				ptr2 += 2;
			}
			if ((length & 1) != 0L)
			{
				return *ptr == *ptr2;
			}
			return true;
		}
	}
}
