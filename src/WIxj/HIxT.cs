/*
 * Stores many keyed items in one seekable stream as chains of 4096-byte pages. Each page holds a
 * 4-byte item id, up to 4084 data bytes and an 8-byte epilogue that either links to the next page
 * or marks where the data ends. The header is an item tree plus a heap of free page ranges. It is
 * kept as LZ4-compressed JSON in the item with Id 0, is loaded when the store opens, and is
 * written back by Save or Close. New items are written through PageStream and enter the header
 * only when that stream is closed. Static helpers convert group subtrees to and from a flat
 * package layout: a 4-byte tag, an index length, a compressed JSON index of offsets, then a CRC,
 * length and data record per item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using K4os.Compression.LZ4.Legacy;
using Typed = DINx.ItemGroup;
using haz = PackageStore.Entries.EntryInfo;
using raz = rINE.fING;
using yaz = DebugTools.DebugSettings;
using vaz = Quaratia.IO.AccessMode;
using Quaratia.IO;

namespace WIxj
{
	public partial class HIxT : IDisposable, sIxH.cIx9, RIxs.VIxF
	{
		[DebuggerDisplay("{GetType().Name} - {Info.Key}")]
		private partial class PageStream : Stream
		{
			/// <summary>
			/// The stream's own mode. It decides CanSeek and whether Close writes an epilogue;
			/// CanRead and CanWrite instead follow the owner's mode.
			/// </summary>
			private readonly vaz mode;

			/// <summary>
			/// Number of the page currently loaded or being written; its byte offset in the owner
			/// stream is currentPage * 4096.
			/// </summary>
			private long currentPage;

			/// <summary>
			/// Absolute position in the owner stream. Since pages are 4096 bytes, filePosition %
			/// 4096 is the offset within the current page, and offset 4 is the first data byte
			/// after the id prefix.
			/// </summary>
			private long filePosition;

			/// <summary>
			/// Zero-based ordinal of the current page within this item's chain. Position and the
			/// final Length multiply it by 4084.
			/// </summary>
			private long pageIndex;

			/// <summary>
			/// Page offset relative to the data start (offset 4) where readable data stops: 4084 on
			/// a linked page, or the stored end value on the last page.
			/// </summary>
			private long pageDataEnd;

			private readonly long startPage;

			/// <summary>
			/// Pages taken from the owner's heap while writing. Close stores them as the entry's
			/// page ranges.
			/// </summary>
			private readonly pIcB.PageRangeList allocatedPages;

			/// <summary>
			/// One whole page as read by LoadPage. The epilogue is decoded from bytes 4088 to 4091.
			/// </summary>
			private readonly byte[] pageBuffer;

			/// <summary>
			/// Page number read from a NextPage epilogue, or -1 once the last page is loaded.
			/// ReadCore stops at -1.
			/// </summary>
			private int nextPage;

			private readonly haz info;

			private readonly HIxT owner;

			/// <summary>
			/// Every page LoadPage reads, in order. LoadHeader hands these pages to the owner's
			/// released list so a rewritten header can reuse them.
			/// </summary>
			private readonly List<long> visitedPages;

			private readonly bool checkCompression;

			private static readonly string[] specialNames;

			/// <summary>
			/// Set once Close has written the epilogue and committed the entry, so a second Close
			/// does not write them again.
			/// </summary>
			private bool committed;

			public override bool CanRead
			{
				get
				{
					// Readability follows the owner's access mode, so a stream opened for writing
					// on a ReadWrite store also reports CanRead.
					return owner.kIrd() == vaz.Read || owner.kIrd() == vaz.ReadWrite;
				}
			}

			/// <summary>
			/// Only read-mode streams can seek, because Seek works by reloading pages and skipping
			/// forward with ReadCore.
			/// </summary>
			public override bool CanSeek => GetMode() == vaz.Read;

			[System.Runtime.CompilerServices.SpecialName]
			private vaz GetMode()
			{
				return mode;
			}

			public override bool CanWrite
			{
				get
				{
					// True when the owner was opened as ReadWrite or Write, false otherwise.
					return owner.kIrd() == vaz.ReadWrite ? true : ((owner.kIrd() != vaz.Write) ? false : true);
				}
			}

			private long StartPage => startPage;

			[System.Runtime.CompilerServices.SpecialName]
			private pIcB.PageRangeList GetAllocatedPages()
			{
				return allocatedPages;
			}

			public haz Info => info;

			[System.Runtime.CompilerServices.SpecialName]
			public List<long> JITF()
			{
				return visitedPages;
			}

			static PageStream()
			{
				dLvA.DLvO.MTTr();
				specialNames = new string[4]
				{
					lLQ0.ELQe.ULf1(220468),
					lLQ0.ELQe.ULf1(268204),
					lLQ0.ELQe.ULf1(268236),
					lLQ0.ELQe.ULf1(115150)
				};
			}

			public override long Length
			{
				get
				{
					// Taking the owner lock keeps the values stable against other users of the
					// owner stream. Monitor is reentrant, so nested Lock calls from this stream
					// into owner methods do not block.
					using (owner.Lock())
					{
						// A store opened only for writing has no readable page state, so Length is
						// refused.
						if (owner.kIrd() == vaz.Write)
						{
							throw new Exception(lLQ0.ELQe.ULf1(267704));
						}
						// A committed entry carries its total length. A negative value falls back
						// to the state of the current page.
						if (Info.Length >= 0L)
						{
							return Info.Length;
						}
						return nextPage != -1 ? 4084L : pageDataEnd;
					}
				}
			}

			public override long Position
			{
				get
				{
					using (owner.Lock())
					{
						if (owner.kIrd() == vaz.Write)
						{
							throw new Exception(lLQ0.ELQe.ULf1(267704));
						}
						// The 4 bytes subtracted are the page's id prefix. Example: pageIndex 2
						// with filePosition % 4096 equal to 104 gives 2 * 4084 + 100 = 8268.
						var pageOffset = (int)(filePosition % 4096L) - 4;
						return pageIndex * 4084L + pageOffset;
					}
				}
				set
				{
					Seek(value, SeekOrigin.Begin);
				}
			}

			public override void Flush()
			{
				owner.FlushStream();
			}

			private void WriteSignature()
			{
				// Writes the owner's qIrn bytes at the current owner position and advances
				// filePosition by the same count.
				owner.WriteBytes(HIxT.qIrn, 0, HIxT.qIrn.Length);
				filePosition += HIxT.qIrn.Length;
			}

			/// <summary>
			/// Other streams may move the shared owner stream. This re-seeks it to this stream's
			/// place inside currentPage before every write.
			/// </summary>
			private void SyncPosition()
			{
				var pageOffset = (int)(filePosition % 4096L);
				var target = currentPage * 4096L + pageOffset;
				if (owner.GetPosition() != target)
				{
					owner.SeekTo(target, SeekOrigin.Begin);
				}
			}

			/// <summary>
			/// Advances to the page read from the current epilogue. nextPage must not be -1 here;
			/// ReadCore checks this before calling.
			/// </summary>
			private void MoveToNextPage()
			{
				pageIndex++;
				LoadPage(nextPage);
			}

			private void LoadPage(long a)
			{
				using (owner.Lock())
				{
					// Seeks only when needed, then reads exactly one page. A short read means the
					// chain points past the end of the stream, and the page number goes into the
					// error.
					var num = a * 4096L;
					if (owner.GetPosition() != num)
					{
						owner.SeekTo(num, SeekOrigin.Begin);
					}
					if (owner.ReadBytes(pageBuffer, 0, 4096) < 4096)
					{
						throw new Exception(string.Format(lLQ0.ELQe.ULf1(267470), a));
					}

					if (yaz.Switch16)
					{
						// In this debug mode the first data bytes of the start page must be 31 and
						// 139 when checkCompression is set.
						if (checkCompression && a == StartPage && (pageBuffer[4] != 31 || pageBuffer[5] != 139))
						{
							throw new Exception(lLQ0.ELQe.ULf1(267508));
						}
					}

					currentPage = a;
					// Places the read cursor on the first data byte, just after the 4-byte id
					// prefix.
					filePosition = a * 4096L + 4L;

					var u10 = BitConverter.ToUInt32(pageBuffer, 4088);
					// The high byte of the epilogue word is the tag. The low 24 bits are either
					// the next page number or the data end. Example: 0x01000123 links to page
					// 0x123.
					var u11 = (EpilogueTag)(byte)(u10 >> 24);

					var u8 = (int)(u10 & 16777215);

					if (u11 == EpilogueTag.NextPage)
					{
						pageDataEnd = 4084L;
						nextPage = u8;
					}
					else
					{

						if (u11 != EpilogueTag.EndLocation)
						{
							// Any tag other than NextPage or EndLocation is rejected, and the
							// message names the item's key path joined with '/'.
							var x3 = lLQ0.ELQe.ULf1(267660) + EVXj.StringExtensions.JoinWith(Info.Key.Path, '/');
							throw new Exception(x3);
						}
						pageDataEnd = u8;
						nextPage = -1;
					}

					JITF().Add(currentPage);
				}

			}

			/// <summary>
			/// Copies c bytes into a starting at b and follows page links as each page runs out. A
			/// null buffer advances without copying, which Seek uses to skip. Returns the bytes
			/// consumed, fewer than c only when the last page ends first.
			/// </summary>
			private int ReadCore(byte[] a, int b, int c)
			{
				using (owner.Lock())
				{
					var total = 0;
					var pageOffset = (int)(filePosition % 4096L);
					// Bytes left on this page. Example: at page offset 4 with pageDataEnd 100, 100
					// bytes remain.
					var available = (int)(pageDataEnd - pageOffset + 4L);
					// Uses >= so that a read ending exactly at a page boundary still moves on to
					// the next page when there is one.
					while (c >= available)
					{
						if (a != null)
						{
							Array.Copy(pageBuffer, pageOffset, a, b, available);
						}
						filePosition += available;
						// On the last page the read stops short and returns what was copied, so
						// the caller sees the end of the item.
						if (nextPage < 0)
						{
							return total + available;
						}
						MoveToNextPage();
						total += available;
						c -= available;
						b += available;
						pageOffset = (int)(filePosition % 4096L);
						available = (int)(pageDataEnd - pageOffset + 4L);
					}
					filePosition += c;
					total += c;
					if (a != null)
					{
						Array.Copy(pageBuffer, pageOffset, a, b, c);
					}
					return total;
				}
			}

			/// <summary>
			/// Only SeekOrigin.Begin is handled. Going backwards restarts from StartPage and clears
			/// the visited list. Going forwards reloads the current page, which rewinds to its
			/// start, and skips the gap measured from there.
			/// </summary>
			public override long Seek(long a, SeekOrigin b)
			{
				if (!CanSeek)
				{
					throw new NotSupportedException(lLQ0.ELQe.ULf1(267794));
				}
				long result2;
				switch (b)
				{
				case SeekOrigin.Begin:
					using (owner.Lock())
					{
						if (a < Position)
						{
							currentPage = StartPage;
							pageIndex = 0L;
							JITF().Clear();
							LoadPage(currentPage);
							// Offsets are cast to int before skipping, so one skip is limited to
							// int range.
							ReadCore(null, 0, (int)a);
						}
						else if (a > Position)
						{
							LoadPage(currentPage);
							// Position is read again after LoadPage, so the skip counts from the
							// start of the reloaded page.
							ReadCore(null, 0, (int)(a - Position));
						}
						var result = Position;
						result2 = result;
						break;
					}
				default:
					throw new Exception(string.Format(lLQ0.ELQe.ULf1(267892), a, b));
				}
				return result2;
			}

			public override void SetLength(long a)
			{
				throw new Exception(lLQ0.ELQe.ULf1(267704));
			}

			public override int Read(byte[] a, int b, int c)
			{
				return ReadCore(a, b, c);
			}

			/// <summary>
			/// Fills the current page up to its epilogue area. When bytes remain, it takes a page
			/// from the owner's heap, writes a link to it in the current epilogue, starts the new
			/// page with the item id and continues there.
			/// </summary>
			public override void Write(byte[] a, int b, int c)
			{
				using (owner.Lock())
				{
					// In this debug mode the bytes written at filePosition 4 must begin with 31
					// and 139 when checkCompression is set.
					if (yaz.Switch16 && checkCompression && filePosition == 4L && (a[b] != 31 || a[b + 1] != 139))
					{
						throw new Exception(lLQ0.ELQe.ULf1(268044));
					}

					while (c > 0)
					{
						var val = GetPageSpace();
						var num = Math.Min(val, c);
						SyncPosition();
						owner.WriteBytes(a, b, num);
						filePosition += num;
						c -= num;
						if (c > 0)
						{
							var num2 = owner.AllocatePage();
							GetAllocatedPages().Add(num2);
							WriteNextPageLink(num2);
							BeginPage(num2);
							b += num;
						}
					}
				}
			}

			/// <summary>
			/// Space left before the 8-byte epilogue. Example: at page offset 4, 4096 - 4 - 8 =
			/// 4084 bytes.
			/// </summary>
			private int GetPageSpace()
			{
				var pageOffset = (int)(filePosition % 4096L);
				return (int)(4096L - pageOffset - 8L);
			}

			/// <summary>
			/// Starts a continuation page: bumps the chain ordinal, moves the cursor to the page
			/// start and writes the 4-byte item id there.
			/// </summary>
			private void BeginPage(long a)
			{
				using (owner.Lock())
				{
					pageIndex++;
					currentPage = a;
					SyncPosition();
					owner.WriteBytes(BitConverter.GetBytes(Info.Id), 0, 4);
					filePosition += 4L;
				}
			}

			private void WriteNextPageLink(long a)
			{
				using (owner.Lock())
				{
					SyncPosition();
					// The tag NextPage (1) goes in the high byte, so the page number must fit in
					// 24 bits. Four zero bytes fill the rest of the epilogue.
					var val = BitConverter.GetBytes(16777216u | (uint)a);
					owner.WriteBytes(val, 0, 4);
					owner.WriteBytes(BitConverter.GetBytes(0), 0, 4);
					filePosition += 8L;
				}
			}

			/// <summary>
			/// For write-mode streams, writes the EndLocation epilogue on the last page and records
			/// the length, write time and page ranges. It then commits the entry into the owner's
			/// header. Read streams only close the base stream.
			/// </summary>
			public override void Close()
			{
				using (owner.Lock())
				{
					if (GetMode() == vaz.Write)
					{
						if (committed)
						{
							return;
						}
						var pageOffset = (int)(filePosition % 4096L) - 4;
						// End of the current page. The stream is extended so that the 8-byte
						// epilogue at num - 8 exists even if the data did not reach it.
						long num = (currentPage + 1L) * 4096L;
						if (owner.GetLength() < num)
						{
							owner.SetStreamLength(num - 8L);
							owner.SeekTo(num - 8L, SeekOrigin.Begin);
						}
						else
						{
							owner.SeekTo(num - 8L, SeekOrigin.Begin);
						}
						// Tag EndLocation (2) in the high byte, with the data bytes on the last
						// page in the low bits; LoadPage reads this back as pageDataEnd.
						byte[] array = BitConverter.GetBytes((uint)(33554432 | pageOffset));
						owner.WriteBytes(array, 0, 4);
						owner.WriteBytes(BitConverter.GetBytes(0), 0, 4);
						// Example: two full pages plus 100 bytes give 2 * 4084 + 100 = 8268.
						Info.Length = (int)(pageIndex * 4084L + pageOffset);
						if (Info.LastWriteTime == default(DateTime))
						{
							Info.LastWriteTime = DateTime.Now;
						}

						// Records the write time on the item's enclosing groups before the entry
						// is stored.
						owner.TouchGroups(Info.Key, Info.LastWriteTime);

						var rangesArray = GetAllocatedPages().RangesArray;
						// The ranges are stored in reversed order together with the start page.
						Array.Reverse(rangesArray);
						Info.SetPageRanges(rangesArray);
						Info.StartPage = StartPage;
						owner.Commit(this);
						committed = true;
					}
					base.Close();
				}
			}
		}

		/// <summary>
		/// Writes a KIFQ, or a nullable KIFQ, as a two-number JSON array [DIFX, pIFZ].
		/// </summary>
		public class rITh : JsonConverter
		{
			public rITh()
			{
				dLvA.DLvO.MTTr();
			}

			public override bool CanConvert(Type a) {
				return (a != typeof(nIFf.KIFQ)) ? (a == typeof(nIFf.KIFQ?)) : true;
			}

			public override object ReadJson(JsonReader a, Type b, object c, JsonSerializer d)
			{
				// Expects the reader on the array start. It reads two integers and then steps onto
				// the array end, leaving the reader on the closing token.
				a.Read();
				var val = (long)a.Value;
				a.Read();
				var val2 = (long)a.Value;
				a.Read();
				return new nIFf.KIFQ((int)val, (int)val2);
			}

			public override void WriteJson(JsonWriter a, object b, JsonSerializer c)
			{
				nIFf.KIFQ kIFQ = (nIFf.KIFQ)b;
				a.WriteStartArray();
				a.WriteValue(kIFQ.DIFX);
				a.WriteValue(kIFQ.pIFZ);
				a.WriteEndArray();
			}
		}

		/// <summary>
		/// Running offset for the package index. Each item is given the offset of its record in the
		/// data section.
		/// </summary>
		private class OffsetWriter
		{
			private long offset;

			public OffsetWriter()
			{
				dLvA.DLvO.MTTr();
			}

			public void XITQ(haz a, JsonWriter b)
			{
				b.WriteValue(offset);
				// Each record is a 4-byte CRC, a 4-byte length and the data, as NIxz writes them,
				// so the next record starts 8 + Length further on.
				offset += 8L + a.Length;
			}
		}

		/// <summary>
		/// High byte of a page's epilogue word.
		/// </summary>
		private enum EpilogueTag : byte
		{
			NextPage = 1,
			EndLocation = 2
		}

        /// <summary>
        /// Four bytes: two fixed values followed by the major and minor numbers from rIFl().
        /// SkipSignature checks only the first two.
        /// </summary>
        public static readonly byte[] qIrn;

        /// <summary>
        /// Separator used when parsing string keys in PIxv and formatting keys in DIrL.
        /// </summary>
        private char separator;
        /// <summary>
        /// While set, Save does nothing. EndBatch clears it and saves.
        /// </summary>
        private bool inBatch;
        private raz header;
        private string fileName;
        private readonly bool saveOnClose;
        private bool closed;
        /// <summary>
        /// Pages used by the header as last loaded or saved. The next SaveHeader offers them to the
        /// new header copy before growing the stream.
        /// </summary>
        private readonly pIcB.PageRangeList releasedPages;
        private readonly object syncRoot;

        /// <summary>
        /// Set to true in the static constructor. When false, Lock returns null and no monitor is
        /// taken.
        /// </summary>
        private static readonly bool useLocking;

        private readonly Stream stream;

        /// <summary>
        /// Set by Delete and Commit and cleared by Save. Close saves when saveOnClose is set and
        /// this is true.
        /// </summary>
        private bool dirty;

        private readonly vaz accessMode;

        /// <summary>
        /// Cache of write times per joined group path, filled by TouchGroups and jIxR.
        /// </summary>
        private Dictionary<string, DateTime> groupWriteTimes;

        private void GrowHeap()
        {
			// Rounds the stream length up to whole pages, then adds 256 free pages after them.
			// Example: a length of 10000 gives firstPage 3, a new length of 259 * 4096, and a heap
			// range starting at page 3 with count 256.
			var firstPage = GetLength() / 4096L + ((GetLength() % 4096L != 0L) ? 1 : 0);
			SetStreamLength((firstPage + 256L) * 4096L);
			Header.Heap.Add(new nIFf.KIFQ((int)firstPage, 256));
		}

        [System.Runtime.CompilerServices.SpecialName]
        public char eIrI()
        {
            return separator;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void eIry(char a)
        {
            separator = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool dIrU()
        {
            return inBatch;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetInBatch(bool a)
        {
			inBatch = a;
		}

        public raz Header
        {
			get
            {
				return header;
			}
			private set
			{
				header = value;
			}
        }

		/// <summary>
		/// Loads the header before any truncation, because LoadHeader reads the existing stream.
		/// Write mode then cuts the stream to one page, and ReadWrite makes sure page 0 exists.
		/// </summary>
		public HIxT(Stream a, AccessMode b, bool c = false)
		{
			dLvA.DLvO.MTTr();
			separator = '/';
			releasedPages = new pIcB.PageRangeList();
			syncRoot = new object();
			// Set during construction and cleared at the end, so an opened store starts clean.
			dirty = true;
			groupWriteTimes = new Dictionary<string, DateTime>();

			if (a is FileStream fileStream)
			{
				fileName = fileStream.Name;
			}
			accessMode = b;
			stream = a;
			saveOnClose = c;
			LoadHeader();

			switch (b)
			{
				case vaz.Write:
					{
						if (a.CanSeek)
						{
							a.Seek(0L, SeekOrigin.Begin);
						}
						a.SetLength(4096L);
						break;
					}
				case vaz.ReadWrite:
					{
						a.Seek(0L, SeekOrigin.Begin);
						if (a.Length < 4096L)
						{
							a.SetLength(4096L);
						}
						break;
					}
			}
			dirty = false;
		}

        public void Close(bool retainStream = false)
        {
			if (closed)
			{
				return;
			}
			// Write-mode stores are saved on every close. Other stores are saved only when
			// saveOnClose is set, the store is not read-only and it has changes.
			if (kIrd() == vaz.Write || (saveOnClose && kIrd() != vaz.Read && dirty))
			{
				SaveHeader();
			}
			if (!retainStream)
			{
				GetStream().Close();
			}
			closed = true;
		}

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        [System.Runtime.CompilerServices.SpecialName]
		public IEnumerable<string> DIrL()
		{
			using (Lock())
			{
				// Formats every item key with the current separator.
				return eVaz.mVap.Select<PackageStore.Keys.KeyData, string>(Header.ItemKeys, FormatKey);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IEnumerable<PackageStore.Keys.KeyData> YIrs()
		{
			using (Lock())
			{
				return Header.ItemKeys;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static haz iIrH()
		{
			haz result = new haz();
			result.Id = 0L;
			result.PageRanges = new nIFf.KIFQ[1]
			{
					new nIFf.KIFQ(0, 1)
			};
			result.Key = new PackageStore.Keys.KeyData(raz.YINJ);
			return result;
		}

		private void LoadHeader()
		{
			using (Lock())
			{
				// A write-only store, or a ReadWrite stream shorter than one page, starts with an
				// empty header instead of reading one.
				if (kIrd() == vaz.Write || (kIrd() == vaz.ReadWrite && GetStream().Length < 4096))
				{
					Header = new raz();
					return;
				}
				using var headerStream = new PageStream(this, iIrH(), vaz.Read);
				using var lz4s_ = LZ4Legacy.Decode(headerStream, false);
				using var reader = new StreamReader(lz4s_);
				using var jsonReader = new JsonTextReader(reader);
				// The readers are only constructed above, so the leading qIrn bytes are consumed
				// here before RIc1 pulls any JSON through the decoder.
				SkipSignature(headerStream);
				Header = lIcy.VIcI.RIc1(jsonReader);
				// Writable stores record the old header's pages so that the next SaveHeader can
				// write over them.
				if (kIrd() != vaz.Read)
				{
					var tempHeap = new pIcB.PageRangeList();
					headerStream.JITF().ForEach(delegate (long page)
					{
						tempHeap.Add(page);
					});
					releasedPages.AddRange(tempHeap);
				}
			}
		}

		/// <summary>
		/// Reads the qIrn-sized prefix. If its first two bytes do not match, it rewinds so the
		/// header is decoded from its first byte.
		/// </summary>
		private void SkipSignature(PageStream a)
		{
			var array = new byte[qIrn.Length];
			a.Read(array, 0, qIrn.Length);
			if (array[0] != qIrn[0] || array[1] != qIrn[1])
			{
				a.Seek(0L, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// Serializes the header into memory first, so the stored heap does not yet reflect the
		/// pages this save consumes. It then writes the bytes into a new header chain and flushes.
		/// The pages of the new chain become the released set for the next save.
		/// </summary>
		private void SaveHeader()
		{
			using (BIAq.tIAM.Time(lLQ0.ELQe.ULf1(228748)))
			{
				using (Lock())
				{
					using (var memoryStream = new MemoryStream())
					using (var lz4s_ = LZ4Legacy.Encode(memoryStream, false, 1048576, false))
					using (var streamWriter = new StreamWriter(lz4s_))
					{
						var jw = new gIcR.CompactJsonWriter(streamWriter);
						PINj.ItemGroupWriter.CINB(Header, jw);
						streamWriter.Flush();
						memoryStream.Seek(0L, SeekOrigin.Begin);
                        haz hazt;
						// While the header stream writes, the heap holds only released pages, so
						// the header reuses its previous pages first. Disposing restores the saved
						// ranges.
						using (DetachHeap())
						using (var headerStream = CreateHeaderStream())
						{
							memoryStream.CopyTo(headerStream);
							hazt = headerStream.Info;
						}
						FlushStream();
						releasedPages.AddRange(hazt.PageRanges);
					}
				}
			}
		}

		private IDisposable DetachHeap()
		{
			// Snapshot of the heap before it is replaced. The restoring delegate adds it back on
			// top of any released pages the header stream did not take.
			var oldRanges = eVaz.mVap.lVD1<nIFf.KIFQ>(Header.Heap.Ranges);
			Header.Heap.Clear();
			AddFreeRanges(releasedPages);
			releasedPages.Clear();
			return new YVS5.dVSP(delegate
			{
				Header.Heap.AddRange(oldRanges);
			}, null);
		}

        /// <summary>
        /// Starts a batch and returns a handle whose disposal runs EndBatch. Returns null when a
        /// batch is already open, so only the outer handle ends it.
        /// </summary>
        public IDisposable nIx3()
        {
			if (dIrU())
			{
				return null;
			}
			Header.QINw();
			SetInBatch(true);
			return new YVS5.dVSP(EndBatch, null);
		}

        private PageStream CreateHeaderStream()
        {
			// Pads the stream to a whole number of pages so that newly allocated pages start on
			// page boundaries.
			if (GetLength() % 4096L != 0L)
			{
				SetStreamLength((GetLength() / 4096L + 1L) * 4096L);
			}
			return new PageStream(this, iIrH(), vaz.Write);
		}

        private void OnJsonError(object a, Newtonsoft.Json.Serialization.ErrorEventArgs b)
        {
            // Builds one log line from the current object type, the member's type, the error path
            // and the error text.
            global::Logging.Logger.zVzF(string.Concat(new string[7]
            {
                lLQ0.ELQe.ULf1(228772),
                string.Format(lLQ0.ELQe.ULf1(228860), b.CurrentObject?.GetType()),
                string.Format(lLQ0.ELQe.ULf1(228904), b.ErrorContext?.Member?.GetType()),
                lLQ0.ELQe.ULf1(228944),
                b.ErrorContext?.Path?.ToString(),
                lLQ0.ELQe.ULf1(12774),
                b.ErrorContext?.Error?.ToString()
            }));
        }

        /// <summary>
        /// Adds free ranges to the heap but never page 0. A range (0, 1) is dropped and a range (0,
        /// 3) becomes (1, 2).
        /// </summary>
        private void AddFreeRanges(IEnumerable<nIFf.KIFQ> a)
        {
			using (var enumerator = a.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					var kIFQ = enumerator.Current;
					if (kIFQ.DIFX == 0)
					{
						if (kIFQ.pIFZ != 1)
						{
							Header.Heap.Add(new nIFf.KIFQ(kIFQ.DIFX + 1, kIFQ.pIFZ - 1));
						}
					}
					else
					{
						Header.Heap.Add(kIFQ);
					}
				}
			}
		}

        public void Save()
        {
			// Inside a batch, or without changes, nothing is written and dirty stays as it is.
			if (dIrU() || !dirty)
			{
				return;
			}
			if (kIrd() != vaz.Read)
			{
				SaveHeader();
			}
			dirty = false;
        }

        /// <summary>
        /// Takes the first free page. When the heap is empty it grows the stream by 256 pages and
        /// takes again, so a page is always returned.
        /// </summary>
        private long AllocatePage()
        {
			long result;
			using (Lock())
			{
				int? num = Header.Heap.TakeFirst();
				if (num.HasValue)
				{
					result = num.Value;
				}
				else {
					GrowHeap();

					num = Header.Heap.TakeFirst();
					result = num.Value;
				}
            }

            return result;
		}

		/// <summary>
		/// Enters the monitor on a and returns a disposable that exits it. With locking off it
		/// returns null, which a using statement accepts.
		/// </summary>
		private IDisposable Lock(object a)
		{
			if (!useLocking)
			{
				return null;
			}
			System.Threading.Monitor.Enter(a);
			return new YVS5.dVSP(delegate
			{
				System.Threading.Monitor.Exit(a);
			}, null);
		}

		private IDisposable Lock()
		{
			return Lock(syncRoot);
		}

		[System.Runtime.CompilerServices.SpecialName]
		private Stream GetStream()
		{
			return stream;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string FIri()
		{
			// Only stores over a FileStream have a name. Any other stream throws.
			if (!(GetStream() is FileStream fileStream))
			{
				throw new InvalidOperationException(lLQ0.ELQe.ULf1(228960));
			}
			return fileStream.Name;
		}

		private void WriteBytes(byte[] a, int b, int c)
		{
			using (Lock())
			{
				GetStream().Write(a, b, c);
			}
		}

		private int ReadBytes(byte[] a, int b, int c)
		{
			using (Lock())
			{
				return GetStream().Read(a, b, c);
			}
		}

		private long SeekTo(long a, SeekOrigin b)
		{
			using (Lock())
			{
				return GetStream().Seek(a, b);
			}
		}

		private void FlushStream()
		{
			using (Lock())
			{
				GetStream().Flush();
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private long GetPosition()
		{
			using (Lock())
			{
				return GetStream().Position;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetPosition(long a)
		{
			using (Lock())
			{
				GetStream().Position = a;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private long GetLength()
		{
			using (Lock())
			{
				return GetStream().Length;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetStreamLength(long a)
		{
			using (Lock())
			{
				GetStream().SetLength(a);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
        public vaz kIrd()
        {
            return accessMode;
        }

		[System.Runtime.CompilerServices.SpecialName]
		public Dictionary<string, DateTime> pIrh()
		{
			return groupWriteTimes;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void wIro(Dictionary<string, DateTime> a)
		{
			groupWriteTimes = a;
		}

		public Stream PIxv(string a, DateTime? b = null)
		{
			// Parses the string with the store's separator; lLDG creates the entry.
			return lLDG(PackageStore.Keys.KeyData.Parse(a, eIrI()), b);
		}

		public Stream nIxn(string[] a, DateTime? b = null)
		{
			return lLDG(new PackageStore.Keys.KeyData(a), b);
		}

		/// <summary>
		/// A write stream for a new item under the key; the item replaces the old one in the header
		/// when the stream is closed (ported from build B's twin UfB.If0.MF6q).
		/// </summary>
		public Stream lLDG(PackageStore.Keys.KeyData a, DateTime? b = null)
		{
			using (Lock())
			{
				var info = new haz();
				info.Key = a;
				// Id 0 is the header's, so a new item takes one more than the highest in use.
				long id = 0L;
				// Scans all items, recursively, on each call, so the cost grows with the item
				// count.
				foreach (var item in Header.Root.GetItems(true))
				{
					id = Math.Max(id, item.Id);
				}
				info.Id = id + 1L;
				if (b.HasValue)
				{
					info.LastWriteTime = b.Value;
				}
				// The entry reaches the header only when this stream is closed, through Commit. An
				// existing item under the same key is replaced at that point.
				return new PageStream(this, info, vaz.Write);
			}
		}

		public Stream EIxe(string a)
		{
			// Unlike PIxv, this parses with '/' regardless of the separator setting.
			return gLD9(PackageStore.Keys.KeyData.Parse(a, '/'));
		}

		public Stream gLD9(params string[] paths)
		{
			return gLD9(new PackageStore.Keys.KeyData(paths));
		}

		public List<PackageStore.Keys.KeyData> zLDH(Guid a)
		{
			var list = new List<PackageStore.Keys.KeyData>();
			using (Lock())
			{
				var childGroups = Header.Root.ChildGroups;
				// Finds the top-level group named by the GUID, formatted with a fixed format
				// string, and collects every key beneath it.
				var typed = childGroups == null ? null : eVaz.mVap.bV6M<string, Typed>(childGroups, a.ToString(lLQ0.ELQe.ULf1(48948)), null);
				if (typed != null)
				{
					CollectKeys(typed, list);
				}
			}

			return list;
		}

		/// <summary>
		/// Walks child groups depth-first before the group's own items, so deeper keys come first
		/// in the list.
		/// </summary>
		private static void CollectKeys(object a, List<PackageStore.Keys.KeyData> b)
		{
			if (((Typed)a).ChildGroups != null)
			{
				foreach (var childGroup in ((Typed)a).ChildGroups)
				{
					CollectKeys(childGroup.Value, b);
				}
			}
			if (((Typed)a).Items != null)
			{
				foreach (var item in ((Typed)a).Items)
				{
					b.Add(item.Value.Key);
				}
			}
		}

		public List<string> JIxW()
		{
			using (Lock())
			{
				var items = Header.Root.Items;
				// Root-level item names containing a fixed substring, or an empty list when the
				// root has no items.
				var keys = items == null ? null : eVaz.mVap.lVD1<string>(eVaz.mVap.CVkx<string>(items.Keys, (string x) => x.Contains(lLQ0.ELQe.ULf1(207240))));
				return keys ?? new List<string>();
			}
		}

		public haz cIxX(PackageStore.Keys.KeyData a)
		{
			using (Lock())
			{
				return Header.SINe(a);
			}
		}

		public IEnumerable<haz> Items
		{
			get
			{
				using (Lock())
				{
					return Header.Root.GetItems(true);
				}
			}
		}

		public Dictionary<string, Typed> Groups
		{
			get
			{
				using (Lock())
				{
					return Header.Root.ChildGroups;
				}
			}
		}

		public bool IIxZ(PackageStore.Keys.KeyData a)
		{
			using (Lock())
			{
				return Header.XINo(a);
			}
		}

		public Stream gLD9(PackageStore.Keys.KeyData a)
		{
            using (Lock())
            {
                var haz2 = Header.SINe(a);
                // A missing key inside a package is served by opening the package root item when
                // that root exists. Otherwise the result is a read stream over the entry, or null.
                if (haz2 == null && PackageStore.Extensions.KeyHelper.PackageId(a) != Guid.Empty && FIxa(PackageStore.Extensions.KeyHelper.PackageRootKey(a), false))
                {
                    return OpenPackagedItem(a);
                }
                return haz2 != null ? new PageStream(this, haz2, vaz.Read) : null;
            }
		}

		/// <summary>
		/// Extracts one file from a package item. It returns null when the package cannot be parsed
		/// or lacks the file, and otherwise copies the file into a MemoryStream so the result stays
		/// valid after both source streams are disposed.
		/// </summary>
		private Stream OpenPackagedItem(PackageStore.Keys.KeyData a)
		{
			using (Lock())
			{
				var @in = PackageStore.Extensions.KeyHelper.PackageRootPath(a.Path);
				using (var stream = gLD9(@in))
				{
					if (!NVJl.EVJK.oww(stream, out NVJl.EVJK cache, out string _))
					{
						return null;
					}
					using (var stream2 = cache.gLD9(PackageStore.Extensions.KeyHelper.RelativePath(a.Path)))
					{
						if (stream2 == null)
						{
							return null;
						}
						var memoryStream = new MemoryStream();
						stream2.CopyTo(memoryStream);
						memoryStream.Seek(0L, SeekOrigin.Begin);
						return memoryStream;
					}
				}
			}
		}

		/// <summary>
		/// Expands the package item at key a into store b. Each inner key is prefixed with the
		/// package id. When c is set, every copy keeps the package item's write time.
		/// </summary>
		public void BIxu(PackageStore.Keys.KeyData a, HIxT b, bool c = false)
		{
			using (Lock())
			{
				using (var stream = gLD9(a))
				{
					// A package that cannot be parsed throws with the parser's error text.
					if (!NVJl.EVJK.oww(stream, out NVJl.EVJK cache, out string error))
					{
						throw new Exception(error);
					}
					var lastWriteTime = cIxX(a).LastWriteTime;
					var guid = PackageStore.Extensions.KeyHelper.PackageId(a);
					foreach (var key in cache.hV2g())
					{
						using var stream3 = cache.gLD9(key);
						using var stream2 = b.lLDG(PackageStore.Extensions.KeyHelper.PrependPackageId(key, guid), c ? new DateTime?(lastWriteTime) : ((DateTime?)null));
						stream3.CopyTo(stream2);
					}
				}
			}
		}

		public void Delete(string[] path, bool recurse = false)
		{
			using (Lock())
			{
				if (recurse)
				{
					// Recursive deletion goes through qINn on the path; otherwise only the entry
					// for that exact key is removed via fINf. Either way the header is marked
					// dirty.
					Header.qINn(path);
				}
				else
				{
					Header.fINf(new PackageStore.Keys.KeyData(path));
				}
				dirty = true;
			}
		}

		public bool kIxK(string[] a, bool b = false)
		{
			return FIxa(new PackageStore.Keys.KeyData(a), b);
		}

		public bool fIxl(string a, bool b = false)
		{
			return FIxa(PackageStore.Keys.KeyData.Parse(a, '/'), b);
		}

		/// <summary>
		/// True only for a key with a package id whose package root exists and whose package lists
		/// the key's relative part.
		/// </summary>
		private bool PackageContains(PackageStore.Keys.KeyData a)
		{
			if (PackageStore.Extensions.KeyHelper.PackageId(a) == Guid.Empty)
			{
				return false;
			}
			var num = PackageStore.Extensions.KeyHelper.PackageRootKey(a);
			if (!FIxa(num, false))
            {
                return false;
            }

            using (var stream = gLD9(num))
            {
                if (NVJl.EVJK.oww(stream, out NVJl.EVJK cache, out string _))
                {
                    return eVaz.mVap.IVRU<PackageStore.Keys.KeyData>(cache.hV2g(), PackageStore.Extensions.KeyHelper.RelativeKey(a));
                }
            }
            return false;
		}

		private void Commit(PageStream part)
		{
			using (Lock())
			{
				var info = part.Info;
				// Replaces any entry already stored under the key.
				Header[info.Key] = info;
				dirty = true;
			}
		}

		private void TouchGroups(PackageStore.Keys.KeyData a, DateTime b)
		{
			// Passing Path.Length - 1 stamps only the enclosing groups. Example: path [a, b, c]
			// stamps two joined prefixes and not the item itself.
			SetGroupWriteTimes(a.Path, b, a.Path.Length - 1);
		}

		private void SetGroupWriteTimes(string[] a, DateTime b, int c = -1)
		{
			if (c < 0)
			{
				c = a.Length;
			}
			for (var num = 0; num < c; num++)
			{
				// Joins the segments bVCL returns for count num + 1, so the keys match those bIxC
				// and jIxR build with the same joiner.
				var text = string.Join(lLQ0.ELQe.ULf1(28644), eVaz.mVap.bVCL<string>(a, num + 1));
				pIrh()[text] = b;
			}
        }

        /// <summary>
        /// Cached group time first, then the entry's own time. An unknown path gives
        /// default(DateTime).
        /// </summary>
        public DateTime bIxC(string[] a)
        {
			var text = string.Join(lLQ0.ELQe.ULf1(28644), a);
			if (pIrh().TryGetValue(text, out var value))
			{
				return value;
			}
			var haz2 = Header.SINe((PackageStore.Keys.KeyData)a);
			if (haz2 == null)
			{
				return default(DateTime);
			}
			return haz2.LastWriteTime;
		}

		/// <summary>
		/// Like bIxC, but for a group not in the cache it takes the latest write time of the items
		/// under it. It caches that value, which is DateTime.MinValue when there are none.
		/// </summary>
		public DateTime jIxR(string[] a)
		{
			var text = string.Join(lLQ0.ELQe.ULf1(28644), a);
			if (pIrh().TryGetValue(text, out var value))
			{
				return value;
			}
			var haz2 = Header.SINe((PackageStore.Keys.KeyData)a);
			if (haz2 != null)
			{
				return haz2.LastWriteTime;
			}
			var lastWriteTime = DateTime.MinValue;
			Header.fINh(a, false, -1).ForEachItem((haz x) =>
			{
				if (x.LastWriteTime > lastWriteTime)
				{
					lastWriteTime = x.LastWriteTime;
				}
			});
			pIrh()[text] = lastWriteTime;
            return lastWriteTime;
		}

		/// <summary>
		/// Reads the package index from stream a and imports every part into store b under the path
		/// prefix e. Returns false with the parser's message in d when the stream is not a package.
		/// </summary>
		public static bool GIx6(object a, object b, bool c, out string d, List<string> e = null)
		{
			var tIHe2 = NVJl.EVJK.tVJ7(a, out uint value5, out d)?.root;
			if (tIHe2 == null)
			{
				return false;
			}
			var e2 = e ?? new List<string>();
			// The data section starts after the 4-byte tag, the 4-byte index length and the value5
			// bytes of index, which is the layout pIx2 writes.
			ImportParts(a, (long)(value5 + 8u), tIHe2, b, e2, c);
			d = null;
			return true;
		}

		public static void yIxP(object a, object b, bool c)
		{
			// Opens stream a read-only over its own header, unpacks into b, and keeps a open on
			// dispose because saveOnClose is passed as true.
			using var test2 = new HIxT((Stream)a, vaz.Read, true);
			UnpackGroups(test2.Header.Root, test2, b, c);
		}

		/// <summary>
		/// Recurses with e as the current group path: a name is added before descending and removed
		/// after. Each part's offset plus the base b locates its record.
		/// </summary>
		private static void ImportParts(object a, long b, object c, object d, List<string> e, bool f)
		{
			if (((NVJl.EVJK.tIHe)c).children != null)
			{
				foreach (var item in ((NVJl.EVJK.tIHe)c).children)
				{
					eVaz.mVap.WVDJ<string>(e, item.Key);
					ImportParts(a, b, item.Value, d, e, f);
					eVaz.mVap.lVDz<string>(e);
				}
			}
			if (((NVJl.EVJK.tIHe)c).parts != null)
			{
				foreach (var item in ((NVJl.EVJK.tIHe)c).parts)
				{
					// A part with one fixed name is skipped unless f is set.
					if (!(item.Key == lLQ0.ELQe.ULf1(40948)) || f)
					{
						var array = new string[e.Count + 1];
						for (var i = 0; i < e.Count; i++)
						{
							array[i] = e[i];
						}
						array[e.Count] = item.Key;

						((Stream)a).Seek(item.Value + b, SeekOrigin.Begin);
						var array2 = new byte[8];
						((Stream)a).Read(array2, 0, array2.Length);
						// Bytes 4 to 7 of the record prefix are the data length, matching the
						// CRC-then-length order NIxz writes.
						var num = BitConverter.ToUInt32(array2, 4);
						object s = d;
						PackageStore.Keys.KeyData t = new(array);
						Stream p;
						DateTime? r;
						r = null;
						p = ((HIxT)s).lLDG(t, r);
						using (p)
						{
							NVJl.EVJK.EVJD(a, p, num);
						}
					}
				}
			}
		}

		public static void wIx4(object a)
		{
			PackGroupsInPlace(((HIxT)a).Header.Root, a);
		}

		public static void LIx8(object a, object b)
		{
			// Opened in Write mode, so the target stream is truncated and its header is saved when
			// the using block ends; the stream itself stays open.
			var file = new HIxT((Stream)a, vaz.Write, true);
			using (file)
			{
				PackGroups(((HIxT)b).Header.Root, b, file);
			}
		}

		public static void HIxJ(object a, object b, Func<string, bool> c)
		{
			pIx2(((HIxT)b).Header.Root, b, a, c);
		}

		/// <summary>
		/// Writes a package of group a from store b to stream c. The index is built with
		/// OffsetWriter in the same child-groups-then-items order NIxz later writes the data in, so
		/// every offset points at its record.
		/// </summary>
		public static void pIx2(object a, object b, object c, Func<string, bool> d)
		{
			((Stream)c).Write(NVJl.EVJK.bV2O, 0, 4);
			using (var memoryStream = new MemoryStream())
			using (var s = LZ4Legacy.Encode(memoryStream, false, 1048576, false))
			using (var f = new JsonTextWriter(new StreamWriter(s)))
			{
				var offsets = new OffsetWriter();
				using (JVZ7.BVZk.GVZD(f))
				{
					f.WritePropertyName(lLQ0.ELQe.ULf1(229072));
					WriteIndex(a, f, offsets.XITQ, d);
				}
				f.Flush();
				memoryStream.Seek(0L, SeekOrigin.Begin);
				// The index length goes before the compressed index, which lets a reader find
				// where the data section starts.
				WriteUInt32(c, (uint)memoryStream.Length);
				memoryStream.CopyTo((Stream)c);
			}
			NIxz(a, b, c, d);
		}

		/// <summary>
		/// Filter d applies only to the top level. Nested groups are written with null so
		/// everything below a chosen group is included.
		/// </summary>
		private static void WriteIndex(object a, object b, JVaR.kVa7<haz, JsonWriter> c, Func<string, bool> d)
		{
			using (JVZ7.BVZk.GVZD(b))
			{
				Dictionary<string, Typed> childGroups = ((Typed)a).ChildGroups;
				if (childGroups != null)
				{
					IEnumerable<KeyValuePair<string, Typed>> enumerable;
					if (d == null)
					{
						enumerable = childGroups;
					}
					else
					{
						enumerable = eVaz.mVap.CVkx<KeyValuePair<string, Typed>>(childGroups, (KeyValuePair<string, Typed> pair) => d(pair.Key));
					}
					// An object for child groups is written only when at least one survives the
					// filter.
					if (eVaz.mVap.yV7Q<KeyValuePair<string, Typed>>(enumerable))
					{
						((JsonWriter)b).WritePropertyName(lLQ0.ELQe.ULf1(52486));
						using (JVZ7.BVZk.GVZD(b))
						{
							foreach (var item3 in enumerable)
							{
								((JsonWriter)b).WritePropertyName(item3.Key, true);
								WriteIndex(item3.Value, b, c, null);
							}
						}
					}
				}
				if (((Typed)a).Items != null)
				{
					((JsonWriter)b).WritePropertyName(lLQ0.ELQe.ULf1(229084));
					using (JVZ7.BVZk.GVZD(b))
					{
						foreach (var item2 in ((Typed)a).Items)
						{
							((JsonWriter)b).WritePropertyName(item2.Key, true);
							c(item2.Value, (JsonWriter)b);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a CRC, length and data record for every item in the same order and with the same
		/// top-level filter as WriteIndex. Changing one traversal without the other breaks the
		/// stored offsets.
		/// </summary>
		public static void NIxz(object a, object b, object c, Func<string, bool> d)
		{
			var store = (HIxT)b;
			var target = (Stream)c;
			IEnumerable<KeyValuePair<string, Typed>> enumerable;
			if (d == null)
			{
				enumerable = ((Typed)a).ChildGroups;
			}
			else
			{
				Dictionary<string, Typed> childGroups = ((Typed)a).ChildGroups;
				enumerable = ((childGroups == null) ? null : eVaz.mVap.CVkx<KeyValuePair<string, Typed>>(childGroups, (KeyValuePair<string, Typed> pair) => d(pair.Key)));
			}
			if (enumerable != null)
			{
				eVaz.mVap.OVRL<KeyValuePair<string, Typed>>(enumerable, delegate (KeyValuePair<string, Typed> pair2)
				{
					NIxz(pair2.Value, store, target, null);
				});
			}
			if (((Typed)a).Items != null)
			{
				foreach (var item in ((Typed)a).Items)
				{
					WriteUInt32(target, item.Value.Crc32);
					WriteUInt32(target, (uint)item.Value.Length);
					using var stream = store.gLD9(item.Value.Key);
					stream.CopyTo(target);
				}
			}
		}

		private static void WriteUInt32(object a, uint b)
		{
			// BitConverter uses the machine's byte order, so readers must use the same order.
			var array = BitConverter.GetBytes(b);
			((Stream)a).Write(array, 0, 4);
		}

		/// <summary>
		/// Copies the items at this level of store b into store c as they are. A child group with a
		/// first item becomes one package item under that item's package root key; a group without
		/// one is searched deeper.
		/// </summary>
		private static void PackGroups(object a, object b, object c)
		{
			if (!eVaz.mVap.WV67(((Typed)a).Items))
			{
				foreach (var item in ((Typed)a).Items.Values)
				{
					PackageStore.Extensions.KeyHelper.CopyEntry(b, item.Key, c, item.Key);
				}
			}
			if (eVaz.mVap.WV67(((Typed)a).ChildGroups))
			{
				return;
			}
			foreach (var item2 in ((Typed)a).ChildGroups.Values)
			{
				var info = item2.GetFirstItem();
				if (info == null)
				{
					PackGroups(item2, b, c);
					continue;
				}
				using (var stream = ((HIxT)c).lLDG(PackageStore.Extensions.KeyHelper.PackageRootKey(info.Key), info.LastWriteTime))
				{
					pIx2(item2, b, stream, null);
				}
			}
		}

		private static void PackGroupsInPlace(object a, object b)
		{
			if (eVaz.mVap.WV67(((Typed)a).ChildGroups))
			{
				return;
			}
			// Iterates a copy because Delete removes groups from ChildGroups during the loop.
			foreach (var item in eVaz.mVap.lVD1<Typed>(((Typed)a).ChildGroups.Values))
			{
				var value = item.GetFirstItem();
				if (value == null)
				{
					PackGroupsInPlace(item, b);
					continue;
				}
				using (var memoryStream = new MemoryStream())
				{
					// The group is packed into memory before its entries are deleted, since
					// packing reads those entries from the same store.
					pIx2(item, b, memoryStream, null);
					((HIxT)b).Delete(eVaz.mVap.eVCO<string>(eVaz.mVap.bVCL<string>(value.Key.Path, value.Key.Path.Length - 1)), true);
					using Stream stream = ((HIxT)b).lLDG(PackageStore.Extensions.KeyHelper.PackageRootKey(value.Key), value.LastWriteTime);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					memoryStream.CopyTo(stream);
				}
			}
		}

		/// <summary>
		/// Items for which CIgo() is true are expanded through GIx6 under their parent path. All
		/// other items are copied unchanged into store c.
		/// </summary>
		private static void UnpackGroups(object a, object b, object c, bool d)
		{
			if (!eVaz.mVap.WV67(((Typed)a).Items))
			{
				foreach (var item in ((Typed)a).Items.Values)
				{
					if (item.CIgo())
					{
						using (var stream = ((HIxT)b).gLD9(item.Key))
						{
							GIx6(stream, c, d, out string _, eVaz.mVap.lVD1<string>(eVaz.mVap.bVCL<string>(item.Key.Path, item.Key.Path.Length - 1)));
						}
					}
					else
					{
						PackageStore.Extensions.KeyHelper.CopyEntry(b, item.Key, c, item.Key);
					}
				}
			}
			if (eVaz.mVap.WV67(((Typed)a).ChildGroups))
			{
				return;
			}
			foreach (var item2 in ((Typed)a).ChildGroups.Values)
			{
				UnpackGroups(item2, b, c, d);
			}
		}

		static HIxT()
		{
			dLvA.DLvO.MTTr();
            qIrn = new byte[4]
            {
				221,
				169,
				(byte)xIFu.xIFS.rIFl().Major,
				(byte)xIFu.xIFS.rIFl().Minor
            };
            // Locking is switched on for every instance.
            useLocking = true;
		}

		private string FormatKey(PackageStore.Keys.KeyData a)
		{
			return a.ToString(eIrI());
		}

		/// <summary>
		/// Clears the batch flag before Save, since Save skips work while a batch is open.
		/// </summary>
		private void EndBatch()
		{
			SetInBatch(false);
			Header.fINt();
			Save();
		}
	}
}
