namespace qrN8
{

using Quaratia.IO;
using DrNJ;
using RrNZ;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Storage;
using YrNH;


  /// <summary>
  /// An archive of files that are stored in pages of 4096 bytes inside one stream.
  /// Create a new instance with a stream and the access mode.
  /// You can get a stream in read mode with the methods "Get" and "Open".
  /// To create a new stream in write mode call "Create".
  /// With GetFileNames() you can get a list of all files in the archive.
  /// </summary>
  public partial class DataArchive : IDisposable, EfQ.ifm
  {
  private TableOfContents tableOfContents;
  private int nextFreePage;
  private readonly Stream stream;
  private readonly AccessMode mode;

  /// <summary>
  /// Creates an instance of the archive.
  /// </summary>
  /// <param name="data">a stream with the archive.</param>
  /// <param name="accessMode">defines what can be done with the stream. Read: you can read. Write: you can write.</param>
  public DataArchive(Stream data, AccessMode accessMode)
  {
    // Both fields are set before the switch so that every mode, including the rejected one, leaves
    // them assigned.
    mode = accessMode;
    stream = data;
    switch(accessMode)
    {
    case AccessMode.Read:
    {
      stream = data;
      // Read mode takes the table of contents from page 0 at once, so a stream that is too short
      // or malformed fails here and not later.
      LoadHeader();
      return;
    }
    case AccessMode.Write:
    {
      stream = data;
      tableOfContents = new TableOfContents();

      // if it is possible to seek, then put back to position 0.
      if (data.CanSeek) data.Seek(0, SeekOrigin.Begin);

      // reserve the header page (4096 bytes) in the stream
      data.SetLength(4096);

      // page 0 holds the header, so the files start with page 1.
      nextFreePage = 1;
      return;
    }
    case AccessMode.ReadWrite:
    {
      throw new Exception("This ReadWriteMode is not Supported");
    }
    }
  }

  /// <summary>
  /// Call this method when you're finished with the archive.
  /// In write mode the table of contents is saved first.
  /// If retainStream is "false" the stream is closed too.
  /// </summary>
  /// <param name="retainStream">"true" to not close the stream</param>
  public void Close(bool retainStream = false)
  {
    // The table of contents must be saved before the stream is closed, because SaveHeader writes
    // through Data.
    if (GetMode() == AccessMode.Write) SaveHeader();
    if (!retainStream) Data.Close();
  }

  public void Dispose()
  {
    Close();
    // Close already saves the table in write mode, so disposing is enough to finish an archive.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Names of all files in the archive.
  /// </summary>
  /// <returns></returns>
  public IEnumerable<string> GetFileNames()
    => tableOfContents.GetNames();

  /// <summary>
  /// Page 0 is read through a PageStream with file id 0, the same id SaveHeader writes with.
  /// </summary>
  private void LoadHeader()
  {
    // load the table of contents from page 0
    ElI.PersistMap header = (ElI.PersistMap) vlv.Wlh.Load(new PageStream(0, this, 0), 96d, false);

    tableOfContents = new TableOfContents();
    tableOfContents.VnkW(header);
  }

  private void SaveHeader()
  {
    // get the table of contents
    ElI.PersistMap header = tableOfContents.enkP();

    // start at page 0
    PageStream headerStream = new PageStream(0, this, 0);

    // save the table of contents to the stream
    vlv.Wlh.Save(header, headerStream, xiV.HiK.P29z());
    // Closing the header stream ends the page 0 write; the archive stream itself stays open here.
    headerStream.Close();
  }

  /// <summary>
  /// underlying stream of the archive.
  /// </summary>
  public Stream Data => stream;

  /// <summary>
  /// Defines whether the archive is read or written.
  /// </summary>
  /// <returns></returns>
  public AccessMode GetMode()
    => mode;

  /// <summary>
  /// Creates a new stream to write a file.
  /// </summary>
  /// <param name="name">Name of the file.</param>
  /// <param name="lastModified">Last change of the file</param>
  /// <returns>a new stream</returns>
  public TrNB Create(string name, DateTime? lastModified = default)
  {
    // position of the new file in the stream
    long start = nextFreePage * 4096L;

    // The new file starts at the next free page; for example page 3 begins at byte 3 * 4096 =
    // 12288, so a shorter stream is extended to that offset first.
    if(Data.Length < start)
    {
      Data.SetLength(start);
    }

    // create a new record (entry in the table of contents)
    RecordT record = new RecordT
    {
      Id = tableOfContents.NextId(),
      Name = name
    };
    // The page counter is advanced here so that the next file, or the next page of this one, never
    // reuses this page.
    record.SetFirstPage(nextFreePage++);

    tableOfContents.Add(record);

    return new PageStream(record.Id, this, record.GetFirstPage());
  }

  /// <summary>
  /// Creates a new stream to write the file with the last name of the path.
  /// </summary>
  /// <param name="path"></param>
  /// <param name="lastModified"></param>
  /// <returns></returns>
	public Stream MF6q(FileKey path, DateTime? lastModified = default)
    => Create(path.Path.Last(), lastModified);

  /// <summary>
  /// Opens the file with this name to read, or returns null if it is not in the archive.
  /// </summary>
  /// <param name="name"></param>
  /// <returns></returns>
  public TrNB Open(string name)
  {
    RecordT record = tableOfContents.Find(name);
    // A null result means the name is not in the table; callers of Get receive that null as well.
    if(record != null)
      return new PageStream(record.Id, this, record.GetFirstPage());
    return null;
  }

  /// <summary>
  /// get a stream to read in.
  /// </summary>
  /// <param name="path">path of the file; only the last name is used.</param>
  /// <returns></returns>
  public Stream Get(params string[] path)
    => Open(path.Last());

  /// <summary>
  /// get a stream to read in.
  /// </summary>
  /// <param name="path"></param>
  /// <returns></returns>
  public Stream Get(FileKey path)
    => Get(path.Path);

  /// <summary>
  /// Stream over the pages of one file. Each page starts with the id of the file
  /// and ends with an epilogue: a tag and the next page or the length of the data.
  /// </summary>
  private partial class PageStream : TrNB
  {
    private readonly int fileId;
    private readonly DataArchive archive;
    private readonly int firstPage;
    private long currentPage;
    private long position;
    private long pageIndex;
    private long dataEnd;
    private readonly byte[] pageBuffer;
    private int followingPage;

    /// <summary>
    /// The absolute offset is the page start plus the offset inside the page; for example page 2
    /// with offset 10 gives 2 * 4096 + 10 = 8202.
    /// </summary>
    private void SeekUnderlying()
    {
      // position keeps an absolute stream offset, so modulo 4096 gives the offset inside the
      // current page.
      int pageOffset = (int)(position % 4096);
      long target = currentPage * 4096 + pageOffset;
      if(archive.Data.Position != target)
        archive.Data.Seek(target, SeekOrigin.Begin);
    }

    private void MoveToNextPage()
    {
      pageIndex++;
      LoadPage(followingPage);
    }

    private void LoadPage(int page)
    {
      long start = page * 4096L;
      if(archive.Data.Position != start)
        archive.Data.Seek(start, SeekOrigin.Begin);

      // Each page is read whole into pageBuffer; a short read means the page lies past the end of
      // the stream.
      if(archive.Data.Read(pageBuffer, 0, 4096) < 4096)
        throw new Exception(string.Format("NPE {0}", page));

      currentPage = page;
      // skip the file id at the beginning of the page
      position = page * 4096L + 4;

      EpilogueTag tag = (EpilogueTag)BitConverter.ToInt32(pageBuffer, 4088);
      int value = BitConverter.ToInt32(pageBuffer, 4092);
      if(tag == EpilogueTag.NextPage)
      {
        // pages of a file are allocated in increasing order
        if(value <= page)
          throw new Exception(string.Format("NPE {0}", page));
        // A page that links on is always full, so all 4084 data bytes count.
        dataEnd = 4084;
        followingPage = value;
        return;
      }
      if(tag == EpilogueTag.EndLocation)
      {
        // the data of a page lies between the file id and the epilogue
        if(value < 0 || value > 4084)
          throw new Exception(string.Format("NPE {0}", page));
        dataEnd = value;
        // -1 marks the last page of the file; ReadPages stops there.
        followingPage = -1;
        return;
      }
      throw new Exception(fraD.xraI.qESJ(558746));
    }

    public override bool CanRead
      => archive.GetMode() == AccessMode.Read || archive.GetMode() == AccessMode.ReadWrite;

    /// <summary>
    /// File id 0 is the header stream, which cannot seek.
    /// </summary>
    public override bool CanSeek
      => fileId != 0 && archive.GetMode() == AccessMode.Read;

    public override bool CanWrite
      => archive.GetMode() == AccessMode.Write || archive.GetMode() == AccessMode.ReadWrite;

    public override void Flush()
    {
      archive.Data.Flush();
    }

    public override long Position
    {
      get
      {
        if(archive.GetMode() == AccessMode.Write)
          throw new Exception("Can only Read");
        // The 4 byte file id is left out of the offset; for example pageIndex 2 and page offset
        // 104 give 2 * 4084 + 100 = 8268.
        int pageOffset = (int)(position % 4096) - 4;
        return pageIndex * 4084 + pageOffset;
      }
      set
      {
        throw new Exception("Can only Read");
      }
    }

    public override int Read(byte[] data, int offset, int count)
      => ReadPages(data, offset, count);

    private int ReadPages(byte[] data, int offset, int count)
    {
      int pageOffset = (int)(position % 4096);
      // Bytes left in this page; at the start of a full page the offset is 4, so 4084 - 4 + 4 =
      // 4084.
      int available = (int)(dataEnd - pageOffset + 4);
      if(count < available)
      {
        position += count;
        // A null buffer only moves forward without copying; Seek uses this to skip data.
        if(data != null)
        {
          Array.Copy(pageBuffer, pageOffset, data, offset, count);
          base.Read(data, offset, count);
        }
        return count;
      }

      if(data != null)
        Array.Copy(pageBuffer, pageOffset, data, offset, available);
      position += available;

      // On the last page a read returns fewer bytes than asked, and 0 once all data is used.
      if(followingPage < 0)
        return available;

      MoveToNextPage();
      // The rest is read from the following page, starting in the caller's buffer right after the
      // bytes already copied.
      int read = available + ReadPages(data, offset + available, count - available);
      if(data != null)
        base.Read(data, offset, read);
      return read;
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
      if(origin != SeekOrigin.Begin)
        throw new Exception(string.Format("NPE", offset, origin));
      // Only offsets from the beginning are accepted; the stream goes back to the first page and
      // skips forward page by page.
      currentPage = firstPage;
      pageIndex = 0L;
      LoadPage(firstPage);
      ReadPages(null, 0, (int)offset);
      return offset;
    }

    public override void SetLength(long value)
    {
      throw new Exception("Can only Read");
    }

    public override void Write(byte[] data, int offset, int count)
    {
      int pageOffset = (int)(position % 4096);
      // keep 8 bytes for the epilogue of the page
      int available = (int)(4096 - pageOffset - 8L);
      int written = Math.Min(available, count);

      SeekUnderlying();
      archive.Data.Write(data, offset, written);
      base.Write(data, offset, written);
      position += written;

      if(count > available)
      {
        // FinishPage must run before StartNextPage: it links to nextFreePage, which StartNextPage
        // then takes as the new page.
        FinishPage();
        StartNextPage();
        Write(data, offset + written, count - written);
      }
    }

    private void StartNextPage()
    {
      pageIndex++;
      currentPage = archive.nextFreePage++;
      SeekUnderlying();
      // Every new page starts with the file id, which LoadPage skips.
      archive.Data.Write(BitConverter.GetBytes(fileId), 0, 4);
      position += 4L;
    }

    private void FinishPage()
    {
      // The link points to the page StartNextPage allocates next, so the chain stays in increasing
      // order as LoadPage requires.
      int next = archive.nextFreePage;
      SeekUnderlying();
      archive.Data.Write(BitConverter.GetBytes((int)EpilogueTag.NextPage), 0, 4);
      archive.Data.Write(BitConverter.GetBytes(next), 0, 4);
      position += 8L;
    }
  }

  private enum EpilogueTag
  {
    NextPage = 1,
    EndLocation = 2
  }
}
}
