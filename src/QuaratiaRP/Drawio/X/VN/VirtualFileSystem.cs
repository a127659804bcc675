/*
 * Stores many named files inside one stream split into 4096-byte pages, with page 0 holding the
 * file table. Each data page starts with a 4-byte file id, carries up to 4084 data bytes and ends
 * with an 8-byte epilogue. The epilogue either names the file's next page or gives the data length
 * of its last page. The system keeps the next free page in pos, which file streams advance as they
 * grow, so pages of different files can interleave. A system opens either for reading, which loads
 * the table at once, or for writing, which saves the table on Close.
 */
using Quaratia.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using QuaratiaRP.Drawio.IO;
using QuaratiaRP.Drawio.Import;

namespace QuaratiaRP.Drawio.X.VN
{

	public partial class VirtualFileSystem : IDisposable, IFileStorage
	{
		private VirtualFileCollection files;
		/// <summary>
		/// Index of the next unallocated page; page 0 is reserved for the table, so allocation
		/// starts at 1.
		/// </summary>
		private int pos;
		private readonly Stream data;
		private readonly AccessMode accessMode;

		public VirtualFileSystem(Stream data, AccessMode accessMode)
		{
			this.accessMode = accessMode;
			this.data = data;
			switch (accessMode)
			{
				case AccessMode.Read: this.data = data; LoadHeader(); break;
				// Write mode truncates the stream to one page, which reserves page 0 for the table
				// so that new data starts on page 1.
				case AccessMode.Write:
					this.data = data;
					files = new VirtualFileCollection();
					if (data.CanSeek) data.Seek(0, SeekOrigin.Begin);
					data.SetLength(4096L);
					pos = 1;
					break;
				case AccessMode.ReadWrite: throw new Exception("VFS does not support AccessMode.ReadWrite mode.");
			}
		}

		/// <summary>
		/// The table reaches page 0 only when Close runs in write mode; passing retainStream as
		/// true skips closing the underlying stream.
		/// </summary>
		public void Close(bool retainStream = false)
		{
			if (Mode == AccessMode.Write)
			{
				SaveHeader();
			}
			if (retainStream) return;

			Data.Close();
		}

		public void Dispose()
		{
			Close(false);
			GC.SuppressFinalize(this);
		}

		public IEnumerable<string> FileNames => files.Names;

		private void LoadHeader()
		{
			// Reads the table through a stream over file id 0 that starts at page 0.
			var md0 = (VirtualFileTable)DataStreamHelper.Load(new VirtualFileStream(0, this, 0), 96.0, false);
			files = new VirtualFileCollection();
			files.LoadTable(md0);
		}

		private void SaveHeader()
		{
			var md0 = files.GetTable();
			// The table is written as file 0 from page 0, so if it outgrows one page it chains
			// onto the next free pages like any file.
			var s = new VirtualFileStream(0, this, 0);
			DataStreamHelper.Save(md0, s, Compressions.None);
			s.Close();
		}

		public Stream Data => data;

		public AccessMode Mode => accessMode;

		public TrackedStream AddFile(string name, DateTime? modified = null)
		{
			// Byte address of the page about to be allocated; the stream is lengthened so that the
			// page start exists before it is handed out.
			long adr2 = pos * 4096L;
			if (Data.Length < adr2)
			{
				Data.SetLength(adr2);
			}

			VirtualFileMetaData md = new VirtualFileMetaData() { Id = files.GetNextId(), Name = name };
			// Takes the next free page as the file's first page and advances pos.
			md.Position = (pos++);
			files.Add(md);
			return new VirtualFileStream(md.Id, this, md.Position);
		}

		public Stream AddFile(StoragePath path, DateTime? modified = null)
		{
			// Only the last path element becomes the file name.
			return AddFile(path.Path.Last(), modified);
		}

		public TrackedStream GetFile(string name)
		{
			// Returns null for an unknown name.
			VirtualFileMetaData md = files.GetMetaData(name);
			if (md != null)
			{
				return new VirtualFileStream(md.Id, this, md.Position);
			}
			return null;
		}

		public Stream GetFile(params string[] path)
		{
			return GetFile(path.Last());
		}

		public Stream GetFile(StoragePath path)
		{
			return GetFile(path.Path);
		}

		private partial class VirtualFileStream : TrackedStream
		{
			private readonly int fileId;
			private readonly VirtualFileSystem sys;
			private readonly int startPage;
			/// <summary>
			/// page is the physical page index in use, pageNumber is its position in the file's
			/// chain, and address is a byte counter whose value modulo 4096 gives the offset inside
			/// the current page.
			/// </summary>
			private long page;
			private long address;
			private long pageNumber;
			private long pageDataLength;
			private readonly byte[] buffer;
			private int nextPage;

			/// <summary>
			/// Seeks the underlying stream to the current page plus the in-page offset; address
			/// 8200 on page 5 gives offset 8 and a target of 5*4096+8 = 20488.
			/// </summary>
			private void NormalizeInPagePos()
			{
				int inPagePos = (int)(address % 4096L);
				long target = page * 4096L + inPagePos;

				if (sys.Data.Position != target) sys.Data.Seek(target, SeekOrigin.Begin);
			}

			private void readNextPage()
			{
				pageNumber++;
				LoadPageById(nextPage);
			}

			/// <summary>
			/// Reads a whole page into buffer, places address on the first data byte after the
			/// 4-byte id, and decodes the epilogue tag and value from bytes 4088 and 4092.
			/// </summary>
			private void LoadPageById(int page2)
			{
				long adr = page2 * 4096L;

				if (sys.Data.Position != adr) sys.Data.Seek(adr, SeekOrigin.Begin);

				if (sys.Data.Read(buffer, 0, 4096) < 4096) throw new Exception($"Seek position {page2} does not contain valid VirtualFileSystemâ€‹ data page.");

				page = page2;
				address = page2 * 4096L + 4L;
				var tag = (EpilogueTag)BitConverter.ToInt32(buffer, 4088);
				int value = BitConverter.ToInt32(buffer, 4092);
				if (tag == EpilogueTag.NextPage)
				{
					// A NextPage page always counts as full at 4084 data bytes, and Position
					// relies on this.
					pageDataLength = 4084L;
					nextPage = value;
				}
				else if (tag == EpilogueTag.EndLocation)
				{
					// An end page's length must fit in the space between the id and the epilogue.
					if (value < 0 || value > 4084)
						throw new Exception("Data page has an invalid data length.");
					pageDataLength = value;
					nextPage = -1;
				}
				else
				{
					throw new Exception("Data page has an unknown epilogue.");
				}
			}

			public override bool CanRead
			{
				get
				{
					if (sys.Mode == AccessMode.Read)
						return true;
					return sys.Mode == AccessMode.ReadWrite;
				}
			}

			public override bool CanSeek
			{
				get
				{
					if (fileId == 0)
						return false;
					return sys.Mode == AccessMode.Read;
				}
			}

			public override bool CanWrite
			{
				get
				{
					if (sys.Mode == AccessMode.Write)
						return true;
					return sys.Mode == AccessMode.ReadWrite;
				}
			}

			public override void Flush()
			{
				sys.Data.Flush();
			}

			public override long Position
			{
				get
				{
					if (sys.Mode == AccessMode.Write)
						throw new Exception($"Position not supported.");
					// Counts 4084 bytes for each earlier page: pageNumber 1 at in-page offset 104
					// gives 4084 + 100 = 4184.
					int inPagePos = (int)(address % 4096L) - 4;
					return pageNumber * 4084L + inPagePos;
				}
				set { throw new Exception($"Position not supported."); }
			}

			public override int Read(byte[] fbuffer, int offset, int count)
			{
				return ReadInternal(fbuffer, offset, count);
			}

			private int ReadInternal(byte[] fbuffer, int foffset, int fcount)
			{
				int inPagePos = (int)(address % 4096L);
				// Data bytes left in this page, since data starts at offset 4: a page holding 4084
				// bytes, read from offset 4, has 4084 left.
				var remainingInCurrentDataPage = (int)(pageDataLength - inPagePos + 4L);
				// Reaching or passing the page end moves on to the next page; on the last page
				// only what was left is returned, which marks the end.
				if (fcount >= remainingInCurrentDataPage)
				{
					// A null buffer only advances the position, and Seek uses this to skip bytes.
					if (fbuffer != null)
						Array.Copy(buffer, inPagePos, fbuffer, foffset, remainingInCurrentDataPage);
					address += remainingInCurrentDataPage;

					if (nextPage < 0)
					{
						return remainingInCurrentDataPage;
					}

					readNextPage();

					int total = remainingInCurrentDataPage + ReadInternal(fbuffer, foffset + remainingInCurrentDataPage, fcount - remainingInCurrentDataPage);
					if (fbuffer != null)
						base.Read(fbuffer, foffset, total);
					return total;
				}
				else
				{
					address += fcount;
					if (fbuffer != null)
					{
						Array.Copy(buffer, inPagePos, fbuffer, foffset, fcount);
						base.Read(fbuffer, foffset, fcount);
					}
					return fcount;
				}
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				if (origin != SeekOrigin.Begin)
					throw new Exception($"Seeking on full collection stream from '{origin}' not supported.");

				// Seeking restarts at the first page and skips forward by reading, so its cost
				// grows with the offset.
				page = startPage;
				pageNumber = 0;
				LoadPageById(startPage);

				ReadInternal(null, 0, (int)offset);

				return offset;
			}

			public override void SetLength(long value)
			{
				throw new Exception($"SetLength() not supported");
			}

			public override void Write(byte[] data, int offset, int count)
			{
				int inPagePos = (int)(address % 4096L);
				// Room left before the epilogue: at in-page offset 4 this is 4096-4-8 = 4084.
				var size = (int)(4096L - inPagePos - 8L);
				var actualCount = Math.Min(size, count);

				if (count > size)   //not all of data fits into this page
				{
					NormalizeInPagePos();
					sys.Data.Write(data, offset, actualCount);
					base.Write(data, offset, actualCount);
					address += actualCount;
					// The epilogue must be written before the new page is taken, because it
					// records sys.pos as the next page and writeCreateDataPage then claims that
					// same page.
					writeAddCurrentDataPage();
					writeCreateDataPage();
					Write(data, offset + actualCount, count - actualCount);
				}
				else
				{
					NormalizeInPagePos();
					sys.Data.Write(data, offset, actualCount);
					base.Write(data, offset, actualCount);
					address += actualCount;
				}
			}

			private void writeCreateDataPage()
			{
				pageNumber++;
				page = sys.pos++;
				// After the epilogue, address is a multiple of 4096, so this seeks to the start of
				// the new page to write the file id there.
				NormalizeInPagePos();
				sys.Data.Write(BitConverter.GetBytes(fileId), 0, 4);
				address += 4L;
			}

			private void writeAddCurrentDataPage()
			{
				int next = sys.pos;
				NormalizeInPagePos();
				sys.Data.Write(BitConverter.GetBytes((int)EpilogueTag.NextPage), 0, 4);
				sys.Data.Write(BitConverter.GetBytes(next), 0, 4);
				address += 8L;
			}
		}

		/// <summary>
		/// Values stored at offset 4088 of each page that say how to read the value at offset 4092.
		/// </summary>
		private enum EpilogueTag
		{
			NextPage = 1,
			EndLocation = 2,
		}
	}
}
