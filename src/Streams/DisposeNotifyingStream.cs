/*
 * Wraps a stream and forwards every read, write, seek and property to it unchanged. On disposal it
 * disposes the wrapped stream and then passes itself to a callback, so the owner learns that this
 * wrapper was closed.
 */
using System;
using System.IO;

namespace Streams
{
  public class DisposeNotifyingStream : Stream
  {
    private readonly Stream innerStream;

    private readonly Action<DisposeNotifyingStream> onDisposed;

    public Stream InnerStream => this.innerStream;

    private Action<DisposeNotifyingStream> OnDisposed => this.onDisposed;

    public DisposeNotifyingStream(Stream innerStream, Action<DisposeNotifyingStream> onDisposed)
    {
      VxDz.txDm.oWct5B();
      this.innerStream = innerStream;
      this.onDisposed = onDisposed;
    }

    /// <summary>
    /// The disposing flag is not checked, and the callback runs after the inner stream is disposed,
    /// so the receiver sees it already closed. Every call to Dispose repeats both steps.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      this.InnerStream.Dispose();
      this.OnDisposed.Invoke(this);
    }

    public override void Flush() => this.InnerStream.Flush();

    public override long Seek(long offset, SeekOrigin origin) => this.InnerStream.Seek(offset, origin);

    public override void SetLength(long value) => this.InnerStream.SetLength(value);

    public override int Read(byte[] buffer, int offset, int count) => this.InnerStream.Read(buffer, offset, count);

    public override void Write(byte[] buffer, int offset, int count) => this.InnerStream.Write(buffer, offset, count);

    public override bool CanRead => this.InnerStream.CanRead;

    public override bool CanSeek => this.InnerStream.CanSeek;

    public override bool CanWrite => this.InnerStream.CanWrite;

    public override long Length => this.InnerStream.Length;

    public override long Position
    {
      get => this.InnerStream.Position;
      set => this.InnerStream.Position = value;
    }
  }
}
