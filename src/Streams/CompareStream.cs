/*
 * Compares the bytes passed to Write or Read with the next bytes of BaseStream and never writes to
 * it. HasDifference is set on the first short read or mismatched byte. Once it is set, or while
 * BaseStream is null, Write, Read and Seek no longer touch BaseStream.
 */
using IO = System.IO;

namespace Streams
{
	/// <summary>数据流适配器。</summary>
	/// <remarks>
	/// 将读写的数据与子数据流中已有的数据进行比较，以发现内容是否不同。
	/// </remarks>
	public abstract class CompareStream : IO.Stream
	{
		protected CompareStream()
		{
			dLvA.DLvO.MTTr();
			
		    BaseStream = null;
		}
		
		/// <summary>用于比较的子数据流。</summary>
		public IO.Stream BaseStream { get; set; }
		
		/// <summary>是否已发现与子数据流的内容不一致。</summary>
		public bool HasDifference { get; private set; }
		
		/// <summary>将数据与子数据流中的数据进行比较，不写入子数据流。</summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (HasDifference || BaseStream == null) return;

			// Sized like buffer so the same offset indexes both arrays; with offset 4 and count 3,
			// bytes 4 to 6 of each are compared.
			byte[] existing = new byte[buffer.Length];

			// A short read counts as a difference, and the bytes are then not compared.
			if (BaseStream.Read(existing, offset, count) != count)
			{
				HasDifference = true;
				return;
			}

			int index = offset;

			for (; index < offset + count;)
			{
				if (buffer[index] != existing[index])
				{
					HasDifference = true;
					return;
				}
				index++;
			}
		}

		/// <summary>释放数据流。</summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the adapter also disposes BaseStream, so the adapter owns it.
			var inner = BaseStream;
			if (inner != null) inner.Dispose();
			
			base.Dispose(disposing);
		}

		/// <summary>将缓冲区中的数据与子数据流中的数据进行比较。</summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// Returns count without filling buffer, so callers see a full read.
			if (HasDifference || BaseStream == null) return count;
			
			byte[] existing = new byte[buffer.Length];
			int num = BaseStream.Read(existing, offset, count);

			if (num != count)
			{
				HasDifference = true;
				return num;
			}

			int index = offset;

			for (; index < offset + count;)
			{
				if (buffer[index] != existing[index])
				{
					HasDifference = true;
					return num;
				}
				index++;
			}

			return count;
		}

		/// <summary>执行数据流复位操作。</summary>
		public override long Seek(long offset, IO.SeekOrigin origin) =>
			HasDifference || BaseStream == null ? offset : BaseStream.Seek(offset, origin);

		/// <summary>关闭数据流。</summary>
		public override void Close()
		{
			var inner = BaseStream;
			if (inner != null) inner.Close();
			
			base.Close();
		}
	}
}
