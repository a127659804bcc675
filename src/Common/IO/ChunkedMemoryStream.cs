/*
 * Stores stream data in fixed 16384-byte chunks held in a growable array, so a large stream never
 * needs one contiguous buffer. Read and Write turn the shared position into a chunk index and
 * offset through GetChunkIndex, then copy chunk by chunk through GetChunk, which grows the array
 * and allocates chunks on first touch. Disposing only sets a flag and keeps the chunks, so the
 * copy constructor can afterwards move them into a new instance.
 */
using System;
using System.IO;

#nullable enable

namespace Common.IO
{
	/// <summary>Represents a stream that is backed by a variable number of byte arrays. Provides pseudo-random (seek-based) read/write access.</summary>
	public class ChunkedMemoryStream : Stream
	{
		/// <summary>
		/// Must stay equal to 2 to the 14th, because GetChunkIndex divides by shifting 14 bits.
		/// </summary>
		const int ChunkSize = 16384;
		bool disposed;
		long length;
		long position;
		/// <summary>
		/// Slots stay null until a chunk is first touched, and a null slot reads back as 16384 zero
		/// bytes.
		/// </summary>
		byte[]?[] chunks;
		/// <summary>Creates a new instance of the <see cref="ChunkedMemoryStream"/> class.</summary>
		public ChunkedMemoryStream()
		{
			chunks = new byte[16][];
		}
		/// <summary>Takes over the contents of a disposed instance of <see cref="ChunkedMemoryStream"/>. The source instance gives up its byte data.</summary>
		/// <param name="source">the instance to take the data from</param>
		/// <exception cref="ArgumentException"><paramref name="source"/> is not disposed, or already handed its contents to another instance.</exception>
		public ChunkedMemoryStream(ChunkedMemoryStream source)
		{
			if (!source.disposed) throw new ArgumentException(fraD.xraI.qESJ(218700), fraD.xraI.qESJ(218886));
			if (source.chunks == null) throw new ArgumentException(fraD.xraI.qESJ(218902), fraD.xraI.qESJ(218886));
			length = source.length;
			// The new instance starts at position 0 and is not disposed. Nulling the source's
			// array makes a second takeover from the same source fail the check above.
			chunks = source.chunks;
			source.chunks = null;
		}
		/// <inheritdoc/>
		public override bool CanRead { get { return !disposed; } }
		/// <inheritdoc/>
		public override bool CanSeek { get { return !disposed; } }
		/// <inheritdoc/>
		public override bool CanWrite { get { return !disposed; } }
		/// <inheritdoc/>
		public override long Length { get { ThrowIfDisposed(); return length; } }
		/// <inheritdoc/>
		public override long Position
		{
			get { ThrowIfDisposed(); return position; }
			set
			{
				ThrowIfDisposed();
				if (value < 0) throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(89364));
				// Positions past Length are allowed, and a later Write there leaves a gap that
				// reads back as zeros.
				position = value;
			}
		}
		/// <inheritdoc/>
		public override void Flush()
		{
			ThrowIfDisposed();
		}
		/// <inheritdoc/>
		public override int Read(byte[]? buffer, int offset, int count)
		{
			ThrowIfDisposed();
			if (buffer == null) throw new ArgumentNullException(fraD.xraI.qESJ(219030));
			if (offset < 0) throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(219046));
			if (count < 0) throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(219062));
			if (count > buffer.Length - offset) throw new ArgumentException(fraD.xraI.qESJ(219076), fraD.xraI.qESJ(219062));
			int chunkIndex = GetChunkIndex(position, out int chunkOffset);
			// Clamps count to the bytes left before Length, and to 0 when position is already past
			// it, so a read at or beyond the end returns 0.
			count = (int)Math.Max(0, Math.Min(count, length - position));
			int result = count;
			position += count;
			while (count > 0)
			{
				byte[] chunk = GetChunk(chunkIndex++);
				// Only the first chunk is entered mid-chunk, and chunkOffset is then reset to 0.
				// For example, position 40000 gives chunk 2 at offset 7232, so at most 9152 bytes
				// come from that chunk.
				int copied = Math.Min(ChunkSize - chunkOffset, count);
				Array.Copy(chunk, chunkOffset, buffer, offset, copied);
				count -= copied;
				offset += copied;
				chunkOffset = 0;
			}
			return result;
		}
		/// <inheritdoc/>
		public override long Seek(long offset, SeekOrigin origin)
		{
			ThrowIfDisposed();
			long num;
			switch (origin)
			{
				case SeekOrigin.Begin: num = offset; break;
				case SeekOrigin.Current: num = position + offset; break;
				case SeekOrigin.End: num = length + offset; break;
				default: throw new NotImplementedException(string.Format(fraD.xraI.qESJ(219158), origin));
			}
			// Seeking past the end is allowed; only a negative target throws.
			if (num < 0) throw new ArgumentException(fraD.xraI.qESJ(219206), fraD.xraI.qESJ(219046));
			position = num;
			return num;
		}
		/// <inheritdoc/>
		public override void SetLength(long value)
		{
			ThrowIfDisposed();
			if (value < 0) throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(89364));
			int chunkIndex = GetChunkIndex(value, out int chunkOffset);
			if (chunkIndex < chunks.Length)
			{
				// For example, value 20000 gives chunk 1 at offset 3616: bytes 3616 onward of
				// chunk 1 are zeroed and chunks 2 onward are dropped, so growing the stream later
				// exposes zeros rather than old data. When chunkOffset is 0, the chunk at
				// chunkIndex is dropped too.
				if (chunkOffset > 0)
				{
					byte[]? chunk = chunks[chunkIndex];
					if (chunk != null) Array.Clear(chunk, chunkOffset, ChunkSize - chunkOffset);
					chunkIndex++;
				}
				for (int i = chunkIndex; i < chunks.Length; i++) chunks[i] = null;
			}
			length = value;
			position = Math.Min(position, length);
		}
		/// <inheritdoc/>
		public override void Write(byte[]? buffer, int offset, int count)
		{
			ThrowIfDisposed();
			if (buffer == null) throw new ArgumentNullException(fraD.xraI.qESJ(219030));
			if (offset < 0) throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(219046));
			if (count < 0) throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(219062));
			if (count > buffer.Length - offset) throw new ArgumentException(fraD.xraI.qESJ(219076), fraD.xraI.qESJ(219062));
			int chunkIndex = GetChunkIndex(position, out int chunkOffset);
			// The assignment inside also advances position, and Length grows only when the write
			// ends past it.
			length = Math.Max(length, position += count);
			while (count > 0)
			{
				byte[] chunk = GetChunk(chunkIndex++);
				int copied = Math.Min(ChunkSize - chunkOffset, count);
				Array.Copy(buffer, offset, chunk, chunkOffset, copied);
				count -= copied;
				offset += copied;
				chunkOffset = 0;
			}
		}
		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			// Chunks stay in place for the copy constructor, and nothing is flagged when disposing
			// is false.
			try { if (disposing) disposed = true; } finally { base.Dispose(disposing); }
		}
		int GetChunkIndex(long offset, out int chunkOffset)
		{
			int num = (int)(offset >> 14);
			chunkOffset = (int)(offset % ChunkSize);
			return num;
		}
		byte[] GetChunk(int index)
		{
			if (index >= chunks.Length)
			{
				// Doubles until index fits; for example, 16 slots and index 40 grow to 64.
				int num = chunks.Length * 2;
				while (index >= num) num *= 2;
				Array.Resize(ref chunks, num);
			}
			return chunks[index] ?? (chunks[index] = new byte[ChunkSize]);
		}
		void ThrowIfDisposed()
		{
			if (disposed) throw new ObjectDisposedException(fraD.xraI.qESJ(219272));
		}
	}
}
